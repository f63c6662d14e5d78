/*
 * Static registry for brick templates and their rotation trigger sets. On first use it creates one
 * template per name in the three static name arrays, under an inactive holder that persists across
 * scenes. For normal and mystery bricks it also pre-builds pools of trigger objects, made from
 * rotated copies of the brick's colliders. Network spawning finds templates by asset id, and
 * callers borrow and return trigger sets through GetTriggers and ReturnTriggers. RemoveBrick picks
 * between a network removal and local destruction.
 */
using UnityEngine;
using UnityEngine.Networking;
using System.Collections.Generic;

/// <summary>
/// Static utility class
/// </summary>
public class BrickHelper
{
	const float _DEGREES_BETWEEN_BRICK_TRIGGERS = 15f;
	const float _PREFAB_MARGIN = 5f;
	const float _ROTATED_TRIGGER_POOL_SIZE_PER_BRICK = 4f;
	/// <summary>
	/// Shared counter that stacks each template 5 units above the previous one: 0, 5, 10, and so
	/// on.
	/// </summary>
	static int _prefabIndex = 0;

	/// <summary>
	/// These arrays must be filled before the first lookup, because initialisation reads all three
	/// of them. A name that appears twice across them makes Dictionary.Add throw.
	/// </summary>
	public static string[] NORMAL_BRICKS;
	public static string[] MYSTERY_BRICKS;
	public static string[] ROOFS;

	static Dictionary<string, BrickSpawnStruct> _allBrickPrefabs;
	static GameObject _prefabHolder;

	static Dictionary<string, List<GameObject>> _rotatedTriggerPool = new Dictionary<string, List<GameObject>>();


	public static Dictionary<string, BrickSpawnStruct> GetBrickPrefabs()
	{
		if (_allBrickPrefabs == null)
		{
			_InitBrickPrefabs();
		}

		//Pass copy
		return new Dictionary<string, BrickSpawnStruct>(_allBrickPrefabs);
	}

	public static GameObject SpawnBrick(Vector3 position, NetworkHash128 assetId)
	{
		if (_allBrickPrefabs == null)
		{
			_InitBrickPrefabs();
		}

		// Linear search by NetworkIdentity asset id. The result is a fresh, unparented clone at
		// the given position with no rotation, or null if no template matches.
		foreach (BrickSpawnStruct spawnable in _allBrickPrefabs.Values)
		{
			NetworkIdentity identity = spawnable.prefab.GetComponent<NetworkIdentity>();
			if (identity.assetId.Equals(assetId))
			{
				return GameObject.Instantiate(spawnable.prefab, position, Quaternion.identity) as GameObject;
			}
		}

		return null;
	}

	//Do not deactivate bricks, otherwise unspawning will not work!!
	public static void UnSpawnBrick(GameObject spawned)
	{
	}

	/// <summary>
	/// Can Destroy brick game object completely.
	/// </summary>
	/// <param name="brickObject">Brick object.</param>
	public static void RemoveBrick(GameObject brickObject, bool countAsBrickLost)
	{
		// countAsBrickLost is used only in the connected NetworkBrick branch. Offline removal uses
		// Destroy, which takes effect at the end of the frame, while connected bricks without a
		// NetworkBrick are destroyed at once.
		if (MonoBehaviourSingleton<NetManager>.exists && MonoBehaviourSingleton<NetManager>.instance.connected)
		{
			NetworkBrick netBrick = brickObject.GetComponent<NetworkBrick>();
			if (netBrick != null)
			{
				brickObject.SetActive(false);
				netBrick.Remove(countAsBrickLost, false);
			}
			else
			{
				brickObject.SetActive(false);
				GameObject.DestroyImmediate(brickObject);
			}
		}
		else
		{
			brickObject.SetActive(false);
			GameObject.Destroy(brickObject);
		}

	}

	/// <summary>
	/// Rotation triggers can be retrieved by resourceIds. To be able to use this, you need to add the new bricks to the void_INIT_BRICK_PREFABS method
	/// </summary>
	/// <param name="resourceId">Resource identifier.</param>
	public static GameObject GetTriggers(string resourceId)
	{
		// Only names built with rotation triggers have a pool (normal and mystery bricks, not
		// roofs), so any other name returns null.
		if (!_rotatedTriggerPool.ContainsKey(resourceId))
		{
			return null;
		}
		
		List<GameObject> triggers = _rotatedTriggerPool[resourceId];
		
		// An exhausted pool grows on demand, and the newly built set is not parented to the
		// holder.
		if (triggers.Count == 0)
		{
			GameObject brick = _allBrickPrefabs[resourceId].prefab;
			triggers.Add(_CreateRotationTriggers(brick, _DEGREES_BETWEEN_BRICK_TRIGGERS));
		}

		// Sets are handed out from the front of the list and leave the pool until ReturnTriggers
		// adds them back.
		GameObject retval = triggers[0];
		triggers.RemoveAt(0);
			
		return retval;
	}

