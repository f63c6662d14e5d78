using System;
using UnityEngine;

/// <summary>
/// Destroys its object once every particle system on it has stopped playing, and raises remove
/// just before.
/// </summary>
public class ParticleSystemAutoDestroy : MonoBehaviour
{
	public event Action<ParticleSystemAutoDestroy> remove;

	private void Update()
	{
		foreach (ParticleSystem particleSystem in GetComponentsInChildren<ParticleSystem>())
		{
			if (particleSystem.IsAlive())
			{
				return;
			}
		}

		if (remove != null)
		{
			remove(this);
		}
		Destroy(gameObject);
	}
}
