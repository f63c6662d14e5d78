using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Plays the engine's part: creates the first scene's object, and the Init scene's object when
/// that scene loads, then runs frames at 60 per second in real time. Each line of standard input
/// is a key name pressed for one frame, or a pad's line: `pad N CONTROL` (attaches pad N on its first
/// use, presses the InControl control for one frame), `pad N plug NAME` (attaches it with that product
/// name, unplugging an earlier pad N), `unplug N`. Ends on Application.Quit or after --seconds N.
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

		var pads = new Dictionary<string, InControl.InputDevice>();
		var pressed = new List<InControl.InputControl>();
		var clock = Stopwatch.StartNew();
		long frame = 0;
		while (!Stubs.Engine.quitRequested && clock.Elapsed.TotalSeconds < seconds)
		{
			string key;
			while (keys.TryDequeue(out key))
			{
				string[] words = key.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
				if (words.Length == 3 && words[0] == "pad")
				{
					InControl.InputDevice pad;
					bool plug = words[2].StartsWith("plug ");
					if (plug || !pads.TryGetValue(words[1], out pad))
					{
						if (pads.TryGetValue(words[1], out pad))
						{
							InControl.InputManager.DetachDevice(pad);
						}
						pads[words[1]] = pad = new InControl.InputDevice(plug ? words[2].Substring(5) : "XInput Controller");
					}
					InControl.InputManager.AttachDevice(pad);
					InControl.InputControlType controlType;
					if (Enum.TryParse(words[2], out controlType))
					{
						InControl.InputControl control = pad.GetControl(controlType);
						control.SetValue(1f);
						pressed.Add(control);
					}
				}
				else if (words.Length == 2 && words[0] == "unplug" && pads.ContainsKey(words[1]))
				{
					InControl.InputManager.DetachDevice(pads[words[1]]);
				}
				else if (key.Length > 0)
				{
					Stubs.Engine.PressKey(key);
				}
			}
			Stubs.Engine.Tick(_FRAME_TIME);
			pressed.ForEach(control => control.SetValue(0f));
			pressed.Clear();
			frame++;
			double wait = frame * _FRAME_TIME - clock.Elapsed.TotalSeconds;
			if (wait > 0)
			{
				Thread.Sleep(TimeSpan.FromSeconds(wait));
			}
		}
	}
}
