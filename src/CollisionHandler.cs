/*
 * Unity sends these 2D physics messages to the object's MonoBehaviour. Each one forwards its
 * argument to the matching event and does nothing when no one is subscribed.
 */
using System;
using UnityEngine;

/// <summary>
/// Passes the engine's collision and trigger messages of its object on as events.
/// </summary>
public class CollisionHandler : MonoBehaviour
{
	public event Action<Collision2D> collisionEnter;
	public event Action<Collision2D> collisionExit;
	public event Action<Collider2D> triggerEnter;
	public event Action<Collider2D> triggerStay;
	public event Action<Collider2D> triggerExit;

	private void OnCollisionEnter2D(Collision2D collision)
	{
		if (collisionEnter != null)
		{
			collisionEnter(collision);
		}
	}

	private void OnCollisionExit2D(Collision2D collision)
	{
		if (collisionExit != null)
		{
			collisionExit(collision);
		}
	}

	private void OnTriggerEnter2D(Collider2D collider)
	{
		if (triggerEnter != null)
		{
			triggerEnter(collider);
		}
	}

	/// <summary>
	/// Unity calls this once per physics step for as long as a collider stays inside the trigger,
	/// so triggerStay handlers run repeatedly.
	/// </summary>
	private void OnTriggerStay2D(Collider2D collider)
	{
		if (triggerStay != null)
		{
			triggerStay(collider);
		}
	}

	private void OnTriggerExit2D(Collider2D collider)
	{
		if (triggerExit != null)
		{
			triggerExit(collider);
		}
	}
}
