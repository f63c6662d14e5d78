// Stand-in for the engine's Transform and RectTransform: a real parent/child hierarchy with local and world values.
// Not the real engine: a small replacement written from the game's calls.
using System.Collections;
using System.Collections.Generic;
using Stubs;

namespace UnityEngine
{
	/// <summary>Position, rotation and scale of an object, and its place in the hierarchy.</summary>
	public class Transform : Component, IEnumerable
	{
		internal Vector3 _localPosition;
		internal Quaternion _localRotation = Quaternion.identity;
		internal Vector3 _localScale = Vector3.one;
		internal Transform _parent;
		internal readonly List<Transform> _children = new List<Transform>();
		/// <summary>Bumped by every change of a transform's position, rotation, scale or parent, of a collider's box, of what is active,
		/// enabled or destroyed, and by every component added: raycasts keep the live colliders and their bounds while it stays.</summary>
		internal static int _version;

		public Vector3 localPosition { get { return _localPosition; } set { _localPosition = value; _version++; } }
		public Quaternion localRotation { get { return _localRotation; } set { _localRotation = value; _version++; } }
		public Vector3 localScale { get { return _localScale; } set { _localScale = value; _version++; } }

		public Vector3 position
		{
			get { return _parent == null ? _localPosition : _parent.TransformPoint(_localPosition); }
			set { _localPosition = _parent == null ? value : _parent.InverseTransformPoint(value); _version++; }
		}
		public Quaternion rotation
		{
			get { return _parent == null ? _localRotation : _parent.rotation * _localRotation; }
			set { _localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value; _version++; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 lossyScale
		{
			get
			{
				var s = _localScale;
				for (var p = _parent; p != null; p = p._parent) s = Vector3.Scale(s, p._localScale);
				return s;
			}
		}
		public Vector3 right { get { return rotation * Vector3.right; } }
		public Vector3 up { get { return rotation * Vector3.up; } }

		public Transform parent { get { return _parent; } set { SetParent(value, true); } }
		public Transform root { get { var t = this; while (t._parent != null) t = t._parent; return t; } }
		public int childCount { get { return _children.Count; } }
		public Transform GetChild(int index) { return _children[index]; }
		public IEnumerator GetEnumerator() { return _children.ToArray().GetEnumerator(); }

		public void SetParent(Transform p) { SetParent(p, true); }
		public void SetParent(Transform p, bool worldPositionStays)
		{
			if (ReferenceEquals(p, _parent)) return;
			Vector3 pos = position, scale = lossyScale; Quaternion rot = rotation;
			bool wasActive = _gameObject.activeInHierarchy;
			if (_parent != null) _parent._children.Remove(this); else World.RemoveRoot(this);
			_parent = p;
			_version++;
			if (p != null) p._children.Add(this); else World.AddRoot(this);
			if (worldPositionStays)
			{
				rotation = rot;
				position = pos;
				var ps = p == null ? Vector3.one : p.lossyScale;
				_localScale = new Vector3(_Div(scale.x, ps.x), _Div(scale.y, ps.y), _Div(scale.z, ps.z));
			}
			bool nowActive = _gameObject.activeInHierarchy;
			if (wasActive != nowActive) World.ActiveChanged(_gameObject, nowActive);
		}
		static float _Div(float a, float b) { return b == 0f ? a : a / b; }

		public Vector3 TransformPoint(Vector3 p)
		{
			var v = _localRotation * Vector3.Scale(p, _localScale) + _localPosition;
			return _parent == null ? v : _parent.TransformPoint(v);
		}
		public Vector3 TransformPoint(float x, float y, float z) { return TransformPoint(new Vector3(x, y, z)); }
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			if (_parent != null) p = _parent.InverseTransformPoint(p);
			var v = Quaternion.Inverse(_localRotation) * (p - _localPosition);
			return new Vector3(_Div(v.x, _localScale.x), _Div(v.y, _localScale.y), _Div(v.z, _localScale.z));
		}

		public void Rotate(Vector3 eulers) { Rotate(eulers, Space.Self); }
		public void Rotate(Vector3 eulers, Space relativeTo)
		{
			var q = Quaternion.Euler(eulers);
			if (relativeTo == Space.Self) { _localRotation = _localRotation * q; _version++; }
			else rotation = q * rotation;
		}
		public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z), Space.Self); }

		/// <summary>Finds a child by name or path; on placeholder objects a missing child is made.</summary>
		public Transform Find(string path)
		{
			if (path == null) return null;
			return _Find(path.Split('/'), 0, _gameObject._placeholder);
		}

		internal Transform _Find(string[] parts, int i, bool create)
		{
			var t = this;
			for (; i < parts.Length; i++)
			{
				Transform next = null;
				foreach (var c in t._children) if (c.name == parts[i]) { next = c; break; }
				if (next == null)
				{
					if (!create) return null;
					var go = new GameObject(parts[i], t._gameObject._isAsset, true);
					go.layer = t._gameObject.layer;
					go._transform.SetParent(t, false);
					next = go._transform;
				}
				t = next;
			}
			return t;
		}
	}

	/// <summary>Relative space for Rotate.</summary>
	public enum Space { World = 0, Self = 1 }

	/// <summary>Transform of a UI element: anchors, size and anchored position kept as values.</summary>
	public class RectTransform : Transform
	{
		public Vector2 anchorMin { get; set; } = new Vector2(0.5f, 0.5f);
		public Vector2 anchorMax { get; set; } = new Vector2(0.5f, 0.5f);
		public Vector2 pivot { get; set; } = new Vector2(0.5f, 0.5f);
		public Vector2 sizeDelta { get; set; } = new Vector2(100f, 100f);
		public Vector2 anchoredPosition
		{
			get { return new Vector2(_localPosition.x, _localPosition.y); }
			set { _localPosition = new Vector3(value.x, value.y, _localPosition.z); _version++; }
		}
		/// <summary>Lower-left corner offset from the lower-left anchor.</summary>
		public Vector2 offsetMin
		{
			get { return anchoredPosition - Vector2.Scale(sizeDelta, pivot); }
			set
			{
				var d = value - offsetMin;
				sizeDelta -= d;
				anchoredPosition += Vector2.Scale(d, Vector2.one - pivot);
			}
		}
		/// <summary>Upper-right corner offset from the upper-right anchor.</summary>
		public Vector2 offsetMax
		{
			get { return anchoredPosition + Vector2.Scale(sizeDelta, Vector2.one - pivot); }
			set
			{
				var d = value - offsetMax;
				sizeDelta += d;
				anchoredPosition += Vector2.Scale(d, pivot);
			}
		}
		/// <summary>The rectangle in local space (parent size is taken as the anchored size when anchors stretch).</summary>
		public Rect rect
		{
			get
			{
				var parentSize = Vector2.zero;
				if (_parent is RectTransform pr) parentSize = pr.rect.size;
				var size = sizeDelta + Vector2.Scale(anchorMax - anchorMin, parentSize);
				return new Rect(-pivot.x * size.x, -pivot.y * size.y, size.x, size.y);
			}
		}
	}
}
