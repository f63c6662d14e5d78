using System;
using System.Reflection;

/// <summary>
/// Gives a test a fresh world: the engine's objects, the network stand-ins' state and every plain
/// manager singleton of the game go, as in a new run.
/// </summary>
public static class Fresh
{
	public static void World()
	{
		Stubs.Engine.Reset();
		Stubs.NetReset.Reset();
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
