/*
 * Counts the non-trigger colliders now overlapping this object's trigger, leaving out any listed
 * in excludedColliders. Exits only count down for colliders that were counted on entry, so skipped
 * colliders never change the count. Reset zeroes the count and clears the exclusions and tracked
 * colliders.
 */
using System.Collections.Generic;
using UnityEngine;

public class TriggerHandler : MonoBehaviour
{
    public int numCollisions;
	public List<Collider2D> excludedColliders;
	
	private List<Collider2D> _colliders = new List<Collider2D>();
	
	public void Reset()
	{
		numCollisions = 0;
		excludedColliders = null;
		_colliders = new List<Collider2D>();
	}

    private void OnTriggerEnter2D(Collider2D collider)
    {
        if (!collider.isTrigger && !(excludedColliders != null && excludedColliders.Contains(collider)))
        {	
			numCollisions++;
			_colliders.Add(collider);
        }
    }

    private void OnTriggerExit2D(Collider2D collider)
    {
		if (_colliders.Contains(collider))
		{
			numCollisions--;
			_colliders.Remove(collider);
		}
    }
}
