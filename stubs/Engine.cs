// The host's entry into the engine stand-in: runs frames, feeds keys, reports Quit, resets the world.
// Not part of the real engine (which the stand-in replaces); the engine's own loop is played here.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace Stubs
{
	/// <summary>Runs the engine's frame for the host and tests.</summary>
	public static class Engine
	{
		/// <summary>Raised each frame after LateUpdate with (scaled dt, unscaled dt); tween and network stand-ins hook here.</summary>
		public static event Action<float, float> afterLateUpdate;
		/// <summary>Set by Application.Quit.</summary>
		public static bool quitRequested;
		static float _fixedAccumulator;
		static readonly List<Action> _nextFrame = new List<Action>();

		/// <summary>Runs one frame of deltaTime real seconds.</summary>
		public static void Tick(float deltaTime)
		{
			Input._NextFrame();
			Time.unscaledDeltaTime = deltaTime;
			Time.deltaTime = deltaTime * Time.timeScale;
			Time.time += Time.deltaTime;
			Time.unscaledTime += deltaTime;
			Time.realtimeSinceStartup += deltaTime;
			Time.frameCount++;

			var pending = _nextFrame.ToArray();
			_nextFrame.Clear();
			foreach (var a in pending) a();

			World.StartPending();
			World.Broadcast("Update");
			float dt = Time.deltaTime;
			_fixedAccumulator += dt;
			while (_fixedAccumulator >= Time.fixedDeltaTime && Time.fixedDeltaTime > 0f)
			{
				_fixedAccumulator -= Time.fixedDeltaTime;
				Time.deltaTime = Time.fixedDeltaTime;
				World.Broadcast("FixedUpdate");
				Physics2D._Step(Time.fixedDeltaTime);
			}
			Time.deltaTime = dt;
			Animator._UpdateAll(dt, deltaTime);
			World.Broadcast("LateUpdate");
			afterLateUpdate?.Invoke(dt, deltaTime);
			World.ProcessDestroys(dt);
		}

		/// <summary>Presses a key (a KeyCode name such as "Return" or "UpArrow") for the next frame; callable from another thread.</summary>
		public static void PressKey(string keyName)
		{
			if (Enum.TryParse(keyName.Trim(), true, out KeyCode key)) lock (Input._queued) Input._queued.Add(key);
			else Debug.LogWarning("Unknown key: " + keyName);
		}

		/// <summary>Destroys every object and clears the stand-in's static state, for a fresh world.</summary>
		public static void Reset()
		{
			DG.Tweening.DOTween._Clear();
			InControl.InputManager._Clear();
			World.Clear();
			// the tween stand-in (DG.Tweening, when built in) drops its tweens and its hook on afterLateUpdate
			typeof(Engine).Assembly.GetType("DG.Tweening.DOTween")?.GetMethod("_Clear", BindingFlags.NonPublic | BindingFlags.Static)?.Invoke(null, null);
			_nextFrame.Clear();
			_fixedAccumulator = 0f;
			quitRequested = false;
			afterLateUpdate = null;
			Time._Reset();
			Input._Reset();
			Cursor.visible = true;
			QualitySettings.vSyncCount = 1;
			AudioListener.volume = 1f;
			Application.targetFrameRate = -1;
			PlayerPrefs._Reset();
			Physics2D._Reset();
			Resources._Reset();
			Animator._Reset();
			UnityEngine.SceneManagement.SceneManager._Reset();
		}

		/// <summary>Runs an action at the start of the next frame.</summary>
		internal static void _OnNextFrame(Action a) { _nextFrame.Add(a); }
	}
}
