/*
 * Runs a cup, a series of matches whose per-player ranks become medal points. The cup ends when a
 * single player reaches the target score or when only one startup player is still connected. After
 * each match ShowEndFlow records ranks, decides whether the cup is finished, freezes time and
 * shows a results popup; its next action either draws another mode and raises next, or shows the
 * winner popup. After the winner popup, non-private cups rank the players, add experience to the
 * local save and show a level popup whose close raises mode select.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;

public class CupMatchFlowController : AbstractMultiplayerGameTypeFlowController {

    /// <summary>
    /// Bonus experience added to a player's cup total when their final place is 1.
    /// </summary>
    public const int FIRST_PLACE_XP = 500;

    /// <summary>
    /// _controllerIds and _wizardIdsByPlayer are parallel lists filled in SetGameController order.
    /// _resultsByPlayer is keyed by the same controller ids.
    /// </summary>
    Dictionary<string, List<PlayerMatchResult>> _resultsByPlayer;
    List<string> _controllerIds;
    List<int> _wizardIdsByPlayer;
    int _targetScore;
    
    TournamentResultsPopup _tournamentResultsPopup;
    TournamentWinnerPopup _tournamentWinnerPopup;
    LevelUpdatePopup _levelUpdatePopup;
    
    AbstractGameController _winningGameController;

    /// <summary>
    /// Pool from which the next mode is drawn. It starts empty and is refilled from the setup's
    /// full mode list whenever it runs dry.
    /// </summary>
    List<GameModeModel> _gameModes;
    string _cupType;

    List<NetPlayerAtStartup> _netPlayersStartup;
    System.Random _random;

    /// <summary>
    /// Set when only one startup player is still connected. It skips both the results popup and the
    /// winner popup.
    /// </summary>
    bool _defaultWin;
    List<PlayerRankStruct> _playerRanks;

    bool _autoNext;

    string _gameType;

    PlayerRankStruct _ownRank;
    bool _friendsMatch;
    bool _overtime;
    public bool overtime { get { return _overtime; } }

    public CupMatchFlowController(string cupType, int targetScore, string gameType) {
        allowRetry = false;
        _gameType = gameType;

        // Only online games auto-advance; the flag is handed to the results popup.
        _autoNext = gameType == "MULTIPLAYER_ONLINE";
        _resultsByPlayer = new Dictionary<string, List<PlayerMatchResult>>();
        _controllerIds = new List<string>();
        _wizardIdsByPlayer = new List<int>();
        _targetScore = targetScore;

        _gameModes = new List<GameModeModel>();
        _cupType = cupType;

        // These subscriptions outlive the popups. They are removed by _HandleNetworkError,
        // _HandleStateChanged and _HandleLevelUpdatePopupClosed.
        MonoBehaviourSingleton<NetManager>.instance.error += _HandleNetworkError;
        MonoBehaviourSingleton<NetManager>.instance.disconnect += _HandleNetworkError;

        Singleton<StateManager>.instance.stateChanged += _HandleStateChanged;
    }

    private void _Cleanup() {
        if(_tournamentResultsPopup != null) {
            _tournamentResultsPopup.next -= _HandleNext;
            _tournamentResultsPopup.close -= _HandleClose;
            _tournamentResultsPopup.Cleanup();
        }

        if(_tournamentWinnerPopup != null) {
            _tournamentWinnerPopup.close -= _HandleFinishTournament;
            _tournamentWinnerPopup.Cleanup();
        }

        if(_levelUpdatePopup != null) {
            _levelUpdatePopup.close -= _HandleLevelUpdatePopupClosed;
            _levelUpdatePopup.Cleanup();
        }
    }

    public override BasePopup CreateGameInfoPopup(GameModeModel gameModeModel, List<NetPlayerAtStartup> netplayersAtStartup) {
        // Ignores both arguments and builds the running score table from the player snapshot taken
        // in Init and the cup's own result lists.
        return new TournamentCurrentScorePopup(_netPlayersStartup, _controllerIds, _resultsByPlayer, _targetScore, _cupType, _wizardIdsByPlayer);
    }

    public override void SetGameSetupData(GameSetupData gameSetup) {
        base.SetGameSetupData(gameSetup);

        _friendsMatch = gameSetup.privateGame;

        gameSetup.showModeTitle = true;

        // Seeding from the setup's seed makes the sequence of modes drawn in _HandleNext repeat
        // for the same seed.
        _random = new System.Random(gameSetup.randomSeed);
    }

    public override void Init() {
        _netPlayersStartup = new List<NetPlayerAtStartup>();

        // Snapshot of the players at cup start. ShowEndFlow counts the entries whose netPlayer is
        // still non-null.
        foreach(NetPlayer netPlayer in NetPlayer.players) {
            _netPlayersStartup.Add(new NetPlayerAtStartup(netPlayer));
        }

        _ownRank = null;
    }

    public override void SetGameController(AbstractGameController controller) {
        // Registers each controller id only once; a repeat call with the same id is ignored.
        if (!_controllerIds.Contains(controller.id)) {
            _controllerIds.Add(controller.id);
            _resultsByPlayer.Add(controller.id, new List<PlayerMatchResult>());
            _wizardIdsByPlayer.Add(controller.wizardId);
        }
    }

    public override void ShowEndFlow(List<AbstractGameController> gameControllers) {
        List<string> gameControllerIds = new List<string>();
        List<int> medals = new List<int>();
        int maxMedal = 0;
        string cupTypeKey = null;

        string currentModeId = _gameSetup.gameMode.type;

        for (int i = 0; i < gameControllers.Count; i++) {
            AbstractGameController gameController = gameControllers[i];
            gameControllerIds.Add(gameController.id);

            DataModelInt rankDataModelInt = gameController.gameModel.GetDataModel<DataModelInt>("MATCH_RANK");
            // This match's rank is appended to the player's history, and medal points are then
            // recomputed over the whole history.
            _resultsByPlayer[gameController.id].Add(new PlayerMatchResult(rankDataModelInt.value, currentModeId));
            int medalCount = _GetMedalCount(_resultsByPlayer[gameController.id]);

            // The strict comparison keeps the first controller that reaches the top total. For
            // example, totals 5 and 5 leave the earlier controller as the winner.
            if (medalCount > maxMedal) {
                _winningGameController = gameController;
                maxMedal = medalCount;
            }

            medals.Add(medalCount);
        }

        int numWinners = 0;

        foreach (int medal in medals) {
            // A winner must both hold the top total and reach the target. For example, with target
            // 6, totals 6, 6 and 3 give two winners; that sets overtime and the cup continues.
            if (medal == maxMedal && medal >= _targetScore) {
                numWinners++;
            }
        }

        int numPlayersLeft = 0;
        string winnerId = string.Empty;
        if (_netPlayersStartup != null && _netPlayersStartup.Count > 0) {
            foreach (NetPlayerAtStartup netPlayer in _netPlayersStartup) {
                if (netPlayer.netPlayer != null) {
                    numPlayersLeft++;
                    winnerId = netPlayer.id;
                }
            }
        }

        // With one connected player left, that player wins by default regardless of medals.
        if (numPlayersLeft == 1) {
            _defaultWin = true;

            foreach (AbstractGameController gameController in gameControllers) {
                if (gameController.id == winnerId) {
                    _winningGameController = gameController;
                    break;
                }
            }
        }

        if (numWinners > 1) {
            _overtime = true;
        }

        // Otherwise no winner is kept and another match follows. The winner's id is passed to the
        // results popup as cupTypeKey.
        if (numWinners == 1 || numPlayersLeft == 1) {
            finished = true;

            cupTypeKey = _winningGameController.id;
        } else {
            _winningGameController = null;
        }

        // Freezes game time before any popup opens.
        Time.timeScale = 0;

        if (!_defaultWin) {
            _tournamentResultsPopup = new TournamentResultsPopup(_netPlayersStartup, _controllerIds, _resultsByPlayer, _targetScore, _cupType, _wizardIdsByPlayer, cupTypeKey, _autoNext);
            _tournamentResultsPopup.next += _HandleNext;
            _tournamentResultsPopup.close += _HandleClose;
            _tournamentResultsPopup.Open();
        } else {
            _HandleNext();
        }
    }

    public override void FadeOutComplete() {
        _Cleanup();
    }

    private void _ShowWinner() {
        // Win and loss stats are recorded only for public online cups. A remote winner counts as a
        // loss for the local user, and any other winner counts as a win.
        if(!_friendsMatch && _gameType == "MULTIPLAYER_ONLINE") {
            PlayerStats playerStats = Singleton<SaveDataManager>.instance.GetSaveModel<PlayerStats>("PS");

            if(_winningGameController is RemoteGameController) {
                playerStats.cupPlayStats.lost.value += 1;
            }else {
                playerStats.cupPlayStats.won.value += 1;
            }

            Singleton<SaveDataManager>.instance.SaveUser(MonoBehaviourSingleton<UserManager>.instance.currentUser);
        }

        if (!_defaultWin) { 
            // The index is the winner's position in registration order. In local games a non-zero
            // index is appended to the current user's name, so index 2 gives "name (2)".
            int controllerIdIndex = _controllerIds.IndexOf(_winningGameController.id);
            string username = null;
            if(_gameType == "MULTIPLAYER_ONLINE") {
                foreach(NetPlayerAtStartup netPlayerAtStartup in _netPlayersStartup) {
                    if(netPlayerAtStartup.id == _winningGameController.id) {
                        username = netPlayerAtStartup.username;
                    }
                }
            }else {
                username = MonoBehaviourSingleton<UserManager>.instance.currentUser.username;
                if(controllerIdIndex > 0) {
                    username += " (" + controllerIdIndex + ")";
                }
            }
		    // The flag is true only for cups that started with players and are not private.
		    _tournamentWinnerPopup = new TournamentWinnerPopup(_cupType, controllerIdIndex, _resultsByPlayer[_winningGameController.id], _winningGameController.id, _winningGameController.wizardId, _netPlayersStartup != null && _netPlayersStartup.Count > 0 && !_friendsMatch, _resultsByPlayer.Count, username);
		    _tournamentWinnerPopup.close += _HandleFinishTournament;
		    _tournamentWinnerPopup.Open();
        }else {
            _AfterWinPopup();
        }
    }

    /// <summary>
    /// Each match adds 4 minus its rank, so rank 1 gives 3 points and rank 4 gives none. For
    /// example, ranks 1, 3 and 2 total 6.
    /// </summary>
    private int _GetMedalCount(List<PlayerMatchResult> playerMatchResults) {
        int medalCount = 0;
        foreach (PlayerMatchResult playerMatchResult in playerMatchResults) {
            medalCount += 4 - playerMatchResult.rank;
        }
        return medalCount;
    }

    /// <summary>
    /// When both world and type are ANY, every pooled mode that shares the current mode's parent
    /// world moves into modesToRemove and out of the pool. Otherwise only the current mode is
    /// removed. The caller adds modesToRemove back after drawing, so the exclusion lasts for one
    /// draw.
    /// </summary>
    private void _RemoveIncorrectModes(List<GameModeModel> modesToRemove) {
        if (_gameSetup.selectedWorld == "ANY" && _gameSetup.selectedType == "ANY") {
            foreach (GameModeModel gameModeModel in _gameModes) {
                if (_gameSetup.gameMode.parentWorld == gameModeModel.parentWorld && !modesToRemove.Contains(gameModeModel)) {
                    modesToRemove.Add(gameModeModel);
                }
            }

            foreach (GameModeModel gameModeModelToRemove in modesToRemove) {
                _gameModes.Remove(gameModeModelToRemove);
            }
        } else {
            _gameModes.Remove(_gameSetup.gameMode);
        }
    }

    /// <summary>
    /// Sums the experience earned over every recorded match, using the startup player count, and
    /// adds FIRST_PLACE_XP for place 1. A null player yields -1.
    /// </summary>
    private PlayerRankStruct _CalculateCumulativeExperience(NetPlayer netPlayer, int rank) {
        int cumulativeExperience = -1;
        if (netPlayer != null) {
            cumulativeExperience = 0;
            foreach (PlayerMatchResult playerMatchResult in _resultsByPlayer[netPlayer.id]) {
                cumulativeExperience += PlayerLevelManager.GetExperienceEarned(playerMatchResult.rank, _netPlayersStartup.Count, playerMatchResult.difficulty);
            }

            if (rank == 1) {
                cumulativeExperience += FIRST_PLACE_XP;
            }
        } 

        return new PlayerRankStruct(netPlayer, rank, cumulativeExperience);
    }

    private int _SortNetPlayers(NetPlayer left, NetPlayer right) {
        // The negated comparison orders players by medal total, highest first.
        return -_GetMedalCount(_resultsByPlayer[left.id]).CompareTo(_GetMedalCount(_resultsByPlayer[right.id]));
    }

    #region Handlers
    private void _AfterWinPopup() {
        // Experience and the level popup apply only to non-private cups that had players at start.
        // Otherwise the flow goes straight to mode select.
        if (_netPlayersStartup != null && _netPlayersStartup.Count > 0 && !_friendsMatch) {
            if (NetPlayer.players != null && NetPlayer.players.Count > 0 && !_friendsMatch) {
                _playerRanks = new List<PlayerRankStruct>();
                List<NetPlayer> netPlayers = new List<NetPlayer>();

                foreach (NetPlayer netPlayer in NetPlayer.players) {
                    if (netPlayer != null) {
                        netPlayers.Add(netPlayer);
                    }
                }

                netPlayers.Sort(_SortNetPlayers);

                int medalCount = -1;

                // Places use competition ranking: tied totals share the earlier place, and the
                // next distinct total takes its running position. For example, totals 9, 9 and 4
                // give places 1, 1 and 3.
                int playerRank = 1;
                int placeRank = 1;
                int placeMedalCount = -1;

                foreach (NetPlayer netPlayer in netPlayers) {
                    medalCount = _GetMedalCount(_resultsByPlayer[netPlayer.id]);

                    if (medalCount != placeMedalCount) {
                        placeRank = playerRank;
                    }

                    PlayerRankStruct playerRankStruct = _CalculateCumulativeExperience(netPlayer, placeRank);
                    _playerRanks.Add(playerRankStruct);

                    if (netPlayer != null && netPlayer.isLocalPlayer) {
                        _ownRank = playerRankStruct;
                    }

                    playerRank++;
                    placeMedalCount = medalCount;
                }
            }

            PlayerStats playerStats = Singleton<SaveDataManager>.instance.GetSaveModel<PlayerStats>("PS");

            int originalExperience = playerStats.experience;

            foreach (NetPlayerAtStartup netPlayer in _netPlayersStartup) {
                if (netPlayer.netPlayer != null && netPlayer.netPlayer.isLocalPlayer) {
                    // Only the local player's cup experience is added to the save. Their level is
                    // then recomputed from the new total and the user is saved once.
                    playerStats.experience += _ownRank.experience;
                    netPlayer.netPlayer.level = Singleton<PlayerLevelManager>.instance.GetLevel(playerStats.experience);

                    Singleton<SaveDataManager>.instance.SaveUser(MonoBehaviourSingleton<UserManager>.instance.currentUser);
                    break;
                }
            }

            _levelUpdatePopup = new LevelUpdatePopup(_netPlayersStartup, _ownRank, _playerRanks, _ownRank.experience, originalExperience, playerStats.experience, true, _defaultWin);
            _levelUpdatePopup.close += _HandleLevelUpdatePopupClosed;
            _levelUpdatePopup.Open();

        } else {
            _OnModeSelect();
        }
    }

    private void _HandleNetworkError() {
        // Once the cup has a winner, errors are ignored here; the level popup's close removes
        // these handlers instead.
        if(finished) {
            return;
        }

        _Cleanup();
		MonoBehaviourSingleton<NetManager>.instance.error -= _HandleNetworkError;
		MonoBehaviourSingleton<NetManager>.instance.disconnect -= _HandleNetworkError;
    }

    private void _HandleStateChanged(string stateName, string prevStateName, object data) {
        if(stateName == "ACCEPT_ONLINE_INVITE") {
            // Accepting an invite abandons the cup: the handler detaches itself and cleans up any
            // open popups.
            Singleton<StateManager>.instance.stateChanged -= _HandleStateChanged;

            _Cleanup();
        }
    }

    private void _HandleFinishTournament(BasePopup basePopup) {
        MonoBehaviourSingleton<AudioManager>.instance.KillMusicVolumeTween();
        // Detaches from the winner popup first, then continues with the post-win flow.
        basePopup.close -= _HandleFinishTournament;
        _AfterWinPopup();
    }

    private void _HandleLevelUpdatePopupClosed(BasePopup basePopup) {
        basePopup.close -= _HandleLevelUpdatePopupClosed;
        MonoBehaviourSingleton<NetManager>.instance.error -= _HandleNetworkError;
		MonoBehaviourSingleton<NetManager>.instance.disconnect -= _HandleNetworkError;
        _OnModeSelect();
    }

    private void _HandleClose(BasePopup popup) {
        _Cleanup();
    }

    private void _HandleNext() {
        if(finished) {
            _Cleanup();
            _ShowWinner();
        } else {
            // The cup is not finished, so the results popup closes, retry is cleared and the next
            // mode is chosen.
            _tournamentResultsPopup.Close();
            _gameSetup.retry = false;

            if (_gameSetup.gameModes != null && _gameSetup.gameModes.Count > 1) { 
                _gameSetup.showModeTitle = true;

                List<GameModeModel> modesToRemove = new List<GameModeModel>();
                _RemoveIncorrectModes(modesToRemove);

                // When the pool is exhausted it is rebuilt from the full setup list and filtered
                // again with the same exclusions.
                if(_gameModes.Count == 0) {
                    // refill
                    _gameModes = new List<GameModeModel>(_gameSetup.gameModes.ToArray());
                    _RemoveIncorrectModes(modesToRemove);
                }

                // Draws uniformly from the filtered pool using the seeded generator.
                GameModeModel gameModeModel = _gameModes[_random.Next(0, _gameModes.Count)];

                // If the same mode is drawn again, its title is not shown.
                if(gameModeModel.id == _gameSetup.gameMode.id) {
                    _gameSetup.showModeTitle = false;
                }

                // Excluded modes return to the pool, and the outgoing mode is removed before the
                // drawn one becomes current. The drawn mode stays pooled until it is itself
                // replaced.
                foreach (GameModeModel modeToRemove in modesToRemove) {
                    _gameModes.Add(modeToRemove);
                }

                _gameModes.Remove(_gameSetup.gameMode);
                _gameSetup.gameMode = gameModeModel;
            } else {
                _gameSetup.showModeTitle = false;
            }

            _OnNext();
        }
    }

    #endregion
}
