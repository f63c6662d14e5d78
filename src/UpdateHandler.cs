using System;
using UnityEngine;

/// <summary>
/// Hands the engine's frame calls to plain objects: update each frame, fixedUpdate each fixed step.
/// </summary>
public class UpdateHandler : MonoBehaviour
{
	public event Action update;
	public event Action fixedUpdate;

	void Update()
	{
		if (update != null)
		{
			update();
		}
	}

	void FixedUpdate()
	{
		if (fixedUpdate != null)
		{
			fixedUpdate();
		}
	}
}
