using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// GameObject helpers: finding children and components, setting layers and tags on a whole
/// hierarchy, creating component objects. Usable as extension methods on GameObject.
/// </summary>
public static class WBTools
{
	/// <summary>
	/// Which objects of a hierarchy SetLayerRecursively changes: all, only those with a collider,
	/// or only those without one.
	/// </summary>
	public enum LayerType
	{
		ANY,
		COLLIDER,
		NON_COLLIDER
	}

	/// <summary>
	/// The child at a name or path ("a/b") below gameObject, or null.
	/// </summary>
	public static GameObject FindChildByName(this GameObject gameObject, string path)
	{
		Transform child = gameObject.transform.Find(path);
		return child != null ? child.gameObject : null;
	}

	/// <summary>
	/// Like FindChildByName, searched from every level of the hierarchy, nearest first.
	/// </summary>
	public static GameObject FindChildByNameRecursively(this GameObject gameObject, string path)
	{
		GameObject found = FindChildByName(gameObject, path);
		for (int i = 0; found == null && i < gameObject.transform.childCount; i++)
		{
			found = FindChildByNameRecursively(gameObject.transform.GetChild(i).gameObject, path);
		}
		return found;
	}

	public static void SetLayerRecursively(this GameObject gameObject, int layer, LayerType layerType = LayerType.ANY)
	{
		bool hasCollider = gameObject.GetComponents<Collider2D>().Length > 0;
		if (layerType == LayerType.ANY || (layerType == LayerType.COLLIDER) == hasCollider)
		{
			gameObject.layer = layer;
		}
		foreach (GameObject child in GetChildGameObjects(gameObject))
		{
			SetLayerRecursively(child, layer, layerType);
		}
	}

	public static void SetTagRecursively(this GameObject gameObject, string tag)
	{
		gameObject.tag = tag;
		foreach (GameObject child in GetChildGameObjects(gameObject))
		{
			SetTagRecursively(child, tag);
		}
	}

	public static void SetTagAndLayerRecursively(this GameObject gameObject, string tag, int layer, LayerType layerType = LayerType.ANY)
	{
		SetTagRecursively(gameObject, tag);
		SetLayerRecursively(gameObject, layer, layerType);
	}

	/// <summary>
	/// Components of type T on gameObject and all its descendants.
	/// </summary>
	public static List<T> GetComponentsRecursively<T>(this GameObject gameObject)
	{
		List<T> components = new List<T>(gameObject.GetComponents<T>());
		foreach (GameObject child in GetChildGameObjects(gameObject))
		{
			components.AddRange(GetComponentsRecursively<T>(child));
		}
		return components;
	}

	/// <summary>
	/// The direct children of gameObject.
	/// </summary>
	public static GameObject[] GetChildGameObjects(this GameObject gameObject)
	{
		GameObject[] children = new GameObject[gameObject.transform.childCount];
		for (int i = 0; i < children.Length; i++)
		{
			children[i] = gameObject.transform.GetChild(i).gameObject;
		}
		return children;
	}

	/// <summary>
	/// All descendants of gameObject, each before its own children.
	/// </summary>
	public static List<GameObject> GetAllChildGameObjectsRecursive(this GameObject gameObject)
	{
		List<GameObject> descendants = new List<GameObject>();
		foreach (GameObject child in GetChildGameObjects(gameObject))
		{
			descendants.Add(child);
			descendants.AddRange(GetAllChildGameObjectsRecursive(child));
		}
		return descendants;
	}

	/// <summary>
	/// The nearest T up the hierarchy, starting at gameObject itself when includeSelf is set.
	/// </summary>
	public static T FindComponentInParent<T>(this GameObject gameObject, bool includeSelf) where T : Component
	{
		Transform current = includeSelf ? gameObject.transform : gameObject.transform.parent;
		while (current != null)
		{
			T component = current.GetComponent<T>();
			if (component != null)
			{
				return component;
			}
			current = current.parent;
		}
		return null;
	}

	/// <summary>
	/// A new GameObject, named after T, holding a T.
	/// </summary>
	public static T CreateMonoBehaviourObject<T>() where T : MonoBehaviour
	{
		return new GameObject(typeof(T).Name).AddComponent<T>();
	}
}
