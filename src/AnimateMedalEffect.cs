/*
 * Pops a medal in through its Animator and takes its timing from animation events. The constructor
 * hides the medal by scaling it to zero and disables its star particles. _Start restores the
 * scale, subscribes to the medal's AnimationEventHandler and fires the AnimateIn trigger.
 * IN_COMPLETE plays the earned sound and marks the effect complete. IN_FINISHED marks it finished,
 * so completion and finishing are reported at separate points of the animation.
 */
using UnityEngine;

public class AnimateMedalEffect : AbstractEffect
{
	private GameObject _medalObject;
	private GameObject _stars;
	private AnimationEventHandler _animationEventHandler;
	private string _medalEarnedAudioResource;

	public AnimateMedalEffect(GameObject medalObject, string medalEarnedAudioResource) : base()
	{
		_medalObject = medalObject;
		_medalObject.transform.localScale = Vector3.zero;
		_medalEarnedAudioResource = medalEarnedAudioResource;

		_stars = _medalObject.FindChildByName("SpawnStars");
		_stars.AddComponent<UnscaledTimeParticle>();
		_stars.SetActive(false);
	}

	protected override void _Cleanup()
	{
		if(_animationEventHandler != null)
		{
			_animationEventHandler.animationEvent -= _HandleAnimationEvent;
		}
	}

	public override AbstractEffect Clone()
	{
		return new AnimateMedalEffect(_medalObject, _medalEarnedAudioResource);
	}

	protected override void _Start()
	{
		_medalObject.transform.localScale = Vector3.one;
		_animationEventHandler = _medalObject.GetComponent<AnimationEventHandler>();
		_animationEventHandler.animationEvent += _HandleAnimationEvent;
		_medalObject.GetComponent<Animator>().SetTrigger("AnimateIn");
	}

	private void _HandleAnimationEvent(string eventName)
	{
		if(eventName == "IN_COMPLETE")
		{
			AudioManager.instance.PlaySfx(_medalEarnedAudioResource, 1f, 0f, 1f, false, false);
			_OnComplete();
		}
		if(eventName == "IN_FINISHED")
		{
			_OnFinish();
		}
	}
}
