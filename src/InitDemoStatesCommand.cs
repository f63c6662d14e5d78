/// <summary>
/// Registers one state controller per app area with StateManager, most of them constructed with the
/// name of another area. START and MAIN_MENU point at each other, GAME_MODE_SELECT points to
/// PLAYER_SELECT, and PLAYER_SELECT and SETTINGS point to MAIN_MENU. Three states use string
/// literals instead of AppArea values.
/// </summary>
public class InitDemoStatesCommand : AbstractCommand
{
	public InitDemoStatesCommand() : base(null, null)
	{
	}

	public override void Execute()
	{
        Singleton<StateManager>.instance.AddStateController(AppArea.START.ToString(), new StartStateController(AppArea.MAIN_MENU.ToString()));
        Singleton<StateManager>.instance.AddStateController(AppArea.MAIN_MENU.ToString(), new MainMenuController(AppArea.START.ToString()));
        Singleton<StateManager>.instance.AddStateController(AppArea.GAME_MODE_SELECT.ToString(), new GameModeSelectStateController(AppArea.PLAYER_SELECT.ToString()));
        Singleton<StateManager>.instance.AddStateController(AppArea.PLAYER_SELECT.ToString(), new PlayerSelectStateController(AppArea.MAIN_MENU.ToString()));
        // GAME takes no target area, and neither does RELOAD_LEVEL below.
        Singleton<StateManager>.instance.AddStateController(AppArea.GAME.ToString(), new GameStateController());
        Singleton<StateManager>.instance.AddStateController(AppArea.SETTINGS.ToString(), new SettingsStateController(AppArea.MAIN_MENU.ToString()));
        // Points at LOCAL_SINGLE_PLAYER_SELECT, which is registered a few lines later under that
        // exact literal. The two strings must stay in step.
        Singleton<StateManager>.instance.AddStateController("SINGLE_PLAYER_LEVEL_SELECT", new SinglePlayerGameSelectStateController("LOCAL_SINGLE_PLAYER_SELECT"));
        Singleton<StateManager>.instance.AddStateController("RELOAD_LEVEL", new ReloadLevelStateController());

        // The single-player select leads back to MAIN_MENU.
        Singleton<StateManager>.instance.AddStateController("LOCAL_SINGLE_PLAYER_SELECT", new SinglePlayerSelectStateController(AppArea.MAIN_MENU.ToString()));

		this._CommandDone( Info.SUCCESS, null );
	}
}
