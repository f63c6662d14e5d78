/*
 * Plays the earned sound, writes "+N" on a label and triggers its intro animation, finishing when
 * the label's AnimationEventHandler reports IN_COMPLETE.
 */
using TMPro;
using UnityEngine;

public class AnimateOvertimeMedalEffect : AbstractEffect
{
	private TextMeshProUGUI _label;
	private int _medalCount;
	private AnimationEventHandler _eventHandler;
	private string _medalEarnedAudioResource;

	public AnimateOvertimeMedalEffect(int medalCount, TextMeshProUGUI label, string medalEarnedAudioResource) : base()
	{
		_label = label;
		_medalCount = medalCount;
		_medalEarnedAudioResource = medalEarnedAudioResource;
		_eventHandler = _label.GetComponent<AnimationEventHandler>();
	}

	protected override void _Cleanup()
	{
		if(_eventHandler != null)
		{
			_eventHandler.animationEvent -= _HandleAnimationEvent;
		}
	}

	public override AbstractEffect Clone()
	{
		return new AnimateOvertimeMedalEffect(_medalCount, _label, _medalEarnedAudioResource);
	}

	protected override void _Start()
	{
		AudioManager.instance.PlaySfx(_medalEarnedAudioResource, 1f, 0f, 1f, false, false);
		// The handler is attached before the trigger fires so it is in place when IN_COMPLETE
		// arrives; _Cleanup detaches it again.
		_eventHandler.animationEvent += _HandleAnimationEvent;
		_label.text = "+" + _medalCount;
		_label.GetComponent<Animator>().SetTrigger("AnimateIn");
	}

	private void _HandleAnimationEvent(string eventName)
	{
		if(eventName == "IN_COMPLETE")
		{
			_CompleteAndFinish();
		}
	}
}
