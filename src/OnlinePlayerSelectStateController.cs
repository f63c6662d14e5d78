/*
 * Runs the online play menu for a single local player, building its buttons from the invite mode
 * and showing the player's level progress. Every button handler first saves the chosen wizard and
 * brick pack into the player stats and into the game setup under slot 0. It then fills in the rest
 * of the setup and leaves for the online lobby or the game mode selection screen. Cup play and
 * random quick match both pick a random game mode from all worlds and a random seed before going
 * to the lobby. The invite flows either mark the setup as inviter or keep the invitee mode already
 * set.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class OnlinePlayerSelectStateController : AbstractSingleCharacterSelectStateController {
    /// <summary>
    /// Vertical gap between the stacked menu buttons.
    /// </summary>
    private const int _ITEM_SPACING_Y = 100;

    private LevelRankInfo _levelRankInfo;

    public OnlinePlayerSelectStateController(string prevStateIn) : base(prevStateIn) {
        _sceneName = "OnlinePlayerSelect";
    }

    protected override void _Init() {
        // The label's language id is set and then the text is hidden.
        WBTools.FindChildByName(_container, "Header/Text").GetComponent<UILanguageLabel>().languageID = "STATE_TITLE_ONLINE_BATTLE";
        WBTools.FindChildByName(_container, "Header/Text").SetActive(false);

        // anchoredPosition is a two-component vector, so the z value of 4 is dropped.
        WBTools.FindChildByName(_container, "Header").GetComponent<RectTransform>().anchoredPosition = new Vector3(0f, 55f, 4f);

        // An invitee gets only an accept button, and an inviter with invite ids gets only a
        // play-together button; anyone else gets the full menu.
        if (this._gameSetup.inviteMode == GameSetupData.InviteMode.INVITEE) {
            _AddButton("ONLINE_PLAYER_ACCEPT_INVITE", new Vector3(0f, -50f), _HandleAcceptInvitePressed, "SINGLE_PLAYER_SELECT_BUTTON");
        } else if (this._gameSetup.inviteMode == GameSetupData.InviteMode.INVITER && this._gameSetup.inviteIds != null) {
            _AddButton("PLAY_TOGETHER", new Vector3(0f, -50f), _HandleInvitePressed, "SINGLE_PLAYER_SELECT_BUTTON");
        } else {
            // Buttons stack downward: cup at y 10, join at -90, and friends at -190 when that
            // option is enabled.
            int buttonYPos = 10;
            _AddButton("ONLINE_PLAYER_SELECT_CUP", new Vector3(0f, buttonYPos), _HandleCupPressed, "SINGLE_PLAYER_SELECT_BUTTON");
            buttonYPos -= _ITEM_SPACING_Y;

            // When random quick match is on, the join button uses the endless button skin.
            string buttonName = Singleton<SaveDataManager>.instance.GetSaveModel<RemoteSettings>("RS").quickMatchRandomRandom ?
                                        "SINGLE_PLAYER_SELECT_BUTTON_ENDLESS" :
                                        "SINGLE_PLAYER_SELECT_BUTTON";
                                    
            _AddButton("ONLINE_PLAYER_SELECT_JOIN", new Vector3(0f, buttonYPos), _HandleJoinPressed, buttonName);
            buttonYPos -= _ITEM_SPACING_Y;
            
            if(Settings.game.playWithFriends) {
                _AddButton("ONLINE_PLAYER_SELECT_FRIENDS", new Vector3(0f, buttonYPos), _HandleInvitePressed, "SINGLE_PLAYER_SELECT_BUTTON");
            }
        }
        _levelRankInfo = new LevelRankInfo(_container);

        PlayerStats playerStats = Singleton<SaveDataManager>.instance.GetSaveModel<PlayerStats>("PS");
        // The level and progress are derived from stored experience and shown without animation.
        _levelRankInfo.SetProgressInstant(Singleton<PlayerLevelManager>.instance.GetLevelWithProgress(playerStats.experience));
    }

    private void _SetSelectedCharacter() {
        _playerStats.chosenWizardId.value = -1; // Reset on first player to have properly initialized chosenWizardId
        _playerStats.chosenWizardId.value = _GetSelectedWizard();
        _playerStats.chosenBrickPackId.value = _GetSelectedBrickPack();

        new LocalAudioEffect("SFX_GAME_START").Start();

        // Both dictionaries are replaced with a single entry for slot 0, which drops any other
        // slots left from an earlier local setup.
        _gameSetup.selectedWizardIds = new Dictionary<int, int>() { { 0, _playerStats.chosenWizardId.value } };
        _gameSetup.selectedBrickPacks = new Dictionary<int, string>() { { 0, _playerStats.chosenBrickPackId.value } };
    }

    private void _HandleJoinPressed() {
        _SetSelectedCharacter();
        _gameSetup.inviteMode = GameSetupData.InviteMode.NONE;

        // With random quick match on, join sets up a random match and goes straight to the lobby;
        // otherwise it opens game mode selection at the stored online mode choice.
        if (Singleton<SaveDataManager>.instance.GetSaveModel<RemoteSettings>("RS").quickMatchRandomRandom) {
            _gameSetup.gameModes = _gameSetup.gameType.GetGameModesForWorld(WorldModel.ANY, DifficultyModel.ANY.id);
            // The int Random.Range excludes Count, so any index from 0 to Count-1 can be chosen.
            _gameSetup.gameMode = _gameSetup.gameModes[UnityEngine.Random.Range(0, _gameSetup.gameModes.Count)];
            _gameSetup.world = _gameSetup.gameMode.parentWorld;

            _gameSetup.selectedWorld = "ANY";
            _gameSetup.selectedType = "ANY";

            // The seed falls between 0 and 9,999,999.
            _gameSetup.randomSeed = UnityEngine.Random.Range(0, 10000000);

            _gameSetup.gameTypeFlowModel = Singleton<GameTypeAndModeManager>.instance.GetGameTypeFlowModelById("QUICK_MATCH");
            // The flow controller is created from the chosen flow model for the setup's game type.
            _gameSetup.gameTypeFlow = _gameSetup.gameTypeFlowModel.factory.CreateController(_gameSetup.gameType.type);

            new MusicStopEffect(null, true).Start();

            _LeaveState("ONLINE_LOBBY", _gameSetup);
        } else {
            _LeaveState("GAME_MODE_SELECT", new GameModeSelectStateData(Singleton<SaveDataManager>.instance.GetSaveModel<PlayerStats>("PS").onlineModeSelect, false, _gameSetup));
        }
    }

    /// <summary>
    /// Same setup as a random quick match, except it uses the "ONLINE" flow and does not depend on
    /// the remote setting.
    /// </summary>
    private void _HandleCupPressed() {
        _SetSelectedCharacter();
        _gameSetup.inviteMode = GameSetupData.InviteMode.NONE;

        _gameSetup.gameModes = _gameSetup.gameType.GetGameModesForWorld(WorldModel.ANY, DifficultyModel.ANY.id);
        _gameSetup.gameMode = _gameSetup.gameModes[UnityEngine.Random.Range(0, _gameSetup.gameModes.Count)];
        _gameSetup.world = _gameSetup.gameMode.parentWorld;

        _gameSetup.selectedWorld = "ANY";
        _gameSetup.selectedType = "ANY";

        _gameSetup.randomSeed = UnityEngine.Random.Range(0, 10000000);

        _gameSetup.gameTypeFlowModel = Singleton<GameTypeAndModeManager>.instance.GetGameTypeFlowModelById("ONLINE");
        _gameSetup.gameTypeFlow = _gameSetup.gameTypeFlowModel.factory.CreateController(_gameSetup.gameType.type);

        new MusicStopEffect(null, true).Start();

        _LeaveState("ONLINE_LOBBY", _gameSetup);
    }

    /// <summary>
    /// Marks this player as inviter and opens game mode selection at the stored friends mode
    /// choice; the true argument is passed only on this path.
    /// </summary>
    private void _HandleInvitePressed() {
        _SetSelectedCharacter();
        _gameSetup.inviteMode = GameSetupData.InviteMode.INVITER;
        _LeaveState("GAME_MODE_SELECT",
                                                new GameModeSelectStateData(
                                                                Singleton<SaveDataManager>.instance.GetSaveModel<PlayerStats>("PS").friendsModeSelect,
                                                                true,
                                                                _gameSetup));
    }

    /// <summary>
    /// Does not touch inviteMode, so the invitee mode set earlier carries into the lobby.
    /// </summary>
    private void _HandleAcceptInvitePressed() {
        _SetSelectedCharacter();
        new MusicStopEffect(null, true).Start();

        _LeaveState("ONLINE_LOBBY", _gameSetup);
    }
}
