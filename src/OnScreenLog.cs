using UnityEngine;

/// <summary>
/// Progress and error lines, written to the log.
/// </summary>
public static class OnScreenLog
{
	public static void Add(string message)
	{
		Debug.Log(message);
	}
}
