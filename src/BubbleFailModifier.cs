/*
 * Shows a bubble on a brick for 0.7 seconds, then pops it with a sound and removes the modifier.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System;

public class BubbleFailModifier : AbstractBrickModifier
{
	private const float _TIME_OUT = 0.7f;
	
	private string _resourceName;
	private GameObject _bubbleObject;
	private Tweener _bubblePopTween;
	private AudioEffect _audioEffect;
	
	public BubbleFailModifier(string resourceName) : base(null)
	{
		_resourceName = resourceName;
	}

	/// <summary>
	/// Destroys the bubble directly when the timer has not yet removed it.
	/// </summary>
	public override void Cleanup()
	{
		if (_bubbleObject != null) {
			UnityEngine.Object.Destroy(_bubbleObject);	
			_bubbleObject = null;
		}
		
		if (_bubblePopTween != null && _bubblePopTween.IsActive()) {
			_bubblePopTween.Kill();
		}
		
		_bubblePopTween = null;
		
		if (_audioEffect != null) {
			_audioEffect.Cleanup();
			_audioEffect = null;
		}
	}
	
	public override void Apply()
	{
		_bubbleObject = _brick.AddChild(new BrickChildStruct(_resourceName));
		
		float dummyTimer = 0f;

		// The tween runs a local value from 0 to 0, so it serves only as a 0.7-second timer;
		// OnKill clears the field so Cleanup skips a finished tween.
		_bubblePopTween = DOTween.To(() => { return dummyTimer; }, x => { dummyTimer = x; }, 0f, _TIME_OUT).OnComplete(_RemoveBubble).OnKill(delegate{
			
			_bubblePopTween = null;
			
		});
	}
	
	public override AbstractBrickModifier Clone()
	{
		return new BubbleFailModifier(_resourceName);
	}
	
	private void _RemoveBubble()
	{
		if (_bubbleObject != null) {
			_brick.RemoveChild(_resourceName);
			_bubbleObject = null;
			
			_audioEffect = new RandomAudioEffect(new string[]{"SFX_BUBBLE_POP"}, 1f, 0f, 0.95f, 1.05f);
			_audioEffect.Start();
		}

		_brick.RemoveModifier(this);
		_OnComplete();
	}
}
