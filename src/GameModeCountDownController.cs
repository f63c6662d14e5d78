using UnityEngine;
using TMPro;
using DG.Tweening;

/// <summary>
/// This controller will handle the countdown flow for a game mode.
/// </summary>
public class GameModeCountDownController : AbstractGameModeController
{
    // Create protected instance variables.
    protected GameObject _message;
    protected EffectRunner _effectRunner;
    protected string _messageResourceId;
    protected TextMeshProUGUI _label;
    protected TextMeshProUGUI _labelBack;
    
    // Create private instance variables.
    private Animator _messageAnimator;
    private AnimationEventHandler _messageAnimatorEventHandler;

    // Constructor.
    public GameModeCountDownController()
    {
        _effectRunner = new EffectRunner();
        _messageResourceId = "COUNTDOWN_MESSAGE";
    }
	
	// Called when controller is enabled.
	public override void Enable(string prevStateName, object data = null)
	{
		// Create message.
		Animator messageAnimator = _CreateMessage();
		
		// Setup effects.
		_SetupEffects(_message, messageAnimator);
	}
	
	// Called when controller is disabled.
	public override void Disable(string nextStateName)
	{
		// Call base behaviour.
		base.Disable(nextStateName);
		
		// Remove animation event handler.
		if (_messageAnimatorEventHandler != null)
		{
			_messageAnimatorEventHandler.animationEvent -= _HandleAnimationEvent;
		}
		
		// Remove message.
		if (_message != null)
		{
			_DestroyMessage();
		}
	}

    // Create message.
    private Animator _CreateMessage()
    {
        // The message starts hidden and stopped; the first effect in _SetupEffects shows it and
        // starts the animation.
        _message = Singleton<ResourceManager>.instance.InstantiateByName(_messageResourceId, new Vector3(0f, 100f, 0f), GameObject.Find("UI HUD/Container"));
        _label = (WBTools.FindChildByName(_message, "Label")).GetComponent<TextMeshProUGUI>();
        _labelBack = (WBTools.FindChildByName(_message, "LabelBack")).GetComponent<TextMeshProUGUI>();
        _message.SetActive(false);
        Animator messageAnimator = _message.GetComponent<Animator>();
        messageAnimator.Stop();

        // Get animation event handler.
        _messageAnimatorEventHandler = messageAnimator.gameObject.GetComponent<AnimationEventHandler>();

        // Attach animation event handler.
        _messageAnimatorEventHandler.animationEvent += _HandleAnimationEvent;

        return messageAnimator;
    }

    // Setup effects.
    protected virtual void _SetupEffects(GameObject message, Animator animator)
    {
        // Play and show effect.
        _effectRunner.AddEffect(new SetGameObjectActiveEffect(message, true));
        // _GotoPlayState is queued after the animation effect, so play begins when the countdown
        // animation ends.
        _effectRunner.AddEffect(new AnimationEffect(animator, "Countdown", "race", null));

        // Goto Play state.
        _effectRunner.AddEffect(new DelegateEffect(_GotoPlayState));
    }

    // Goto play state.
    protected virtual void _GotoPlayState()
    {
        _DestroyMessage();
        _stateFlowController.stateMachine.ChangeState("PLAY");
    }

    // Destroy message.
    protected virtual void _DestroyMessage()
    {
        // Can run twice, once from _GotoPlayState and again from Disable, because _message is not
        // cleared after destroy.
        GameObject.Destroy(_message);
    }

    // Handle animation event.
    protected virtual void _HandleAnimationEvent(string eventName)
    {
        // Check for one.
        if (eventName == "one")
		{
			// The pitch rises with each count (1, about 1.17, about 1.33). The events named one,
			// two and three show 3, 2 and 1.
			new LocalAudioEffect("SFX_COUNT", 1f, 0f, 1f, false, false, true).Start();

			string countStr = "3";
			_label.text = countStr;
			_labelBack.text = countStr;
		}

        // Check for two.
        if (eventName == "two")
		{
			new LocalAudioEffect("SFX_COUNT", 1f, 0f, 3.5f / 3f, false, false, true).Start();

			string countStr = "2";
			_label.text = countStr;
			_labelBack.text = countStr;
		}

        // Check for three.
        if (eventName == "three")
		{
			new LocalAudioEffect("SFX_COUNT", 1f, 0f, 4f / 3f, false, false, true).Start();

			string countStr = "1";
			_label.text = countStr;
			_labelBack.text = countStr;
		}
    }
}