	/// <param name="triggerObject">Trigger object.</param>
	/// <param name="resourceId">Resource identifier.</param>
	public static void ReturnTriggers(GameObject triggerObject, string resourceId)
	{

		// Resets any tag and layer the borrower changed before pooling the set again. resourceId
		// must already have a pool, or the indexer throws KeyNotFoundException.
		WBTools.SetTagAndLayerRecursively(triggerObject, "Untagged", LayerMask.NameToLayer("Default"), WBTools.LayerType.ANY);
		_rotatedTriggerPool[resourceId].Add(triggerObject);
	}

	private static void _InitBrickPrefabs()
	{
		if (_allBrickPrefabs == null)
		{
			_allBrickPrefabs = new Dictionary<string, BrickSpawnStruct>();
			
			_prefabHolder = new GameObject();
			_prefabHolder.name = "BrickPrefabHolder"; 
			// The inactive holder keeps templates and pooled triggers from running or showing,
			// while clones made without a parent are active.
			_prefabHolder.SetActive(false);
			GameObject.DontDestroyOnLoad(_prefabHolder);


			foreach (string brickName in NORMAL_BRICKS)
			{
				_allBrickPrefabs.Add(brickName, new BrickSpawnStruct(brickName, _CreateBrickPrefab(_prefabHolder, brickName, true)));
			}
			foreach (string mysterybrickName in MYSTERY_BRICKS)
			{
				_allBrickPrefabs.Add(mysterybrickName, new BrickSpawnStruct(mysterybrickName, _CreateBrickPrefab(_prefabHolder, mysterybrickName, true)));
			}
			foreach (string roofbrickName in ROOFS)
			{
				_allBrickPrefabs.Add(roofbrickName, new BrickSpawnStruct(roofbrickName, _CreateBrickPrefab(_prefabHolder, roofbrickName, false)));
			}
		}
	}

	private static GameObject _CreateBrickPrefab(GameObject container, string resourceName, bool createRotationTriggers)
	{
		GameObject prefab = (GameObject)Singleton<ResourceManager>.instance.InstantiateByName(resourceName);

		prefab.name = resourceName; //remove "(Clone)"
		
		// Create triggers

		if (createRotationTriggers)
		{
			if (!_rotatedTriggerPool.ContainsKey(resourceName))
			{
				_rotatedTriggerPool[resourceName] = new List<GameObject>();
			}


			for (int i = 0; i < _ROTATED_TRIGGER_POOL_SIZE_PER_BRICK; i++) 
			{
				GameObject triggers = _CreateRotationTriggers(prefab, _DEGREES_BETWEEN_BRICK_TRIGGERS);

				triggers.transform.parent = container.transform;

				_rotatedTriggerPool[resourceName].Add(triggers);
			}
		}
		// Every template gets a BrickMovementController, initialised before any clone is made from
		// it.
		BrickMovementController movementController = prefab.AddComponent<BrickMovementController>();
		movementController.Init();

		prefab.transform.parent = container.transform;
		prefab.transform.localPosition = new Vector3(0, _prefabIndex++ * _PREFAB_MARGIN, 0);

		return prefab;
	}
	
	static GameObject _CreateRotationTriggers(GameObject brickObject, float degrees)
	{
		GameObject originalColliders = WBTools.FindChildByName(brickObject, "Collider");
		
		GameObject triggers = new GameObject();
		triggers.name = brickObject.name + " - Rotated Triggers";
		// The kinematic, gravity-free body lets the trigger colliders register contacts without
		// being moved by physics.
		Rigidbody2D body = triggers.AddComponent<Rigidbody2D>();
		body.gravityScale = 0;
		body.bodyType = RigidbodyType2D.Kinematic;


		// With 15-degree steps this gives 6 rotated copies in each direction.
		int amount = (int)(90 / degrees);
		
		
		GameObject containerLeft = new GameObject();
		containerLeft.name = "TriggersRotateLeft";
		containerLeft.transform.parent = triggers.transform;
		
		GameObject containerRight = new GameObject();
		containerRight.name = "TriggersRotateRight";
		containerRight.transform.parent = triggers.transform;
		
		_CreateRotatedTriggers(containerLeft, originalColliders, degrees, amount);
		_CreateRotatedTriggers(containerRight, originalColliders, -degrees, amount);
		
		return triggers;
	}
	
	static void _CreateRotatedTriggers(GameObject container, GameObject originalCollisionShape, float degrees, int amount)
	{
		for(int i = 0; i < amount; i++)
		{
			// The i-th copy is turned by degrees*(i+1): 15, 30 … 90 in the left container and -15
			// … -90 in the right one.
			GameObject clone = GameObject.Instantiate(originalCollisionShape, new Vector3(0, 0, 0), Quaternion.Euler(0, 0, degrees + (i * degrees))) as GameObject;
			Collider2D[] childColliders = clone.GetComponentsInChildren<Collider2D>();
			
			foreach(Collider2D childCollider in childColliders)
			{
				// The copies are made triggers, so they report overlaps instead of colliding. Each
				// collider gets a TriggerHandler, and the copy root gets a CombinedTrigger.
				childCollider.isTrigger = true;
				childCollider.gameObject.AddComponent<TriggerHandler>();
			}
			
			clone.AddComponent<CombinedTrigger>();
			
			clone.transform.parent = container.transform;
			clone.transform.localPosition = new Vector3(0, 0, 0);
			
		}
	}
}
