// Stand-in for the engine's assets and their loading (Resources, TextAsset, Material, Shader, Texture, Sprite, Mesh, AudioClip).
// Not the real engine: files under the output's Resources/ folder load as text; anything else is a blank placeholder
// of the asked type (or, when none is asked, of the kind Resources/AssetTypes.txt gives the path); a placeholder
// prefab gets the child objects Resources/PrefabChildren.txt gives its path, the box colliders Resources/PrefabShapes.txt
// gives it and the scripts Resources/PrefabComponents.txt gives it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace UnityEngine
{
	/// <summary>Loads assets by path: a file under Resources/ as TextAsset, any other path as a blank placeholder of the asked type.</summary>
	public static class Resources
	{
		static readonly Dictionary<(string, Type), Object> _loaded = new Dictionary<(string, Type), Object>();

		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
		public static Object Load(string path, Type systemTypeInstance)
		{
			if (path == null) return null;
			var key = (path, systemTypeInstance);
			if (_loaded.TryGetValue(key, out var cached) && cached) return cached;
			Object asset;
			var file = _File(path);
			if (file != null && systemTypeInstance.IsAssignableFrom(typeof(TextAsset)))
				asset = new TextAsset(File.ReadAllText(file));
			else
				asset = _Placeholder(systemTypeInstance, path);
			if (asset == null) return null;
			asset.name = Path.GetFileName(path);
			_loaded[key] = asset;
			return asset;
		}

		static string _File(string path)
		{
			var full = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			var dir = Path.GetDirectoryName(full);
			if (!Directory.Exists(dir)) return null;
			if (File.Exists(full)) return full;
			return Directory.GetFiles(dir, Path.GetFileName(full) + ".*").OrderBy(f => f).FirstOrDefault();
		}

		static List<(Regex pattern, string type)> _kinds;

		/// <summary>The asset kind Resources/AssetTypes.txt gives the path (lines "pattern: TypeName"), else GameObject.</summary>
		static Type _KindOf(string path)
		{
			if (_kinds == null) _kinds = _Table("AssetTypes.txt");
			foreach (var (pattern, type) in _kinds)
				if (pattern.IsMatch(path))
					return typeof(Resources).Assembly.GetTypes().FirstOrDefault(t => t.Name == type && typeof(Object).IsAssignableFrom(t)) ?? typeof(GameObject);
			return typeof(GameObject);
		}

		static Object _Placeholder(Type type, string path)
		{
			if (type == typeof(Object)) type = _KindOf(path);
			if (type == typeof(GameObject)) return _Composed(_Shaped(_Held(new GameObject("", true, true), path), path), path);
			if (typeof(Component).IsAssignableFrom(type))
			{
				var go = new GameObject("", true, true);
				return type.IsAbstract ? null : go.GetComponent(type);
			}
			if (type == typeof(Material)) return new Material((Shader)null);
			if (type == typeof(Texture) || type == typeof(Texture2D)) return new Texture2D(1, 1);
			if (type == typeof(Sprite)) return Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), new Vector2(0.5f, 0.5f));
			if (type.IsAbstract) return null;
			return (Object)Activator.CreateInstance(type, true);
		}

		static List<(Regex pattern, string rest)> _children;

		/// <summary>Adds the children Resources/PrefabChildren.txt gives the path (lines "pattern: child/path x,y", each at that
		/// local position, its parents made if missing); the lines of the first pattern that matches all count.</summary>
		static GameObject _Held(GameObject prefab, string path)
		{
			if (_children == null) _children = _Table("PrefabChildren.txt");
			var match = _children.FirstOrDefault(c => c.pattern.IsMatch(path)).pattern?.ToString();
			foreach (var (pattern, rest) in _children)
			{
				if (pattern.ToString() != match) continue;
				var f = rest.Split(new[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries);
				Func<int, float> n = i => float.Parse(f[i], System.Globalization.CultureInfo.InvariantCulture);
				prefab.transform._Find(f[0].Split('/'), 0, true).localPosition = new Vector3(n(1), n(2), 0f);
			}
			return prefab;
		}

		static List<(Regex pattern, string child, Vector2 offset, Vector2 size, bool trigger)> _shapes;

		/// <summary>Adds the boxes Resources/PrefabShapes.txt gives the path (lines "pattern: child offsetX,offsetY sizeX,sizeY",
		/// a trailing "trigger" for a trigger box) to the named child of the prefab ("." the prefab itself); the lines of the first pattern that matches all count.</summary>
		static GameObject _Shaped(GameObject prefab, string path)
		{
			if (_shapes == null)
			{
				_shapes = new List<(Regex, string, Vector2, Vector2, bool)>();
				foreach (var (pattern, rest) in _Table("PrefabShapes.txt"))
				{
					var f = rest.Split(new[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries);
					Func<int, float> n = i => float.Parse(f[i], System.Globalization.CultureInfo.InvariantCulture);
					_shapes.Add((pattern, f[0], new Vector2(n(1), n(2)), new Vector2(n(3), n(4)), f.Length > 5 && f[5] == "trigger"));
				}
			}
			var match = _shapes.FirstOrDefault(s => s.pattern.IsMatch(path)).pattern?.ToString();
			foreach (var (pattern, child, offset, size, trigger) in _shapes)
			{
				if (pattern.ToString() != match) continue;
				var box = (child == "." ? prefab.transform : prefab.transform._Find(new[] { child }, 0, true))._gameObject.AddComponent<BoxCollider2D>();
				box.offset = offset;
				box.size = size;
				box.isTrigger = trigger;
			}
			return prefab;
		}

		static List<(Regex pattern, string[] types)> _scripts;

		/// <summary>Adds the components Resources/PrefabComponents.txt gives the path (lines "pattern: TypeName ..."),
		/// each type looked up by its full name in the loaded assemblies; the first pattern that matches counts.</summary>
		static GameObject _Composed(GameObject prefab, string path)
		{
			if (_scripts == null) _scripts = _Table("PrefabComponents.txt").Select(l => (l.pattern, l.rest.Split(' ', StringSplitOptions.RemoveEmptyEntries))).ToList();
			var types = _scripts.FirstOrDefault(s => s.pattern.IsMatch(path)).types ?? new string[0];
			prefab._scriptsListed = types.Length > 0;
			foreach (var name in types)
			{
				var type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(name)).FirstOrDefault(t => t != null);
				if (type != null && prefab._Find(type) == null) prefab.AddComponent(type);
			}
			return prefab;
		}

		/// <summary>The lines "pattern: rest" of a table under the output's Resources/ folder ('#' starts a comment, '*' matches any text).</summary>
		static List<(Regex pattern, string rest)> _Table(string name)
		{
			var table = new List<(Regex, string)>();
			var file = Path.Combine(AppContext.BaseDirectory, "Resources", name);
			if (File.Exists(file))
				foreach (var raw in File.ReadAllLines(file))
				{
					var line = raw.Split('#')[0].Trim();
					int colon = line.LastIndexOf(':');
					if (colon <= 0) continue;
					var pattern = "^" + Regex.Escape(line.Substring(0, colon).Trim()).Replace("\\*", ".*") + "$";
					table.Add((new Regex(pattern), line.Substring(colon + 1).Trim()));
				}
			return table;
		}

		internal static void _Reset() { _loaded.Clear(); _kinds = null; _children = null; _shapes = null; _scripts = null; }
	}

	/// <summary>A text file asset.</summary>
	public class TextAsset : Object
	{
		readonly string _text;
		public TextAsset() : this("") { }
		public TextAsset(string text) { _text = text; }
		public string text { get { return _text; } }
		public byte[] bytes { get { return System.Text.Encoding.UTF8.GetBytes(_text); } }
	}

	/// <summary>A shader (named placeholder).</summary>
	public class Shader : Object
	{
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	/// <summary>Material: shader values kept by name.</summary>
	public class Material : Object
	{
		readonly Dictionary<string, object> _values = new Dictionary<string, object>();
		readonly HashSet<string> _keywords = new HashSet<string>();
		public Shader shader { get; set; }
		public Material(Shader shader) { this.shader = shader; }
		public Material(Material source)
		{
			shader = source.shader;
			_values = new Dictionary<string, object>(source._values);
			_keywords = new HashSet<string>(source._keywords);
			name = source.name;
		}
		T _Get<T>(string key, T fallback) { return _values.TryGetValue(key, out var v) && v is T t ? t : fallback; }

		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Vector2 mainTextureOffset { get { return GetTextureOffset("_MainTex"); } set { SetTextureOffset("_MainTex", value); } }
		public void SetFloat(string name, float value) { _values[name] = value; }
		public void SetColor(string name, Color value) { _values[name] = value; }
		public Color GetColor(string name) { return _Get(name, Color.white); }
		public void SetTexture(string name, Texture value) { _values[name] = value; }
		public void SetTextureOffset(string name, Vector2 value) { _values[name + "_ST.offset"] = value; }
		public Vector2 GetTextureOffset(string name) { return _Get(name + "_ST.offset", Vector2.zero); }
		public void SetTextureScale(string name, Vector2 value) { _values[name + "_ST.scale"] = value; }
		public void EnableKeyword(string keyword) { _keywords.Add(keyword); }
	}

	/// <summary>A texture (size kept, nothing drawn).</summary>
	public class Texture : Object
	{
		public virtual int width { get; set; } = 1;
		public virtual int height { get; set; } = 1;
	}
	public enum TextureFormat { Alpha8 = 1, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }

	/// <summary>A 2D texture: its raw data is kept.</summary>
	public class Texture2D : Texture
	{
		byte[] _data;
		public TextureFormat format { get; private set; } = TextureFormat.RGBA32;
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
		public Texture2D(int width, int height, TextureFormat format, bool mipChain) : this(width, height) { this.format = format; }
		public Texture2D(int width, int height, TextureFormat format, bool mipChain, bool linear) : this(width, height) { this.format = format; }
		public void LoadRawTextureData(byte[] data) { _data = data; }
		/// <summary>Uploads to the GPU in the engine; nothing to do here.</summary>
		public void Apply() { }
		public void Apply(bool updateMipmaps, bool makeNoLongerReadable) { }
	}

	/// <summary>A sprite: a rectangle of a texture.</summary>
	public class Sprite : Object
	{
		public Texture2D texture { get; private set; }
		public Rect rect { get; private set; }
		Vector2 _pivot;
		float _pixelsPerUnit = 100f;
		/// <summary>Size in world units around the pivot.</summary>
		public Bounds bounds
		{
			get
			{
				var size = new Vector3(rect.width / _pixelsPerUnit, rect.height / _pixelsPerUnit, 0f);
				return new Bounds(new Vector3((0.5f - _pivot.x) * size.x, (0.5f - _pivot.y) * size.y, 0f), size);
			}
		}
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return Create(texture, rect, pivot, 100f); }
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
		{
			return new Sprite { texture = texture, rect = rect, _pivot = pivot, _pixelsPerUnit = pixelsPerUnit };
		}
	}

	/// <summary>Mesh data kept as arrays.</summary>
	public class Mesh : Object
	{
		public Vector3[] vertices { get; set; } = new Vector3[0];
		public int[] triangles { get; set; } = new int[0];
		public Vector2[] uv { get; set; } = new Vector2[0];
		public Color[] colors { get; set; } = new Color[0];
		public Vector3[] normals { get; set; } = new Vector3[0];
		public void Clear() { vertices = new Vector3[0]; triangles = new int[0]; uv = new Vector2[0]; colors = new Color[0]; normals = new Vector3[0]; }
		public void RecalculateNormals() { normals = vertices.Select(v => Vector3.back).ToArray(); }
		public Bounds bounds
		{
			get
			{
				if (vertices.Length == 0) return new Bounds();
				var b = new Bounds(vertices[0], Vector3.zero);
				foreach (var v in vertices) b.Encapsulate(v);
				return b;
			}
		}
	}

	/// <summary>A sound asset (length kept, nothing played).</summary>
	public class AudioClip : Object
	{
		public float length { get; set; } = 1f;
	}
}
