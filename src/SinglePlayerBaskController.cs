/*
 * Plays the end-of-game sequence for a single player. Music cues are chosen by the win state, then
 * the base bask state is enabled, the wizard celebrates if it won, and a complete or failed
 * message is shown on the foreground layer. The message's "inComplete" animation event ends the
 * sequence through _OnBaskFinished. Updates run the base controller only once the bask state is
 * active, but the game play rule keeps ticking and the message keeps being repositioned every
 * frame.
 */
using UnityEngine;

public class SinglePlayerBaskController : AbstractGameBaskController, IGamePlayRuleInjectable
{
    private GameObject _endText;
    private AnimationEventHandler _endTextEventHandler;
    private bool _active = false;
    private string _prevStateName;
    private object _data;
    private bool _playWinStinger;

    private AbstractGamePlayRule _gamePlayRule;

    public SinglePlayerBaskController(bool hideHUDOnFinish = true, bool playWinStinger = false, bool hasRoof = true)
        : base(hideHUDOnFinish, hasRoof)
    {
        _playWinStinger = playWinStinger;
    }

    public override void Enable(string prevStateName, object data = null)
    {
        _prevStateName = prevStateName;
        _data = data;

        _tower.StopPhysics();
        _active = false;

        // A winner without playWinStinger keeps the current music; a loser always gets the lose
        // stinger and lose music.
        if (_wizard.winner && _playWinStinger)
        {
            _effectRunner.AddEffect(new MusicStopByTypeEffect("MUSIC", true));
            _effectRunner.AddEffect(new MusicPlayEffect("STINGER_WIN", null, 1f, true));
            _effectRunner.AddEffect(new MusicPlayEffect("MUSIC_WIN", "MUSIC", 1f, true, 1.8818f, true));
        }
        if (!_wizard.winner)
        {
            _effectRunner.AddEffect(new MusicStopByTypeEffect("MUSIC", true));
            _effectRunner.AddEffect(new MusicPlayEffect("STINGER_LOSE", null, 1f, true));
            _effectRunner.AddEffect(new MusicPlayEffect("MUSIC_LOSE", "MUSIC", 1f, true, 3.3f, true));
        }

        _DoBaskState();
    }

    public override void Disable(string nextStateName)
    {
        if (_endTextEventHandler != null)
        {
            _endTextEventHandler.animationEvent -= _HandleEndTextAnimationEvent;
            _endTextEventHandler = null;
        }
    }

    public void SetGamePlayRule(AbstractGamePlayRule gamePlayRule)
    {
        _gamePlayRule = gamePlayRule;
    }

    public override void UpdateController()
    {
        if (_active)
        {
            base.UpdateController();
        }

        if (_gamePlayRule != null)
        {
            _gamePlayRule.Update();
        }

        if (_endText != null)
        {
            _endText.transform.localPosition = _GetEndTextPos();
        }
    }

    protected override void _UpdateCamera()
    {
        // Only a winner gets the base camera movement.
        if (_wizard.winner)
        {
            base._UpdateCamera();
        }
    }

    private void _DoBaskState()
    {
        // Base enabling happens here, after Enable has queued the music effects.
        base.Enable(_prevStateName, _data);
        _active = true;

        // Message for a win, switched to the failed message otherwise.
        var resId = "CHALLENGE_COMPLETE_MESSAGE";

        if (_wizard.winner)
        {
            _wizard.SetWinner();
            _effectRunner.AddEffect(new WizardCastOtherAnimationEffect(true, 1.0f));
            _effectRunner.AddEffect(new WizardSpeechEffect("CAST_OTHER"));
            _effectRunner.AddEffect(new DelayEffect(0.5f));
            _effectRunner.AddEffect(new WizardCastOtherAnimationEffect(false, 1.0f));
        }
        else
        {
            resId = "CHALLENGE_FAILED_MESSAGE";
        }

        _endText = ResourceManager.instance.InstantiateByName(resId, _GetEndTextPos(), _gameWorldContainer);
        _endTextEventHandler = _endText.GetComponentInChildren<AnimationEventHandler>();
        // Disable removes this handler.
        _endTextEventHandler.animationEvent += _HandleEndTextAnimationEvent;

        WBTools.SetLayerRecursively(_endText, _foregroundLayer, WBTools.LayerType.ANY);

        _ShowWinnerBackground();
    }

    protected virtual void _HandleEndTextAnimationEvent(string eventName)
    {
        if (eventName == "inComplete")
        {
            _OnBaskFinished();
        }
    }
}
