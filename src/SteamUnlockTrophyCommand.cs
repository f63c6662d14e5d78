using UnityEngine;
using Steamworks;
using System.Security.Permissions;
using System.Security.Cryptography;

/// <summary>
/// Reports SUCCESS once the achievement is set and stored, and FAILED without touching stats when
/// Steam is not initialized.
/// </summary>
public class SteamUnlockTrophyCommand : AbstractCommand
{
	private string _trophyName;

	public SteamUnlockTrophyCommand(IUser user, string trophyName) : base(null, null)
	{
		_trophyName = trophyName;	
	}

	public override void Execute()
	{
		Debug.Log("Awarding trophy: " + _trophyName);

		if(SteamManager.Initialized)
		{
			SteamUserStats.SetAchievement(_trophyName);
			SteamUserStats.StoreStats();
			_CommandDone(SUCCESS, null);
		}
		else
		{
			_CommandDone(FAILED, null);
		}
	}
}
