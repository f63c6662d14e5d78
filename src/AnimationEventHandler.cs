using UnityEngine;
using System;

/// <summary>
/// Forwards animation clip events to listeners; with no listener the event is ignored.
/// </summary>
public class AnimationEventHandler : MonoBehaviour
{
	public event Action<string> animationEvent;

	public void HandleAnimationEvent(string eventName)
	{
		if(animationEvent != null)
		{
			animationEvent(eventName);
		}
	}
}
