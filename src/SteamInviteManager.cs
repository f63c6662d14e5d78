using System;
using Steamworks;

/// <summary>
/// Takes a Steam join request (the lobby Steam launches the game with, "+connect_lobby id") and
/// enters ACCEPT_ONLINE_INVITE once the main menu is up; the matchmaker then joins currentLobbyId.
/// </summary>
public class SteamInviteManager : MonoBehaviourSingleton<SteamInviteManager>
{
	private const string _CONNECT_LOBBY_ARG = "+connect_lobby";

	public CSteamID currentLobbyId { get; private set; }

	private void Awake()
	{
		string[] args = Environment.GetCommandLineArgs();
		int index = Array.IndexOf(args, _CONNECT_LOBBY_ARG);
		ulong lobbyId;
		if (index >= 0 && index + 1 < args.Length && ulong.TryParse(args[index + 1], out lobbyId))
		{
			currentLobbyId = new CSteamID(lobbyId);
			Singleton<StateManager>.instance.stateChanged += _HandleStateChanged;
		}
	}

	public override void Cleanup()
	{
		Singleton<StateManager>.instance.stateChanged -= _HandleStateChanged;
		base.Cleanup();
	}

	private void _HandleStateChanged(string stateName, string prevStateName, object data)
	{
		if (stateName != "MAIN_MENU")
		{
			return;
		}
		Singleton<StateManager>.instance.stateChanged -= _HandleStateChanged;
		Singleton<StateManager>.instance.ChangeState("ACCEPT_ONLINE_INVITE", currentLobbyId);
	}
}
