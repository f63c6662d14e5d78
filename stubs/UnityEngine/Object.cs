// Stand-in for the engine's object model (Object, GameObject, Component, Behaviour, MonoBehaviour).
// Not the real engine: a small replacement written from the game's calls so its scripts can run.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Stubs;

namespace UnityEngine
{
	/// <summary>Base of all engine objects; a destroyed object compares equal to null.</summary>
	public class Object
	{
		static int _nextId = 1;
		internal bool _destroyed;
		internal int _id = _nextId++;
		string _name = "";

		public virtual string name { get { return _name; } set { _name = value; } }
		public override string ToString() { return name + " (" + GetType().Name + ")"; }
		public override int GetHashCode() { return _id; }
		public override bool Equals(object other) { return ReferenceEquals(this, other); }

		static bool _IsNull(Object o) { return ReferenceEquals(o, null) || o._destroyed; }
		public static bool operator ==(Object a, Object b)
		{
			bool an = _IsNull(a), bn = _IsNull(b);
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !_IsNull(o); }

		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t) { if (!_IsNull(obj)) World.ScheduleDestroy(obj, t); }
		public static void DestroyImmediate(Object obj) { if (!_IsNull(obj)) World.DestroyNow(obj); }
		/// <summary>Keeps the object's root when another scene loads.</summary>
		public static void DontDestroyOnLoad(Object target)
		{
			var t = World.TransformOf(target);
			if (t != null) World._keep.Add(t.root._gameObject);
		}

