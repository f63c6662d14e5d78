/// <summary>
/// Registers every state the app enters, each with its controller; the constructor argument names
/// the state the controller goes on or back to.
/// </summary>
public class InitStatesCommand : AbstractCommand
{
	public InitStatesCommand() : base(null, null)
	{
	}

	public override void Execute()
	{
		// States are keyed by string. AppArea values go through ToString, so their keys equal the
		// enum member names. The other states use literal names, which must match exactly wherever
		// those states are entered.
		StateManager stateManager = Singleton<StateManager>.instance;
		stateManager.AddStateController(AppArea.START.ToString(), new StartStateController(AppArea.MAIN_MENU.ToString()));
		stateManager.AddStateController(AppArea.MAIN_MENU.ToString(), new MainMenuController(AppArea.START.ToString()));
		stateManager.AddStateController(AppArea.SETTINGS.ToString(), new SettingsStateController(AppArea.MAIN_MENU.ToString()));
		stateManager.AddStateController(AppArea.PLAYER_SELECT.ToString(), new PlayerSelectStateController(AppArea.MAIN_MENU.ToString()));
		stateManager.AddStateController(AppArea.GAME_MODE_SELECT.ToString(), new GameModeSelectStateController(AppArea.PLAYER_SELECT.ToString()));
		// GAME, the two reload states and ACCEPT_ONLINE_INVITE are built without an argument, so
		// no follow-on state is named for them here.
		stateManager.AddStateController(AppArea.GAME.ToString(), new GameStateController());
		stateManager.AddStateController("RELOAD_LEVEL", new ReloadLevelStateController());
		stateManager.AddStateController("RELOAD_ONLINE_LEVEL", new ReloadOnlineLevelStateController());
		stateManager.AddStateController("LOCAL_SINGLE_PLAYER_SELECT", new SinglePlayerSelectStateController(AppArea.MAIN_MENU.ToString()));
		// SINGLE_PLAYER_LEVEL_SELECT and LEADERBOARD both name LOCAL_SINGLE_PLAYER_SELECT, which
		// in turn names MAIN_MENU. ONLINE_LOBBY names ONLINE_PLAYER_SELECT in the same way.
		stateManager.AddStateController("SINGLE_PLAYER_LEVEL_SELECT", new SinglePlayerGameSelectStateController("LOCAL_SINGLE_PLAYER_SELECT"));
		stateManager.AddStateController("LEADERBOARD", new LeaderboardGameModeSelectStateController("LOCAL_SINGLE_PLAYER_SELECT"));
		stateManager.AddStateController("ONLINE_PLAYER_SELECT", new OnlinePlayerSelectStateController(AppArea.MAIN_MENU.ToString()));
		stateManager.AddStateController("ONLINE_LOBBY", new OnlineLobbyStateController("ONLINE_PLAYER_SELECT"));
		stateManager.AddStateController("ACCEPT_ONLINE_INVITE", new AcceptOnlineInviteStateController());

		// SUCCESS is reported unconditionally once every AddStateController call has returned.
		_CommandDone(SUCCESS);
	}
}
