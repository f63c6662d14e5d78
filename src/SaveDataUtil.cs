using System;
using UnityEngine;

/// <summary>
/// Stores save tables in PlayerPrefs as MiniJSON text, one key per user. Failures throw, so the
/// user's retry loop can try again.
/// </summary>
public static class SaveDataUtil
{
	public static void SaveToPlayerPrefs(string key, object data)
	{
		PlayerPrefs.SetString(key, MiniJSON.jsonEncode(data));
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Null when nothing is stored under the key; stored text that is not JSON throws.
	/// </summary>
	public static object LoadFromPlayerPrefs(string key)
	{
		if (!PlayerPrefs.HasKey(key))
		{
			return null;
		}

		object data = MiniJSON.jsonDecode(PlayerPrefs.GetString(key));
		if (data == null)
		{
			throw new Exception("Save data under key '" + key + "' could not be read");
		}

		return data;
	}

	public static void ResetPlayerPrefs(string key)
	{
		PlayerPrefs.DeleteKey(key);
		PlayerPrefs.Save();
	}
}
