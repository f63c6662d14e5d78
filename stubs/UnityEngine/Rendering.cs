// Stand-in for the engine's cameras, renderers and particle systems: values are kept, nothing is drawn.
// Camera does the orthographic maths (viewport, screen and world points). Not the real engine.
using System;
using Stubs;

namespace UnityEngine
{
	public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3, Nothing = 4 }

	/// <summary>An orthographic camera: converts between world, viewport and screen points.</summary>
	public class Camera : Behaviour
	{
		Rect _rect = new Rect(0, 0, 1, 1);
		float? _aspect;
		public float depth { get; set; }
		public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;
		public float orthographicSize { get; set; } = 5f;
		public bool orthographic { get; set; }
		public int cullingMask { get; set; } = -1;
		public float farClipPlane { get; set; } = 1000f;
		/// <summary>Viewport rectangle in normalized screen coordinates.</summary>
		public Rect rect { get { return _rect; } set { _rect = value; } }
		/// <summary>Viewport rectangle in pixels (Screen size times rect).</summary>
		public Rect pixelRect
		{
			get { return new Rect(_rect.x * Screen.width, _rect.y * Screen.height, _rect.width * Screen.width, _rect.height * Screen.height); }
			set { _rect = new Rect(value.x / Screen.width, value.y / Screen.height, value.width / Screen.width, value.height / Screen.height); }
		}
		/// <summary>Width over height of the pixel rect unless set.</summary>
		public float aspect
		{
			get { var r = pixelRect; return _aspect ?? (r.height != 0f ? r.width / r.height : 1f); }
			set { _aspect = value; }
		}

		public Vector3 ViewportToWorldPoint(Vector3 v)
		{
			float h = orthographicSize, w = h * aspect;
			var local = new Vector3((v.x - 0.5f) * 2f * w, (v.y - 0.5f) * 2f * h, v.z);
			return transform.rotation * local + transform.position;
		}
		public Vector3 WorldToViewportPoint(Vector3 p)
		{
			float h = orthographicSize, w = h * aspect;
			var local = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			return new Vector3(local.x / (2f * w) + 0.5f, local.y / (2f * h) + 0.5f, local.z);
		}
		public Vector3 ViewportToScreenPoint(Vector3 v)
		{
			var r = pixelRect;
			return new Vector3(r.x + v.x * r.width, r.y + v.y * r.height, v.z);
		}
		Vector3 _ScreenToViewportPoint(Vector3 s)
		{
			var r = pixelRect;
			return new Vector3((s.x - r.x) / r.width, (s.y - r.y) / r.height, s.z);
		}
		public Vector3 ScreenToWorldPoint(Vector3 s) { return ViewportToWorldPoint(_ScreenToViewportPoint(s)); }
		public Vector3 WorldToScreenPoint(Vector3 p) { return ViewportToScreenPoint(WorldToViewportPoint(p)); }
	}

	/// <summary>Draws an object (kept values): material, sorting, bounds.</summary>
	public class Renderer : Component
	{
		Material _material;
		public bool enabled { get; set; } = true;
		public int sortingOrder { get; set; }
		public string sortingLayerName { get; set; } = "Default";
		/// <summary>The renderer's material (a blank one until set).</summary>
		public Material material { get { return _material ?? (_material = new Material((Shader)null)); } set { _material = value; } }
		/// <summary>Local size of what is drawn (a unit square unless the renderer knows better).</summary>
		internal virtual Bounds _localBounds { get { return new Bounds(Vector3.zero, new Vector3(1f, 1f, 0f)); } }
		/// <summary>World axis-aligned bounds.</summary>
		public Bounds bounds
		{
			get
			{
				var lb = _localBounds;
				var b = new Bounds(transform.TransformPoint(lb.center), Vector3.zero);
				for (int i = 0; i < 4; i++)
				{
					var c = lb.center + new Vector3((i & 1) == 0 ? -lb.extents.x : lb.extents.x, (i & 2) == 0 ? -lb.extents.y : lb.extents.y, 0f);
					b.Encapsulate(transform.TransformPoint(c));
				}
				return b;
			}
		}
	}

	/// <summary>Draws a sprite (kept values).</summary>
	public class SpriteRenderer : Renderer
	{
		public Sprite sprite { get; set; }
		public Color color { get; set; } = Color.white;
		public bool flipX { get; set; }
		internal override Bounds _localBounds { get { return sprite != null ? sprite.bounds : base._localBounds; } }
	}

	/// <summary>Draws the mesh of the MeshFilter beside it.</summary>
	public class MeshRenderer : Renderer
	{
		internal override Bounds _localBounds
		{
			get { var f = gameObject._Find<MeshFilter>(); return f != null && f._mesh != null && f._mesh.vertices.Length > 0 ? f._mesh.bounds : base._localBounds; }
		}
	}

	/// <summary>Holds a mesh.</summary>
	public class MeshFilter : Component
	{
		internal Mesh _mesh;
		/// <summary>The filter's own mesh (made on first use).</summary>
		public Mesh mesh { get { if (_mesh == null) _mesh = new Mesh(); return _mesh; } set { _mesh = value; } }
	}

	/// <summary>A line through points (kept values).</summary>
	public class LineRenderer : Renderer
	{
		Vector3[] _positions = new Vector3[0];
		public Color startColor { get; set; } = Color.white;
		public Color endColor { get; set; } = Color.white;
		public void SetPosition(int index, Vector3 position)
		{
			if (index >= _positions.Length) Array.Resize(ref _positions, index + 1);
			_positions[index] = position;
		}
	}

	/// <summary>A particle effect: plays for its duration (or until stopped, when looping); nothing is drawn.</summary>
	public class ParticleSystem : Component
	{
		/// <summary>Main settings.</summary>
		public struct MainModule
		{
			internal ParticleSystem _system;
			public float duration { get { return _system._duration; } set { _system._duration = value; } }
			public bool loop { get { return _system._loop; } set { _system._loop = value; } }
			public bool useUnscaledTime { get { return _system._unscaled; } set { _system._unscaled = value; } }
		}

		internal float _duration = 5f;
		internal bool _loop, _unscaled;
		float? _started;
		public MainModule main { get { return new MainModule { _system = this }; } }
		public bool playOnAwake { get; set; } = true;
		internal override void _OnEnable() { if (playOnAwake) Play(); }

		float _Now() { return _unscaled ? Time.unscaledTime : Time.time; }
		/// <summary>Starts this system and those below it.</summary>
		public void Play() { foreach (var p in gameObject.GetComponentsInChildren<ParticleSystem>(true)) p._started = p._Now(); }
		public void Stop() { foreach (var p in gameObject.GetComponentsInChildren<ParticleSystem>(true)) p._started = null; }
		/// <summary>Moves the effect on by t seconds (from its start when restart).</summary>
		public void Simulate(float t, bool withChildren, bool restart)
		{
			_started = (restart || !_started.HasValue ? _Now() : _started.Value) - t;
		}
		public bool isPlaying { get { return _started.HasValue && (_loop || _Now() - _started.Value < _duration); } }
		public bool IsAlive() { return isPlaying; }
	}

	/// <summary>Renderer of a particle system (kept values).</summary>
	public class ParticleSystemRenderer : Renderer { }
}
