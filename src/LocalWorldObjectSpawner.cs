/*
 * Creates world objects locally and synchronously: _Spawn instantiates the resource and reports it
 * through _Spawned at once, so the oldest matching request is served immediately.
 */
using System.Collections.Generic;
using UnityEngine;

public class LocalWorldObjectSpawner : AbstractWorldObjectSpawner
{
	protected Dictionary<string, BrickSpawnStruct> _brickPrefabs;
    
	public LocalWorldObjectSpawner()
	{
		_brickPrefabs = BrickHelper.GetBrickPrefabs();
	}

	public GameObject Spawn(string resourceName, Vector3 position, int layer, int colliderLayer, Vector3 scale)
	{
		GameObject gameObject;
		// Brick prefabs take precedence; any other name is instantiated through the resource
		// manager.
		if(_brickPrefabs.ContainsKey (resourceName))
		{
			gameObject = (GameObject)GameObject.Instantiate(_brickPrefabs[resourceName].prefab, position, Quaternion.Euler(Vector3.zero));
		}
		else
		{
			gameObject = ResourceManager.instance.InstantiateByName(resourceName, position, null);
		}

		gameObject.transform.localScale = scale;

		// A layer of -1 leaves the prefab's layers untouched; collider and non-collider layers are
		// set separately.
		if(layer != -1)
		{

			WBTools.SetLayerRecursively(gameObject, layer, WBTools.LayerType.NON_COLLIDER);
		}

		if(colliderLayer != -1)
		{
			WBTools.SetLayerRecursively(gameObject, colliderLayer, WBTools.LayerType.COLLIDER);
		}

		// Networking components are removed from the local copy. Unity's Destroy takes effect at
		// the end of the frame, not immediately.
		NetworkObject networkObject = gameObject.GetComponent<NetworkObject>();
		if (networkObject != null)
		{
			GameObject.Destroy(networkObject);
		}

		NetworkTransformSyncer networkTransformSyncer = gameObject.GetComponent<NetworkTransformSyncer>();
		if (networkTransformSyncer != null)
		{
			GameObject.Destroy(networkTransformSyncer);
		}

		NetworkScaleSyncer networkScaleSyncer = gameObject.GetComponent<NetworkScaleSyncer>();
		if (networkScaleSyncer != null)
		{
			GameObject.Destroy(networkScaleSyncer);
		}

		return gameObject;
	}
	
	protected override void _Spawn (string resourceName, string targetId, Vector3 position, int layer, int colliderLayer, Vector3 scale)
	{
		GameObject gameObject = Spawn (resourceName, position, layer, colliderLayer, scale);
		_Spawned(resourceName, gameObject, targetId);
	}
}
