/*
 * Keeps a static map from each collider to the tower part that owns it, so collision handlers can
 * find the part behind a hit collider. Registering a collider that is already mapped throws,
 * because Dictionary.Add rejects duplicate keys. Clearing skips unknown colliders, and a lookup of
 * one returns null.
 */
using System.Collections.Generic;
using UnityEngine;

public class TowerPartColliderManager
{
	private static Dictionary<Collider2D, TowerPart> _map =
		new Dictionary<Collider2D, TowerPart>();
	
	public TowerPartColliderManager() {}

	public static void RegisterTowerPart(Collider2D[] colliders, TowerPart towerPart)
	{
		foreach (Collider2D collider in colliders)
		{
			_map.Add(collider, towerPart);
		}
	}
	
	public static void ClearColliders(Collider2D[] colliders)
	{
		foreach (Collider2D collider in colliders)
		{
			if (_map.ContainsKey(collider))
			{
				_map.Remove(collider);
			}
		}
	}
	
	public static TowerPart GetTowerPart(Collider2D collider)
	{
		if (_map.ContainsKey(collider))
		{
			return _map[collider];
		}
		
		return null;
	}
}
