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

		/// <summary>Unloads the scene's objects (but those kept by DontDestroyOnLoad) and raises sceneLoaded.</summary>
		public static void LoadScene(string sceneName)
		{
			World.UnloadScene();
			sceneLoaded?.Invoke(new Scene { name = sceneName }, LoadSceneMode.Single);
		}

		/// <summary>Loads the scene at the start of the next frame.</summary>
		public static AsyncOperation LoadSceneAsync(string sceneName)
		{
			var op = new AsyncOperation();
			Engine._OnNextFrame(() => { LoadScene(sceneName); op.isDone = true; });
			return op;
		}

		internal static void _Reset() { sceneLoaded = null; }
	}
}
