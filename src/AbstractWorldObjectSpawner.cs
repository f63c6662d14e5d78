/*
 * Matches spawned GameObjects to the WorldObjects that requested them. A request is queued by
 * target id and resource name. Then _Spawn, which subclasses implement, creates the object and
 * reports back through _Spawned, which hands it to the oldest queued request. Removed WorldObjects
 * leave their queue through the remove event. worldObjectSpawned is raised for every spawned
 * GameObject, whether it was matched or not.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public abstract class AbstractWorldObjectSpawner : ICleanup
{
	public const string TEMP_LABEL = "[TEMP]";
    
	public Action<GameObject, string, string> worldObjectSpawned = delegate {};

	/// <summary>
	/// Maps target id to resource name to a first-in, first-out queue of waiting requests.
	/// AddResource calls must come before AddTarget, because AddTarget only creates queues for
	/// resources already added.
	/// </summary>
	protected Dictionary<string, Dictionary<string, List<WorldObject>>> _requestsPerTarget = new Dictionary<string, Dictionary<string, List<WorldObject>>>();
	protected List<WorldObject> _allWorldObjects = new List<WorldObject>();
	/// <summary>
	/// Maps a queued WorldObject to the queue holding it, so removal can drop it from that queue
	/// without searching every target.
	/// </summary>
	protected Dictionary<WorldObject, List<WorldObject>> _worldObjectListLookup = new Dictionary<WorldObject, List<WorldObject>>();
	List<string> _resourceNames = new List<string>();

	public AbstractWorldObjectSpawner ()
	{

	}

	public virtual void Cleanup ()
	{
		foreach(WorldObject worldObject in _allWorldObjects)
		{
			worldObject.remove -= _HandleRemoved;
		}
	}

	public void AddResource (string resourceName)
	{
		_resourceNames.Add (resourceName);
	}

	public void AddTarget (string targetId)
	{
		// Calling this again for the same id replaces its queues and drops the pending requests.
		_requestsPerTarget[targetId] = new Dictionary<string, List<WorldObject>> ();

		Dictionary<string, List<WorldObject>> dic = _requestsPerTarget[targetId];

		foreach(string resourceName in _resourceNames)
		{
			dic[resourceName] = new List<WorldObject> ();
		}
	}

	public void SpawnGameObjectForWorldObject (WorldObject worldObject, string resourceName, string targetId, Vector3 position, int layer, int colliderLayer, Vector3 scale)
	{
		// Direct indexing means an unknown target or resource throws KeyNotFoundException instead
		// of spawning.
		Dictionary<string, List<WorldObject>> requeststForTarget = _requestsPerTarget[targetId];
		List<WorldObject> requestsList = requeststForTarget[resourceName];
		// An object already waiting is not queued a second time, yet a spawn still happens on
		// every call.
		if(!requestsList.Contains(worldObject))
		{
			requestsList.Add(worldObject);
			_worldObjectListLookup[worldObject] = requestsList;
		}

		if(!_allWorldObjects.Contains(worldObject))
		{
			_allWorldObjects.Add(worldObject);

			worldObject.remove += _HandleRemoved;
		}

		_SpawnGameObjectForWorldObject(worldObject, resourceName, targetId, position, layer, colliderLayer, scale);
	}

	protected virtual void _SpawnGameObjectForWorldObject (WorldObject worldObject, string resourceName, string targetId, Vector3 position, int layer, int colliderLayer, Vector3 scale)
	{
		_Spawn(resourceName, targetId, position, layer, colliderLayer, scale);
	}

	protected virtual void _Spawn(string resourceName, string targetId, Vector3 position, int layer, int colliderLayer, Vector3 scale = new Vector3 ())
	{

	}

	protected void _Spawned (string resourceName, GameObject gameObject, string targetId)
	{
		bool addedGameObject = false;
		if(_requestsPerTarget.ContainsKey(targetId))
		{
			Dictionary<string, List<WorldObject>> requeststForTarget = _requestsPerTarget[targetId];
			if(requeststForTarget.ContainsKey(resourceName))
			{
				List<WorldObject> requestsList = requeststForTarget[resourceName];
				if(requestsList.Count > 0)
				{
					// The oldest request wins: with A then B queued for the same target and
					// resource, the first GameObject goes to A.
					WorldObject worldObject = requestsList[0];
					_AddGameObjectToWorldObject(gameObject ,worldObject);
					requestsList.RemoveAt(0);
					if(_worldObjectListLookup.ContainsKey(worldObject))
					{
						_worldObjectListLookup.Remove(worldObject);
					}
					addedGameObject = true;
				}
			}
		}
        
		// A missing target, a missing resource or an empty queue sends the object to the subclass
		// hook instead.
		if(addedGameObject == false)
		{
			_HandleNoWorldObjectForGameObject(gameObject, targetId);
		}

		_OnGameObjectSpawned(gameObject, resourceName, targetId);
	}

	protected virtual void _AddGameObjectToWorldObject (GameObject gameObject, WorldObject worldObject)
	{
		worldObject.SetGameObject(gameObject);
	}

	void _OnGameObjectSpawned (GameObject gameObject, string resourceName, string targetId)
	{
		worldObjectSpawned (gameObject, resourceName, targetId);
	}

	protected virtual void _HandleNoWorldObjectForGameObject (GameObject gameObject, string targetId)
	{
		
	}

	void _HandleRemoved (WorldObject worldObjectToRemove)
	{
		worldObjectToRemove.remove -= _HandleRemoved;
        
		_allWorldObjects.Remove(worldObjectToRemove);
		if(_worldObjectListLookup.ContainsKey(worldObjectToRemove))
		{
			_worldObjectListLookup[worldObjectToRemove].Remove(worldObjectToRemove);
			_worldObjectListLookup.Remove(worldObjectToRemove);
		}
	}
}
