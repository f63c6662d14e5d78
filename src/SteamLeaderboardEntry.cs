/*
 * Wraps one Steam leaderboard row and fills in the player's id and persona name, either at once or
 * when Steam reports that user's data.
 */
using UnityEngine;
using Steamworks;

/**
 * Typed leaderboard entry
 */
public class SteamLeaderboardEntry : AbstractLeaderboardEntry
{
	public CSteamID steamId { get; private set; } // The typed id
	
	private Callback<PersonaStateChange_t> _receivedUserInfo;
	
	// Constructor
	public SteamLeaderboardEntry(CSteamID steamIdIn, float scoreIn, int rankIn)
	{
		score = scoreIn;
		rank = rankIn;
		steamId = steamIdIn;
		
		_receivedUserInfo = Callback<PersonaStateChange_t>.Create(_HandleReceivedUserInfo);
		
		// A false result means the data is already available, so it is applied immediately.
		if(!SteamFriends.RequestUserInformation(steamId, false))
		{
			_SetUserData(steamId);
		}
	}
	
	// Handle SteamUserInfo
	private void _SetUserData(CSteamID steamID)
	{
		userId = steamID.m_SteamID.ToString();
		this.name = SteamFriends.GetFriendPersonaName(steamID);
		
		_OnChange();
	}
	
	// Report back
	private void _HandleReceivedUserInfo(PersonaStateChange_t param)
	{
		// The callback fires for every persona change, so only this entry's user is handled.
		if(param.m_ulSteamID == this.steamId.m_SteamID)
		{
			_SetUserData(steamId);
		}
	}
}
