// Stand-in for the engine's scene loading (UnityEngine.SceneManagement) and AsyncOperation.
// Not the real engine: scenes are placeholders; loading one unloads the last (but DontDestroyOnLoad objects) and raises sceneLoaded.
using System;
using Stubs;

namespace UnityEngine
{
	/// <summary>A load in progress; done on the next frame.</summary>
	public class AsyncOperation
	{
		public bool isDone { get; internal set; }
		public float progress { get { return isDone ? 1f : 0f; } }
		public bool allowSceneActivation { get; set; } = true;
		public event Action<AsyncOperation> completed;
		internal void _Complete() { isDone = true; completed?.Invoke(this); }
	}
}

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single = 0, Additive = 1 }

	/// <summary>A (placeholder) scene.</summary>
	public struct Scene
	{
		public string name { get; internal set; }
		public int buildIndex { get; internal set; }
		public bool isLoaded { get { return name != null; } }
		public bool IsValid() { return name != null; }
	}

	/// <summary>Loads placeholder scenes and tells sceneLoaded subscribers (the host builds the scene's objects there).</summary>
	public static class SceneManager
	{
		static Scene _active;
		public static event Action<Scene, LoadSceneMode> sceneLoaded;

		public static Scene GetActiveScene() { return _active; }

		public static void LoadScene(string sceneName) { LoadScene(sceneName, LoadSceneMode.Single); }
		public static void LoadScene(string sceneName, LoadSceneMode mode)
		{
			if (mode == LoadSceneMode.Single) World.UnloadScene();
			var scene = new Scene { name = sceneName };
			if (mode == LoadSceneMode.Single)
			{
				_active = scene;
				Engine._levelLoadTime = Time.time;
			}
			sceneLoaded?.Invoke(scene, mode);
		}

		public static AsyncOperation LoadSceneAsync(string sceneName) { return LoadSceneAsync(sceneName, LoadSceneMode.Single); }
		public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
		{
			var op = new AsyncOperation();
			Engine._OnNextFrame(() => { LoadScene(sceneName, mode); op._Complete(); });
			return op;
		}

		internal static void _Reset() { _active = new Scene(); sceneLoaded = null; }
	}
}
