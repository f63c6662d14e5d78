using System;
using Steamworks;

/// <summary>
/// Takes a Steam join request (the lobby Steam launches the game with, "+connect_lobby id", or one
/// that reaches the running game) and enters ACCEPT_ONLINE_INVITE on the main menu (at once when it
/// is up, else once it is); the matchmaker then joins currentLobbyId.
/// </summary>
public class SteamInviteManager : MonoBehaviourSingleton<SteamInviteManager>
{
	private const string _CONNECT_LOBBY_ARG = "+connect_lobby";

	public CSteamID currentLobbyId { get; private set; }

	private Callback<GameLobbyJoinRequested_t> _joinRequested;
	private bool _invited;
	private string _state;

	private void Awake()
	{
		Singleton<StateManager>.instance.stateChanged += _HandleStateChanged;
		_joinRequested = Callback<GameLobbyJoinRequested_t>.Create(request => _Invite(request.m_steamIDLobby));
		string[] args = Environment.GetCommandLineArgs();
		int index = Array.IndexOf(args, _CONNECT_LOBBY_ARG);
		ulong lobbyId;
		if (index >= 0 && index + 1 < args.Length && ulong.TryParse(args[index + 1], out lobbyId))
		{
			_Invite(new CSteamID(lobbyId));
		}
	}

	public override void Cleanup()
	{
		Singleton<StateManager>.instance.stateChanged -= _HandleStateChanged;
		_joinRequested.Unregister();
		base.Cleanup();
	}

	private void _Invite(CSteamID lobbyId)
	{
		currentLobbyId = lobbyId;
		_invited = true;
		_HandleStateChanged(_state, null, null);
	}

	private void _HandleStateChanged(string stateName, string prevStateName, object data)
	{
		_state = stateName;
		if (stateName != "MAIN_MENU" || !_invited)
		{
			return;
		}
		_invited = false;
		Singleton<StateManager>.instance.ChangeState("ACCEPT_ONLINE_INVITE", currentLobbyId);
	}
}