		public static T Instantiate<T>(T original) where T : Object { return (T)World.Clone(original, null); }
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			return (T)World.Clone(original, t => { t.position = position; t.rotation = rotation; });
		}
		public static Object Instantiate(Object original) { return World.Clone(original, null); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Instantiate<Object>(original, position, rotation); }

		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
		public static Object FindObjectOfType(Type type) { return World.FindObjectsOfType(type).FirstOrDefault(); }

		internal Object _Copy()
		{
			var o = (Object)MemberwiseClone();
			o._id = _nextId++;
			o._destroyed = false;
			o._name = _name + "(Clone)";
			return o;
		}
	}

	/// <summary>How SendMessage reacts when no receiver exists.</summary>
	public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

	/// <summary>An object in the scene, with a transform and components.</summary>
	public class GameObject : Object
	{
		internal readonly List<Component> _components = new List<Component>();
		internal Transform _transform;
		internal bool _activeSelf = true;
		/// <summary>Placeholder (prefab or scene) content: missing children and components are made on request.</summary>
		internal bool _placeholder;
		/// <summary>Made from a prefab Resources/PrefabComponents.txt lists: it holds those network scripts and no other.</summary>
		internal bool _scriptsListed;
		internal bool _isAsset;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, false, false) { }
		internal GameObject(string name, bool asset, bool placeholder)
		{
			this.name = name;
			_isAsset = asset;
			_placeholder = placeholder;
			_transform = new Transform();
			_Attach(_transform);
			if (!asset) World.Register(this);
		}

		internal void _Attach(Component c) { c._gameObject = this; c.name = name; _components.Add(c); }

		public Transform transform { get { return _transform; } }
		public GameObject gameObject { get { return this; } }
		public override string name { get { return base.name; } set { base.name = value; if (_components != null) foreach (var c in _components) c._SetName(value); } }
		public int layer { get; set; }
		public string tag { get; set; } = "Untagged";
		public bool activeSelf { get { return _activeSelf; } }
		public bool activeInHierarchy
		{
			get
			{
				if (_isAsset) return false;
				for (var t = _transform; t != null; t = t._parent) if (!t._gameObject._activeSelf) return false;
				return true;
			}
		}
		public void SetActive(bool value)
		{
			if (_activeSelf == value) return;
			bool was = activeInHierarchy;
			_activeSelf = value;
			Transform._version++;
			bool now = activeInHierarchy;
			if (was != now) World.ActiveChanged(this, now);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			if (typeof(Transform).IsAssignableFrom(type))
			{
				if (type.IsInstanceOfType(_transform)) return _transform;
				return _ReplaceTransform(type);
			}
			foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (_Find(rc._type) == null && !rc._type.IsAbstract) AddComponent(rc._type);
			var c = (Component)Activator.CreateInstance(type, true);
			_Attach(c);
			World.ComponentAdded(c);
			return c;
		}

		Transform _ReplaceTransform(Type type)
		{
			var old = _transform;
			var nt = (Transform)Activator.CreateInstance(type, true);
			nt._gameObject = this;
			nt._SetName(name);
			nt._localPosition = old._localPosition; nt._localRotation = old._localRotation; nt._localScale = old._localScale;
			nt._parent = old._parent;
			if (old._parent != null) { int i = old._parent._children.IndexOf(old); old._parent._children[i] = nt; }
			foreach (var ch in old._children) { ch._parent = nt; nt._children.Add(ch); }
			old._children.Clear();
			_components[_components.IndexOf(old)] = nt;
			_transform = nt;
			World.ReplaceRoot(old, nt);
			return nt;
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		/// <summary>On placeholder content a missing component is added (born as _OnLookupAdded leaves it); not a network
		/// script on a listed prefab's copy, which every peer must see alike.</summary>
		public Component GetComponent(Type type)
		{
			var found = _Find(type);
			if (found != null) return found;
			if (_placeholder && typeof(Component).IsAssignableFrom(type) && !type.IsAbstract && !type.IsInterface
				&& !(_scriptsListed && typeof(Networking.NetworkBehaviour).IsAssignableFrom(type)))
			{
				var c = AddComponent(type);
				c._OnLookupAdded();
				return c;
			}
			return null;
		}
		/// <summary>The stand-in's own lookup: never adds.</summary>
		internal Component _Find(Type type)
		{
			foreach (var c in _components) if (type.IsInstanceOfType(c) && !c._destroyed) return c;
			return null;
		}
		internal T _Find<T>() where T : Component { return (T)_Find(typeof(T)); }
		/// <summary>On placeholder content with none, the one a GetComponent lookup adds; never colliders, whose shapes are the prefab table's.</summary>
		public T[] GetComponents<T>()
		{
			var found = _components.Where(c => c is T && !c._destroyed).Cast<T>().ToArray();
			bool shape = typeof(Collider2D).IsAssignableFrom(typeof(T));
			return found.Length == 0 && _placeholder && !shape && GetComponent<T>() is T added ? new[] { added } : found;
		}
		public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }
		public T GetComponentInChildren<T>(bool includeInactive)
		{
			foreach (var go in World.Hierarchy(this))
			{
				if (!includeInactive && !go.activeInHierarchy && !_isAsset) continue;
				foreach (var c in go._components) if (c is T && !c._destroyed) return (T)(object)c;
			}
			return _placeholder ? GetComponent<T>() : default(T);
		}
		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			var list = new List<T>();
			foreach (var go in World.Hierarchy(this))
			{
				if (!includeInactive && !go.activeInHierarchy && !_isAsset) continue;
				foreach (var c in go._components) if (c is T && !c._destroyed) list.Add((T)(object)c);
			}
			return list.ToArray();
		}
		public T GetComponentInParent<T>()
		{
			for (var t = _transform; t != null; t = t._parent)
				foreach (var c in t._gameObject._components) if (c is T && !c._destroyed) return (T)(object)c;
			return default(T);
		}

		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
		/// <summary>Calls the method on each script of the object that has it.</summary>
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			bool any = false;
			foreach (var c in _components.ToArray())
				if (c is MonoBehaviour && !c._destroyed) any |= Messages.Send(c, methodName, value);
			if (!any && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		/// <summary>Finds an active object by name or path ("a/b/c", "/root/child"); a missing scene object is made as a placeholder.</summary>
		public static GameObject Find(string name)
		{
			if (string.IsNullOrEmpty(name)) return null;
			bool fromRoot = name.StartsWith("/");
			var parts = name.TrimStart('/').Split('/');
			var firsts = (fromRoot ? World.Roots() : World.AllObjects()).Where(g => g.name == parts[0] && g.activeInHierarchy).ToArray();
			foreach (var first in firsts)
			{
				if (parts.Length == 1) return first;
				var t = first.transform._Find(parts, 1, false);
				if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
			}
			var go = firsts.FirstOrDefault();
			if (go == null)
			{
				// A missing scene object stands under a placeholder scene root, as scene objects stand under a canvas;
				// the popup layer is a root kept across scene loads, as the game opens popups just before it changes scene.
				go = new GameObject(parts[0]) { _placeholder = true };
				if (parts[0] == "Popup UI") DontDestroyOnLoad(go);
				else if (!fromRoot) go.transform.SetParent(Find("/Scene").transform, false);
			}
			return parts.Length == 1 ? go : go.transform._Find(parts, 1, true).gameObject;
		}
	}

	/// <summary>Base of everything attached to a GameObject.</summary>
	public class Component : Object
	{
		internal GameObject _gameObject;
		public GameObject gameObject { get { return _gameObject; } }
		public Transform transform { get { return _gameObject != null ? _gameObject._transform : null; } }
		public override string name { get { return _gameObject != null ? _gameObject.name : base.name; } set { if (_gameObject != null) _gameObject.name = value; else base.name = value; } }
		internal void _SetName(string n) { base.name = n; }
		/// <summary>The engine's own components react here when their object becomes active.</summary>
		internal virtual void _OnEnable() { }
		/// <summary>Called when a lookup on placeholder content added the component (the prefab would have held it).</summary>
		internal virtual void _OnLookupAdded() { }
		public string tag { get { return _gameObject.tag; } set { _gameObject.tag = value; } }

		public T GetComponent<T>() { return _gameObject.GetComponent<T>(); }
		public T[] GetComponents<T>() { return _gameObject.GetComponents<T>(); }
		public T GetComponentInChildren<T>() { return _gameObject.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() { return _gameObject.GetComponentsInChildren<T>(); }
		public T GetComponentInParent<T>() { return _gameObject.GetComponentInParent<T>(); }
	}

	/// <summary>A component that can be enabled and disabled.</summary>
	public class Behaviour : Component
	{
		internal bool _enabled = true;
		public bool enabled
		{
			get { return _enabled; }
			set
			{
				if (_enabled == value) return;
				_enabled = value;
				Transform._version++;
				if (_gameObject != null && _gameObject.activeInHierarchy && this is MonoBehaviour mb && mb._awoken)
					Messages.Send(this, value ? "OnEnable" : "OnDisable", null);
			}
		}
		public bool isActiveAndEnabled { get { return _enabled && _gameObject != null && _gameObject.activeInHierarchy; } }
	}

	/// <summary>Base of the game's scripts; the engine calls their message methods (Awake, Start, Update...) by name.</summary>
	public class MonoBehaviour : Behaviour
	{
		internal bool _awoken, _started;
	}
}
