// Part of the engine stand-in (not the real engine): the list of live objects, their messages, destruction and cloning.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Stubs
{
	/// <summary>Calls a component's message methods (Awake, Update, OnCollisionEnter2D...) by name, as the engine does.</summary>
	internal static class Messages
	{
		static readonly ConcurrentDictionary<(Type, string), MethodInfo> _cache = new ConcurrentDictionary<(Type, string), MethodInfo>();
		const BindingFlags _FLAGS = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		internal static MethodInfo Find(Type type, string name)
		{
			if (_cache.TryGetValue((type, name), out var m)) return m;
			m = null;
			for (var t = type; t != null && t != typeof(MonoBehaviour) && m == null; t = t.BaseType)
				m = t.GetMethods(_FLAGS).FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1 && !x.IsGenericMethodDefinition);
			_cache[(type, name)] = m;
			return m;
		}

		/// <summary>Calls the method if the component has it; exceptions are logged, as the engine does.</summary>
		internal static bool Send(Component c, string name, object arg)
		{
			var m = Find(c.GetType(), name);
			if (m == null) return false;
			var ps = m.GetParameters();
			if (ps.Length == 1 && arg != null && !ps[0].ParameterType.IsInstanceOfType(arg)) return false;
			try { m.Invoke(c, ps.Length == 0 ? null : new[] { arg }); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
			return true;
		}
	}

	/// <summary>The live scene: objects, components, pending destroys.</summary>
	internal static class World
	{
		static readonly List<GameObject> _objects = new List<GameObject>();
		static readonly List<Transform> _roots = new List<Transform>();
		static readonly List<Component> _components = new List<Component>();
		static readonly List<(Object obj, float t)> _destroys = new List<(Object, float)>();
		internal static readonly HashSet<GameObject> _keep = new HashSet<GameObject>();

		internal static void Register(GameObject go) { _objects.Add(go); _roots.Add(go._transform); }
		internal static void AddRoot(Transform t) { if (!t._gameObject._isAsset && !_roots.Contains(t)) _roots.Add(t); }
		internal static void RemoveRoot(Transform t) { _roots.Remove(t); }
		internal static void ReplaceRoot(Transform old, Transform now) { int i = _roots.IndexOf(old); if (i >= 0) _roots[i] = now; }
		internal static IEnumerable<GameObject> Roots() { return _roots.Select(t => t._gameObject).ToArray(); }
		internal static IEnumerable<GameObject> AllObjects() { return _objects.ToArray(); }
		internal static IEnumerable<Component> AllComponents() { return _components.Where(c => !c._destroyed).ToArray(); }

		/// <summary>The object and its descendants, depth first.</summary>
		internal static IEnumerable<GameObject> Hierarchy(GameObject go)
		{
			yield return go;
			foreach (var ch in go._transform._children.ToArray())
				foreach (var g in Hierarchy(ch._gameObject)) yield return g;
		}

		internal static Transform TransformOf(Object o)
		{
			if (o is GameObject g) return g._transform;
			if (o is Component c) return c.transform;
			return null;
		}

		internal static void ComponentAdded(Component c)
		{
			var go = c._gameObject;
			if (go._isAsset) return;
			_components.Add(c);
			Transform._version++;
			if (!go.activeInHierarchy) return;
			if (c is MonoBehaviour mb) _Wake(mb);
			else c._OnEnable();
		}

		static void _Wake(MonoBehaviour mb)
		{
			if (!mb._awoken)
			{
				mb._awoken = true;
				Messages.Send(mb, "Awake", null);
			}
			if (mb._enabled && !mb._destroyed) Messages.Send(mb, "OnEnable", null);
		}

		internal static void ActiveChanged(GameObject root, bool active)
		{
			foreach (var go in Hierarchy(root).ToArray())
			{
				if (!_ActiveBelow(go, root)) continue;
				foreach (var c in go._components.ToArray())
				{
					if (c._destroyed || go._isAsset) continue;
					if (!(c is MonoBehaviour mb)) { if (active) c._OnEnable(); continue; }
					if (active) _Wake(mb);
					else if (mb._awoken && mb._enabled) Messages.Send(mb, "OnDisable", null);
				}
			}
		}

		/// <summary>True when go and its parents up to (not including) root are active themselves.</summary>
		static bool _ActiveBelow(GameObject go, GameObject root)
		{
			for (var t = go._transform; t != null && t._gameObject != root; t = t._parent)
				if (!t._gameObject._activeSelf) return false;
			return true;
		}

		/// <summary>Runs Start on enabled behaviours that have not started yet (with go, those of its hierarchy only).</summary>
		internal static void StartPending(GameObject go = null)
		{
			var only = go == null ? null : new HashSet<GameObject>(Hierarchy(go));
			for (int pass = 0; pass < 8; pass++)
			{
				var todo = _components.OfType<MonoBehaviour>().Where(b => !b._started && !b._destroyed && b.isActiveAndEnabled && (only == null || only.Contains(b._gameObject))).ToArray();
				if (todo.Length == 0) return;
				foreach (var b in todo)
				{
					if (b._started || b._destroyed || !b.isActiveAndEnabled) continue;
					b._started = true;
					Messages.Send(b, "Start", null);
				}
			}
		}

		/// <summary>Calls a message on every started, active and enabled behaviour.</summary>
		internal static void Broadcast(string message)
		{
			foreach (var c in _components.ToArray())
				if (c is MonoBehaviour b && b._started && !b._destroyed && b.isActiveAndEnabled) Messages.Send(b, message, null);
		}

		internal static IEnumerable<Object> FindObjectsOfType(Type type)
		{
			if (typeof(GameObject).IsAssignableFrom(type)) return _objects.Where(g => g.activeInHierarchy).ToArray();
			return _components.Where(c => type.IsInstanceOfType(c) && !c._destroyed && c._gameObject.activeInHierarchy).ToArray();
		}

		internal static void ScheduleDestroy(Object obj, float t) { _destroys.Add((obj, t)); }

		/// <summary>End of frame: objects destroyed this frame go; timed destroys count down.</summary>
		internal static void ProcessDestroys(float dt)
		{
			var now = new List<Object>();
			for (int i = 0; i < _destroys.Count; i++)
			{
				var d = _destroys[i];
				if (d.t <= 0f) now.Add(d.obj);
				else _destroys[i] = (d.obj, d.t - dt);
			}
			_destroys.RemoveAll(d => d.t <= 0f);
			foreach (var o in now) if (!o._destroyed) DestroyNow(o);
		}

		/// <summary>
		/// Given a Transform, this stub destroys the Transform's whole GameObject. Unity refuses to
		/// destroy a Transform component and only logs an error.
		/// </summary>
		internal static void DestroyNow(Object obj)
		{
			if (obj is GameObject go)
			{
				var all = Hierarchy(go).ToArray();
				bool active = go.activeInHierarchy;
				foreach (var g in all)
					foreach (var c in g._components.ToArray())
						if (c is MonoBehaviour mb && mb._awoken && mb._enabled && active && g.activeInHierarchy) Messages.Send(mb, "OnDisable", null);
				foreach (var g in all)
					foreach (var c in g._components.ToArray())
						if (c is MonoBehaviour mb && mb._awoken) Messages.Send(mb, "OnDestroy", null);
				var t = go._transform;
				if (t._parent != null) t._parent._children.Remove(t);
				_roots.Remove(t);
				foreach (var g in all)
				{
					foreach (var c in g._components) { c._destroyed = true; _components.Remove(c); }
					g._destroyed = true;
					_objects.Remove(g);
					_keep.Remove(g);
				}
			}
			else if (obj is Transform tr) { DestroyNow(tr._gameObject); }
			else if (obj is Component c)
			{
				if (c is MonoBehaviour mb && mb._awoken)
				{
					if (mb.isActiveAndEnabled) Messages.Send(mb, "OnDisable", null);
					Messages.Send(mb, "OnDestroy", null);
				}
				c._destroyed = true;
				_components.Remove(c);
				c._gameObject?._components.Remove(c);
			}
			else obj._destroyed = true;
			Transform._version++;
		}

		/// <summary>Destroys all scene roots but those kept by DontDestroyOnLoad.</summary>
		internal static void UnloadScene()
		{
			foreach (var t in _roots.ToArray())
				if (!_keep.Contains(t._gameObject) && !t._gameObject._destroyed) DestroyNow(t._gameObject);
		}

		internal static void Clear()
		{
			foreach (var t in _roots.ToArray())
				if (!t._gameObject._destroyed) DestroyNow(t._gameObject);
			foreach (var c in _components.ToArray()) c._destroyed = true;
			foreach (var g in _objects.ToArray()) g._destroyed = true;
			_objects.Clear(); _roots.Clear(); _components.Clear(); _destroys.Clear(); _keep.Clear();
		}

		// ---- cloning ----

		/// <summary>Clones an object: a GameObject with its hierarchy and components, a component with its object, an asset by copy.
		/// place puts the new root where asked before its components wake.</summary>
		internal static Object Clone(Object original, Action<Transform> place)
		{
			if (original is GameObject go) return _CloneHierarchy(go, place, out _);
			if (original is Component c)
			{
				_CloneHierarchy(c._gameObject, place, out var map);
				return map[c];
			}
			return original._Copy();
		}

		static GameObject _CloneHierarchy(GameObject src, Action<Transform> place, out Dictionary<Object, Object> map)
		{
			map = new Dictionary<Object, Object>();
			var pairs = new List<(Component s, Component d)>();
			var root = _CloneObject(src, null, map, pairs);
			root.name = src.name + "(Clone)";
			foreach (var (s, d) in pairs) _CopyFields(s, d, map);
			var st = src._transform;
			if (st._parent != null)
			{
				// the clone of a child stands at the root where the original stands in the world
				root._transform._localPosition = st.position;
				root._transform._localRotation = st.rotation;
				root._transform._localScale = st.lossyScale;
			}
			foreach (var (s, d) in pairs)
			{
				if (d is Transform) continue;
				_components.Add(d);
			}
			Transform._version++;
			place?.Invoke(root._transform);
			Animator._OnInstantiated(root);
			if (root.activeInHierarchy) ActiveChanged(root, true);
			return root;
		}

		static GameObject _CloneObject(GameObject src, Transform parent, Dictionary<Object, Object> map, List<(Component, Component)> pairs)
		{
			var dst = new GameObject(src.name, false, src._placeholder) { _scriptsListed = src._scriptsListed };
			dst._activeSelf = src._activeSelf;
			dst.layer = src.layer;
			dst.tag = src.tag;
			if (src._transform.GetType() != typeof(Transform)) dst.AddComponent(src._transform.GetType());
			map[src] = dst;
			map[src._transform] = dst._transform;
			pairs.Add((src._transform, dst._transform));
			if (parent != null)
			{
				_roots.Remove(dst._transform);
				dst._transform._parent = parent;
				parent._children.Add(dst._transform);
			}
			foreach (var c in src._components)
			{
				if (c is Transform || c._destroyed) continue;
				var nc = (Component)Activator.CreateInstance(c.GetType(), true);
				nc._gameObject = dst;
				nc._SetName(dst.name);
				dst._components.Add(nc);
				map[c] = nc;
				pairs.Add((c, nc));
			}
			foreach (var ch in src._transform._children.ToArray()) _CloneObject(ch._gameObject, dst._transform, map, pairs);
			return dst;
		}

		static readonly Assembly _stubs = typeof(World).Assembly;

		static void _CopyFields(Component s, Component d, Dictionary<Object, Object> map)
		{
			if (s is Transform st)
			{
				var dt = (Transform)d;
				dt._localPosition = st._localPosition; dt._localRotation = st._localRotation; dt._localScale = st._localScale;
			}
			if (s is Behaviour sb) ((Behaviour)d)._enabled = sb._enabled;
			for (var t = s.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Transform); t = t.BaseType)
			{
				bool native = t.Assembly == _stubs;
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly && !native) continue;
					bool serialized = native || (f.IsPublic && !f.IsDefined(typeof(NonSerializedAttribute), false)) || f.IsDefined(typeof(SerializeField), false);
					if (!serialized) continue;
					// The engine serializes no plain class (one not marked [Serializable]): the copy keeps the instance it made.
					var ft = f.FieldType;
					if (!native && ft.IsClass && ft != typeof(string) && !ft.IsArray && !typeof(Object).IsAssignableFrom(ft) && !ft.IsDefined(typeof(SerializableAttribute), false)) continue;
					// _Remap builds a new array or List but returns any other value as it is. So a
					// [Serializable] class instance, and class instances inside a copied array or
					// List, end up shared by the original and the clone. Unity's Instantiate gives
					// the clone its own copies of them.
					f.SetValue(d, _Remap(f.GetValue(s), map));
				}
			}
		}

		static object _Remap(object v, Dictionary<Object, Object> map)
		{
			if (v is Object o) return map.TryGetValue(o, out var m) ? m : o;
			if (v is Array a)
			{
				var na = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) na.SetValue(_Remap(a.GetValue(i), map), i);
				return na;
			}
			if (v is IList l && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>))
			{
				var nl = (IList)Activator.CreateInstance(v.GetType());
				foreach (var e in l) nl.Add(_Remap(e, map));
				return nl;
			}
			return v;
		}
	}
}
