// Stand-in for the engine's static services: Time, Debug, Random, Input, KeyCode, Application, Screen, Cursor,
// QualitySettings, AudioListener, LayerMask, SystemLanguage, PlayerPrefs and the script attributes.
// Not the real engine: a small replacement written from the game's calls.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using Stubs;

namespace UnityEngine
{
	/// <summary>Frame time, advanced by Stubs.Engine.Tick.</summary>
	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float unscaledDeltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float unscaledTime { get; internal set; }
		public static float realtimeSinceStartup { get; internal set; }
		public static int frameCount { get; internal set; }
		public static float timeScale { get; set; } = 1f;
		public static float fixedDeltaTime { get; set; } = 0.02f;
		internal static void _Reset()
		{
			deltaTime = unscaledDeltaTime = time = unscaledTime = realtimeSinceStartup = 0f;
			frameCount = 0; timeScale = 1f; fixedDeltaTime = 0.02f;
		}
	}

	/// <summary>Log to standard output.</summary>
	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void Log(object message, Object context) { Console.WriteLine(message); }
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
		public static void LogException(Exception e) { Console.WriteLine("Exception: " + e); }
	}

	/// <summary>Seedable random numbers.</summary>
	public static class Random
	{
		static System.Random _rng = new System.Random();
		public static void InitState(int seed) { _rng = new System.Random(seed); }
		/// <summary>Int range: max exclusive.</summary>
		public static int Range(int min, int max) { return max <= min ? min : _rng.Next(min, max); }
		/// <summary>Float range: max inclusive.</summary>
		public static float Range(float min, float max) { return min + (float)_rng.NextDouble() * (max - min); }
		/// <summary>Between 0 and 1.</summary>
		public static float value { get { return (float)_rng.NextDouble(); } }
	}

	/// <summary>Keyboard keys.</summary>
	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Return = 13, Pause = 19, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		Delete = 127, UpArrow = 273, DownArrow, RightArrow, LeftArrow, Insert, Home, End, PageUp, PageDown,
		F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
		RightShift = 303, LeftShift, RightControl, LeftControl, RightAlt, LeftAlt,
	}

	/// <summary>Keyboard state, fed by Stubs.Engine.PressKey.</summary>
	public static class Input
	{
		internal static readonly HashSet<KeyCode> _down = new HashSet<KeyCode>(), _up = new HashSet<KeyCode>(), _held = new HashSet<KeyCode>();
		internal static readonly List<KeyCode> _queued = new List<KeyCode>();
		public static bool GetKey(KeyCode key) { return _held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return _down.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return _up.Contains(key); }

		/// <summary>Start of a frame: last frame's keys are released, queued ones go down.</summary>
		internal static void _NextFrame()
		{
			_up.Clear();
			foreach (var k in _held) _up.Add(k);
			_held.Clear();
			_down.Clear();
			lock (_queued)
			{
				foreach (var k in _queued) { _down.Add(k); _held.Add(k); _up.Remove(k); }
				_queued.Clear();
			}
		}
		internal static void _Reset() { _down.Clear(); _up.Clear(); _held.Clear(); lock (_queued) _queued.Clear(); }
	}

	/// <summary>The system's language.</summary>
	public enum SystemLanguage
	{
		Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian,
		Faroese, Finnish, French, German, Greek, Hebrew, Hugarian, Icelandic, Indonesian, Italian, Japanese, Korean,
		Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian,
		Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown,
		Hungarian = Hugarian,
	}

	/// <summary>Application state; Quit asks the host to end.</summary>
	public static class Application
	{
		public static int targetFrameRate { get; set; } = -1;
		public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.English;
		/// <summary>Tells the behaviours (OnApplicationQuit) and asks the host to end.</summary>
		public static void Quit()
		{
			if (Engine.quitRequested) return;
			Engine.quitRequested = true;
			World.Broadcast("OnApplicationQuit");
		}
	}

	/// <summary>A screen mode.</summary>
	public struct Resolution
	{
		public int width, height, refreshRate;
		public override string ToString() { return width + " x " + height + " @ " + refreshRate + "Hz"; }
	}

	/// <summary>Screen size and mode (1920x1080 fullscreen unless set), kept with PlayerPrefs as the engine keeps them across runs.</summary>
	public static class Screen
	{
		public static int width { get { return _Get("Screen width", 1920); } }
		public static int height { get { return _Get("Screen height", 1080); } }
		public static bool fullScreen { get { return _Get("Screen fullscreen", 1) == 1; } set { PlayerPrefs.SetString("Screen fullscreen", value ? "1" : "0"); } }
		public static Resolution[] resolutions
		{
			get
			{
				return new[] {
					new Resolution { width = 1280, height = 720, refreshRate = 60 },
					new Resolution { width = 1600, height = 900, refreshRate = 60 },
					new Resolution { width = 1920, height = 1080, refreshRate = 60 } };
			}
		}
		public static void SetResolution(int w, int h, bool full) { PlayerPrefs.SetString("Screen width", w.ToString()); PlayerPrefs.SetString("Screen height", h.ToString()); fullScreen = full; }
		static int _Get(string key, int fallback) { return PlayerPrefs.HasKey(key) ? int.Parse(PlayerPrefs.GetString(key)) : fallback; }
	}

	/// <summary>Mouse cursor state (kept).</summary>
	public static class Cursor
	{
		public static bool visible { get; set; } = true;
	}

	/// <summary>Quality settings (kept).</summary>
	public static class QualitySettings
	{
		public static int vSyncCount { get; set; } = 1;
		static int _level = 2;
		/// <summary>Picks the quality level (kept).</summary>
		public static void SetQualityLevel(int index) { _level = index; }
	}

	/// <summary>Master volume (kept).</summary>
	public static class AudioListener
	{
		public static float volume { get; set; } = 1f;
	}

	/// <summary>Layer names to numbers: the built-in ones and the game's, other names get the next free number.</summary>
	public static class LayerMask
	{
		static readonly List<string> _names = new List<string> {
			"Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "",
			"Tower1", "Tower2", "Tower3", "Tower4", "Background", "Foreground", "FinishLine" };
		public static int NameToLayer(string layerName)
		{
			if (string.IsNullOrEmpty(layerName)) return -1;
			int i = _names.IndexOf(layerName);
			if (i >= 0) return i;
			if (_names.Count >= 32) return -1;
			_names.Add(layerName);
			return _names.Count - 1;
		}
	}

	/// <summary>Key-value store kept in game.playerprefs.json in the working folder.</summary>
	public static class PlayerPrefs
	{
		const string _FILE = "game.playerprefs.json";
		static Dictionary<string, string> _values;

		static Dictionary<string, string> _Values()
		{
			if (_values == null)
			{
				_values = new Dictionary<string, string>();
				if (File.Exists(_FILE))
				{
					try { _values = JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(_FILE)) ?? _values; }
					catch (JsonException) { }
				}
			}
			return _values;
		}

		public static void SetString(string key, string value) { _Values()[key] = value; Save(); }
		public static string GetString(string key) { return _Values().TryGetValue(key, out var v) ? v : ""; }
		public static bool HasKey(string key) { return _Values().ContainsKey(key); }
		public static void DeleteKey(string key) { if (_Values().Remove(key)) Save(); }
		public static void Save() { File.WriteAllText(_FILE, JsonSerializer.Serialize(_Values())); }
		internal static void _Reset() { _values = null; }
	}

	/// <summary>Marks a private field as serialized (Instantiate copies it).</summary>
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }

	/// <summary>A component AddComponent adds first.</summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		internal readonly Type _type;
		public RequireComponent(Type requiredComponent) { _type = requiredComponent; }
	}
}
