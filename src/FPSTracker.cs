using System;
using UnityEngine;

/// <summary>
/// Measures the frame rate each frame and keeps running totals; the counter it shows (fps plus
/// postfix) is only kept as a value here.
/// </summary>
public class FPSTracker : MonoBehaviourSingleton<FPSTracker>
{
	/// <summary>
	/// Raised each frame with that frame's fps.
	/// </summary>
	public event Action<float> fpsUpdated;

	public bool showFpsCounter;
	public string fpsCounterPostfix = "";

	public float totalAccumulatedFPS { get; private set; }
	public uint totalFrames { get; private set; }

	void Update()
	{
		float deltaTime = Time.unscaledDeltaTime;
		if (deltaTime <= 0f)
		{
			return;
		}
		float fps = 1f / deltaTime;
		totalAccumulatedFPS += fps;
		totalFrames++;
		if (fpsUpdated != null)
		{
			fpsUpdated(fps);
		}
	}

	/// <summary>
	/// Destroys the tracker; the next use of instance makes a new one.
	/// </summary>
	public void RemoveInstance()
	{
		Destroy(gameObject);
	}
}
