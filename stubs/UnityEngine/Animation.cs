// Stand-in for the engine's Animator: parameters and current state are kept; the clip events the game waits on
// are asset data read from Resources/AnimationEvents.txt and sent as HandleAnimationEvent(name) at their times.
// Not the real engine: a small replacement written from the game's calls.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Stubs;

namespace UnityEngine
{
	public enum AnimatorUpdateMode { Normal = 0, AnimatePhysics = 1, UnscaledTime = 2 }

	/// <summary>An animator controller asset (a blank placeholder).</summary>
	public class RuntimeAnimatorController : Object { }

	/// <summary>Base of assets that are scripts.</summary>
	public class ScriptableObject : Object
	{
		public static T CreateInstance<T>() where T : ScriptableObject, new() { return new T(); }
	}

	/// <summary>Script attached to an animator state.</summary>
	public class StateMachineBehaviour : ScriptableObject
	{
		public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
	}

	/// <summary>The state an animator is in.</summary>
	public struct AnimatorStateInfo
	{
		internal string _name;
		public int fullPathHash { get; internal set; }
		public bool IsName(string name) { return _name != null && (_name == name || Animator.StringToHash(name) == fullPathHash); }
	}

	/// <summary>Plays states: keeps parameters and the current state, and fires the table's clip events at their times.</summary>
	public class Animator : Behaviour
	{
		static Dictionary<string, List<(float time, string name)>> _table;
		static readonly List<Animator> _all = new List<Animator>();

		readonly Dictionary<string, object> _parameters = new Dictionary<string, object>();
		string _state;
		float _stateTime;
		int _nextEvent;
		bool _playing;
		bool _wasActive;

		public float speed { get; set; } = 1f;
		public AnimatorUpdateMode updateMode { get; set; }
		public RuntimeAnimatorController runtimeAnimatorController { get; set; }
		public bool isInitialized { get { return _gameObject != null && _gameObject.activeInHierarchy; } }

		public Animator() { _all.Add(this); }

		/// <summary>Stable hash of a state or parameter name.</summary>
		internal static int StringToHash(string name)
		{
			unchecked
			{
				int h = (int)2166136261;
				foreach (char c in name) h = (h ^ c) * 16777619;
				return h;
			}
		}

		public void Play(string stateName) { Play(stateName, -1, 0f); }
		public void Play(string stateName, int layer, float normalizedTime) { _Enter(stateName, normalizedTime); }
		public void Play(int stateNameHash, int layer, float normalizedTime)
		{
			var name = _Table().Keys.FirstOrDefault(k => StringToHash(k) == stateNameHash);
			if (name == null && _state != null && StringToHash(_state) == stateNameHash) name = _state;
			if (name != null) _Enter(name, normalizedTime);
		}
		public void Stop() { _playing = false; }

		/// <summary>A trigger the table lists enters that entry; others are kept as parameters.</summary>
		public void SetTrigger(string name)
		{
			if (_Table().ContainsKey(name)) _Enter(name, 0f);
			else _parameters[name] = true;
		}
		public void SetInteger(string name, int value) { _parameters[name] = value; }

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			return new AnimatorStateInfo { _name = _state, fullPathHash = _state == null ? 0 : StringToHash(_state) };
		}

		/// <summary>Clip length: its last event's time, or a second for a clip without events.</summary>
		static float _Length(string state)
		{
			if (state != null && _Table().TryGetValue(state, out var events) && events.Count > 0) return Mathf.Max(events.Max(e => e.time), 0.01f);
			return 1f;
		}

		void _Enter(string state, float normalizedTime)
		{
			_state = state;
			_stateTime = normalizedTime * _Length(state);
			_nextEvent = 0;
			_playing = true;
			_wasActive = isInitialized;
			if (_Table().TryGetValue(state, out var events))
				while (_nextEvent < events.Count && events[_nextEvent].time < _stateTime) _nextEvent++;
		}

		/// <summary>Advances all animators by a frame; an animator whose object became active enters its default state.</summary>
		internal static void _UpdateAll(float dt, float unscaledDt)
		{
			_all.RemoveAll(a => a._destroyed);
			foreach (var a in _all.ToArray())
			{
				if (a._gameObject == null || a._gameObject._isAsset) continue;
				bool active = a._gameObject.activeInHierarchy && a._enabled;
				if (active && !a._wasActive)
				{
					var key = _PrefabName(a._gameObject.name);
					if (_Table().ContainsKey(key)) a._Enter(key, 0f);
				}
				a._wasActive = active;
				if (!active || !a._playing || a._state == null) continue;
				a._stateTime += (a.updateMode == AnimatorUpdateMode.UnscaledTime ? unscaledDt : dt) * a.speed;
				string state = a._state;
				if (_Table().TryGetValue(state, out var events))
					while (a._state == state && a._nextEvent < events.Count && events[a._nextEvent].time <= a._stateTime && !a._destroyed)
					{
						var ev = events[a._nextEvent++].name;
						a._gameObject.SendMessage("HandleAnimationEvent", ev, SendMessageOptions.DontRequireReceiver);
					}
				// a played clip ends and the animator goes back to its default state
				if (a._state == state && a._stateTime >= _Length(state)) a._state = null;
			}
		}

		/// <summary>An instance of a prefab the table lists gets its animator, as the asset has one.</summary>
		internal static void _OnInstantiated(GameObject root)
		{
			foreach (var go in World.Hierarchy(root))
				if (_Table().ContainsKey(_PrefabName(go.name)) && go._Find<Animator>() == null) go.AddComponent<Animator>();
		}

		static string _PrefabName(string name)
		{
			while (name.EndsWith("(Clone)")) name = name.Substring(0, name.Length - 7).TrimEnd();
			return name;
		}

		/// <summary>Lines "Name: time event" (Name a state, trigger or prefab; time in seconds); # starts a comment.</summary>
		static Dictionary<string, List<(float time, string name)>> _Table()
		{
			if (_table != null) return _table;
			_table = new Dictionary<string, List<(float time, string name)>>();
			var path = Path.Combine(AppContext.BaseDirectory, "Resources", "AnimationEvents.txt");
			if (!File.Exists(path)) return _table;
			foreach (var raw in File.ReadAllLines(path))
			{
				var line = raw.Split('#')[0].Trim();
				int colon = line.LastIndexOf(':');
				if (colon <= 0) continue;
				var parts = line.Substring(colon + 1).Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
				if (parts.Length != 2 || !float.TryParse(parts[0], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out float t)) continue;
				var key = line.Substring(0, colon).Trim();
				if (!_table.TryGetValue(key, out var list)) _table[key] = list = new List<(float time, string name)>();
				list.Add((t, parts[1]));
			}
			foreach (var list in _table.Values) list.Sort((a, b) => a.Item1.CompareTo(b.Item1));
			return _table;
		}

		internal static void _Reset() { _all.Clear(); }
	}
}
