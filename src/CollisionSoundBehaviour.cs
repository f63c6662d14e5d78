using System;
using UnityEngine;

/// <summary>
/// Collision sound behaviour consistently sets collestion timing that is more appropriate, works with custom collison events.
/// For example sound for fake collision needs to trigger only once, but colliders actually collide multiple times.
/// Or if you have custom collisoin events, bricks colliding multiple times for single collision event, but you still want only one sound.
/// </summary>
public class CollisionSoundBehaviour : WBMonoBehaviour 
{
	public string[] resources;

	// optional velocity restrictions for movement behaviour
	public float velocityTresshold = 0.5f;

	public void OnCollisionEnter2D(Collision2D collision)
	{
		// Soft contacts at or below the threshold make no sound.
		if(collision.relativeVelocity.magnitude > velocityTresshold)
		{
			_PlaySound();
		}
	}

	// works for tower peices only
	public void OnFakeCollisionEnter2D()
	{
		_PlaySound();
	}

	private void _PlaySound()
	{
		// The int Range excludes the upper bound, so every index is valid; an empty resources
		// array throws here.
		var randomIndex = UnityEngine.Random.Range(0, resources.Length);

		new AudioEffect(resources[randomIndex]).Start();
	}
}
