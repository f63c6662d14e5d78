using System;
using UnityEngine;

/// <summary>
/// One-shot countdown, ticked by its owner's Update; raises complete once when it runs out.
/// </summary>
public class Timer
{
	private bool _ignoreTimeScale;
	private bool _completed;

	public event Action<Timer> complete;

	public Timer(float seconds, bool ignoreTimeScale = false)
	{
		timeLeft = seconds;
		_ignoreTimeScale = ignoreTimeScale;
	}

	/// <summary>
	/// Seconds until complete, never below zero.
	/// </summary>
	public float timeLeft { get; private set; }

	public void Update()
	{
		if (_completed)
		{
			return;
		}
		timeLeft = Mathf.Max(0f, timeLeft - (_ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime));
		if (timeLeft <= 0f)
		{
			_completed = true;
			if (complete != null)
			{
				complete(this);
			}
		}
	}
}
