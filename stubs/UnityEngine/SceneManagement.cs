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
	}
}

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single = 0, Additive = 1 }

	/// <summary>A (placeholder) scene.</summary>
	public struct Scene
	{
		public string name { get; internal set; }
	}

	/// <summary>Loads placeholder scenes and tells sceneLoaded subscribers (the host builds the scene's objects there).</summary>
	public static class SceneManager
	{
		public static event Action<Scene, LoadSceneMode> sceneLoaded;

		public static void LoadScene(string sceneName) { LoadScene(sceneName, LoadSceneMode.Single); }
		public static void LoadScene(string sceneName, LoadSceneMode mode)
		{
			if (mode == LoadSceneMode.Single) World.UnloadScene();
			sceneLoaded?.Invoke(new Scene { name = sceneName }, mode);
		}

		public static AsyncOperation LoadSceneAsync(string sceneName) { return LoadSceneAsync(sceneName, LoadSceneMode.Single); }
		public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
		{
			var op = new AsyncOperation();
			Engine._OnNextFrame(() => { LoadScene(sceneName, mode); op.isDone = true; });
			return op;
		}

		internal static void _Reset() { sceneLoaded = null; }
	}
}
