using System.Collections.Generic;

/// <summary>
/// Single-player entry screen: the player picks a character and brick set, then the trials (level
/// select) or the endless leaderboards.
/// </summary>
public class SinglePlayerSelectStateController : AbstractSingleCharacterSelectStateController
{
	private const int _ITEM_SPACING_Y = 100;

	public SinglePlayerSelectStateController(string prevStateIn) : base(prevStateIn)
	{
		_sceneName = "SinglePlayerSelect";
	}

	protected override void _Init()
	{
		WBTools.FindChildByName(_container, "Header/Text").GetComponent<UILanguageLabel>().languageID = "STATE_TITLE_SINGLE_PLAYER";

		int buttonYPos = 10;
		_AddButton("MENU_ITEM_TRIALS", new UnityEngine.Vector3(0f, buttonYPos), _HandleTrialsPressed, "SINGLE_PLAYER_SELECT_BUTTON");
		buttonYPos -= _ITEM_SPACING_Y;
		_AddButton("MENU_ITEM_LEADERBOARD", new UnityEngine.Vector3(0f, buttonYPos), _HandleLeaderboardPressed, "SINGLE_PLAYER_SELECT_BUTTON_ENDLESS");
	}

	/// <summary>
	/// Saves the chosen wizard and brick pack and hands them to the game as player 0.
	/// </summary>
	private void _SetSelectedCharacter()
	{
		_playerStats.chosenWizardId.value = _GetSelectedWizard();
		_playerStats.chosenBrickPackId.value = _GetSelectedBrickPack();

		new LocalAudioEffect("SFX_GAME_START").Start();

		_gameSetup.selectedWizardIds = new Dictionary<int, int>() { { 0, _playerStats.chosenWizardId.value } };
		_gameSetup.selectedBrickPacks = new Dictionary<int, string>() { { 0, _playerStats.chosenBrickPackId.value } };
	}

	private void _HandleTrialsPressed()
	{
		_SetSelectedCharacter();
		_gameSetup.gameType = Singleton<GameTypeAndModeManager>.instance.GetGameTypeModelByType("SINGLE_PLAYER");
		_LeaveState("SINGLE_PLAYER_LEVEL_SELECT", _gameSetup);
	}

	/// <summary>
	/// The leaderboard screen opens on the first endless world.
	/// </summary>
	private void _HandleLeaderboardPressed()
	{
		_SetSelectedCharacter();
		_gameSetup.gameType = Singleton<GameTypeAndModeManager>.instance.GetGameTypeModelByType("SINGLE_PLAYER_LEADERBOARD");
		_gameSetup.world = (WorldModel)_gameSetup.gameType.worlds[0];
		_gameSetup.gameMode = (GameModeModel)_gameSetup.world.gameModes[0];
		_LeaveState("LEADERBOARD", _gameSetup);
	}
}
