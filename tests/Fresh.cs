using System;
using System.Reflection;

/// <summary>
/// Gives a test a fresh world: the engine's objects, the network stand-ins' state and every plain
/// manager singleton of the game go, as in a first run.
/// </summary>
public static class Fresh
{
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

	public static void Frames(int count)
	{
		for (int i = 0; i < count; i++)
		{
			Stubs.Engine.Tick(1f / 60f);
		}
	}
}
