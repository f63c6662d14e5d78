using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Registry of lookup keys to Resources paths. Assets load through Resources.Load on first use and
/// stay cached, so a key always gives the same prefab; keys registered with prewarm set are loaded
/// ahead by Prewarm. An unknown key gives null.
/// </summary>
public class ResourceManager : Singleton<ResourceManager>
{
	private Dictionary<string, string> _paths = new Dictionary<string, string>();
	private Dictionary<string, Object> _loaded = new Dictionary<string, Object>();
	private List<string> _prewarmKeys = new List<string>();

	/// <summary>
	/// Every registered key.
	/// </summary>
	public IEnumerable<string> resourceNames
	{
		get { return _paths.Keys; }
	}

	/// <summary>
	/// Maps a key to a Resources path; a key registered again takes the later path. Prewarm marks
	/// an often-spawned asset to be loaded by Prewarm rather than on its first spawn.
	/// </summary>
	public void RegisterResource(string key, string path, bool prewarm = false)
	{
		_paths[key] = path;
		_loaded.Remove(key);
		if (prewarm && !_prewarmKeys.Contains(key))
		{
			_prewarmKeys.Add(key);
		}
	}

	/// <summary>
	/// Loads the assets of every key registered with prewarm.
	/// </summary>
	public void Prewarm()
	{
		foreach (string key in _prewarmKeys)
		{
			GetRawByName(key);
		}
	}

	public bool ResourceExists(string key)
	{
		return key != null && _paths.ContainsKey(key);
	}

	/// <summary>
	/// The loaded asset of a key (prefab, material, texture, text...), or null for an unknown key.
	/// </summary>
	public Object GetRawByName(string key)
	{
		if (!ResourceExists(key))
		{
			Debug.LogWarning("ResourceManager: unknown resource " + key);
			return null;
		}
		Object asset;
		if (!_loaded.TryGetValue(key, out asset))
		{
			asset = Resources.Load(_paths[key]);
			_loaded[key] = asset;
		}
		return asset;
	}

	/// <summary>
	/// The prefab of a key, or null.
	/// </summary>
	public GameObject GetByName(string key)
	{
		return GetRawByName(key) as GameObject;
	}

	public GameObject InstantiateByName(string key)
	{
		return InstantiateByName(key, Vector3.zero, null, Quaternion.identity);
	}

	public GameObject InstantiateByName(string key, Vector3 localPosition)
	{
		return InstantiateByName(key, localPosition, null, Quaternion.identity);
	}

	public GameObject InstantiateByName(string key, Vector3 localPosition, GameObject parent)
	{
		return InstantiateByName(key, localPosition, parent, Quaternion.identity);
	}

	/// <summary>
	/// A new instance of the key's prefab under parent (or at the root) at the given local position
	/// and rotation; null for an unknown key.
	/// </summary>
	public GameObject InstantiateByName(string key, Vector3 localPosition, GameObject parent, Quaternion localRotation)
	{
		GameObject prefab = GetByName(key);
		if (prefab == null)
		{
			return null;
		}
		GameObject instance = Object.Instantiate<GameObject>(prefab);
		if (parent != null)
		{
			instance.transform.SetParent(parent.transform, false);
		}
		instance.transform.localPosition = localPosition;
		instance.transform.localRotation = localRotation;
		return instance;
	}
}
