using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Plays the engine's part: creates the first scene's object, and the Init scene's object when
/// that scene loads, then runs frames at 60 per second in real time. Each line of standard input
/// is a key name pressed for one frame. Ends on Application.Quit or after --seconds N.
/// </summary>
public static class Program
{
	private const float _FRAME_TIME = 1f / 60f;

	public static void Main(string[] args)
	{
		double seconds = double.MaxValue;
		int index = Array.IndexOf(args, "--seconds");
		if (index >= 0 && index + 1 < args.Length)
		{
			seconds = double.Parse(args[index + 1], System.Globalization.CultureInfo.InvariantCulture);
		}

		var keys = new ConcurrentQueue<string>();
		var reader = new Thread(() =>
		{
			string line;
			while ((line = Console.ReadLine()) != null)
			{
				keys.Enqueue(line.Trim());
			}
		});
		reader.IsBackground = true;
		reader.Start();

		SceneManager.sceneLoaded += (scene, mode) =>
		{
			if (scene.name == "Init")
			{
				new GameObject("Init").AddComponent<InitBehaviour>();
			}
		};
		new GameObject("Preloader").AddComponent<PreloaderBehaviour>();

		var clock = Stopwatch.StartNew();
		long frame = 0;
		while (!Stubs.Engine.quitRequested && clock.Elapsed.TotalSeconds < seconds)
		{
			string key;
			while (keys.TryDequeue(out key))
			{
				if (key.Length > 0)
				{
					Stubs.Engine.PressKey(key);
				}
			}
			Stubs.Engine.Tick(_FRAME_TIME);
			frame++;
			double wait = frame * _FRAME_TIME - clock.Elapsed.TotalSeconds;
			if (wait > 0)
			{
				Thread.Sleep(TimeSpan.FromSeconds(wait));
			}
		}
	}
}
