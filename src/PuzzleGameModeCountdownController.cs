/*
 * Runs the puzzle countdown: it shows the message, plays the "Countdown" animation, starts the
 * puzzle music and moves to the play state. The message is destroyed when the animation effect
 * finishes, or on Disable if it still exists. Because of that, the base _DestroyMessage hook is
 * overridden to do nothing.
 */
using UnityEngine;

public class PuzzleGameModeCountdownController : GameModeCountDownController {
    private AnimationEffect _animationEffect;

    public PuzzleGameModeCountdownController() : base() {

    }

    public override void Disable(string nextStateName) {
        base.Disable(nextStateName);

        // Removes the finish handler in case the state is left before the animation finished.
        if(_animationEffect != null) {
            _animationEffect.finish -= _HandleAnimationFinish;
        }

        if(_message != null) {
            Object.Destroy(_message);
        }
    }

    protected override void _SetupEffects(GameObject message, Animator animator) {
        _effectRunner.AddEffect(new SetGameObjectActiveEffect(message, true));

        _animationEffect = new AnimationEffect(animator, "Countdown", "race");
        _animationEffect.finish += _HandleAnimationFinish;
        _effectRunner.AddEffect(_animationEffect);

        _effectRunner.AddEffect(new MusicPlayEffect("MUSIC_PUZZLE", "MUSIC", 1.0f, false, 0.0f, true));
        // Queued after the animation and music effects, so the play state is entered at the end of
        // the chain.
        _effectRunner.AddEffect(new DelegateEffect(_GotoPlayState));
    }

    /// <summary>
    /// Left empty because the message's lifetime is handled by _HandleAnimationFinish and Disable.
    /// </summary>
    protected override void _DestroyMessage() {

    }

    private void _HandleAnimationFinish(AbstractEffect effect) {
        // The handler unsubscribes itself, so it runs at most once per animation effect.
        effect.finish -= _HandleAnimationFinish;
        Object.Destroy(_message);
    }
}
