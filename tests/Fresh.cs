using System;
using System.Reflection;

/// <summary>
/// Gives a test a fresh world: the engine's objects, the network stand-ins' state and every plain
/// manager singleton of the game go, as in a first run.
/// </summary>
public static class Fresh
{
	/// <summary>
	/// Before any test: the Steam stand-in keeps its lobbies and leaderboards in a folder of this test process
	/// only, so other tests and games on this machine stay out of it; World keeps it, as a restart keeps the
	/// service's leaderboards. It goes when the tests end.
	/// </summary>
	[System.Runtime.CompilerServices.ModuleInitializer]
	internal static void PrivateSteamFolder()
	{
		string folder = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "wb-steam-tests-" + Environment.ProcessId);
		Environment.SetEnvironmentVariable("WB_STEAM_FOLDER", folder);
		AppDomain.CurrentDomain.ProcessExit += (sender, args) =>
		{
			Stubs.NetReset.Reset();
			if (System.IO.Directory.Exists(folder))
			{
				System.IO.Directory.Delete(folder, true);
			}
		};
	}

	public static void World()
	{
		// No save from an earlier test: each starts as a first run does.
		System.IO.File.Delete("game.playerprefs.json");
		Stubs.Engine.Reset();
		Stubs.NetReset.Reset();
		// BrickHelper builds the brick prefabs (engine objects) once per run: they go with the world.
		typeof(BrickHelper).GetField("_allBrickPrefabs", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		((System.Collections.IDictionary)typeof(BrickHelper).GetField("_rotatedTriggerPool", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Clear();
		foreach (Type type in typeof(Singleton<>).Assembly.GetTypes())
		{
			Type baseType = type.BaseType;
			if (baseType != null && baseType.IsGenericType && baseType.GetGenericTypeDefinition() == typeof(Singleton<>))
			{
				baseType.GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
			}
		}
	}

	/// <summary>
	/// The game's own start as the host runs it: the first scene's preloader loads the Init scene,
	/// whose object runs the start-up commands; five seconds of frames reach START. Returns the states
	/// the game enters from then on.
	/// </summary>
	public static System.Collections.Generic.List<string> Start()
	{
		var states = new System.Collections.Generic.List<string>();
		Singleton<StateManager>.instance.stateChanged += (state, previous, data) => states.Add(state);
		UnityEngine.SceneManagement.SceneManager.sceneLoaded += (scene, mode) =>
		{
			if (scene.name == "Init")
			{
				new UnityEngine.GameObject("Init").AddComponent<InitBehaviour>();
			}
		};
		new UnityEngine.GameObject("Preloader").AddComponent<PreloaderBehaviour>();
		Frames(300);
		return states;
	}

	public static void Frames(int count)
	{
		for (int i = 0; i < count; i++)
		{
			Stubs.Engine.Tick(1f / 60f);
		}
	}
}
