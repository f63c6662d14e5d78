/*
 * Adds multiplayer rules to the play phase. Each added controller's stateChange is watched, and
 * when any controller reaches the ROOF state the world curse spawner of every controller is
 * stopped. Each frame also updates the DropSpeedController. The rule check publishes the highest
 * and lowest tower among players still in play. When the phase is disabled, _UpdateMatchRank gives
 * every unranked player a rank from a sorted, overridable result value, and countdown-based
 * ranking helpers are offered for subclasses.
 */
using System;
using System.Collections.Generic;

/** Class to control multiplayer game mode that pits "n" players against each other */
public class MultiPlayerGameModePlayController : GameModePlayController {
    private DropSpeedController _dropSpeedController;

	public MultiPlayerGameModePlayController(DataModelFloat highestTowerModel, DataModelFloat lowestTowerModel, DropSpeedController dropSpeedController) : base(highestTowerModel, lowestTowerModel) {
        _dropSpeedController = dropSpeedController;
	}

	public override void Cleanup() {
		foreach (AbstractGameController gameController in _gameControllers) {
			gameController.stateChange -= _HandleGameControllerStateChange;
		}

		base.Cleanup();
	}

	public override void UpdateController() {
		base.UpdateController();

        _dropSpeedController.Update();
	}

	public override void AddGameController(AbstractGameController gameController) {
		base.AddGameController(gameController);

		gameController.stateChange += _HandleGameControllerStateChange;
	}

    protected override void _CheckGamePlayRules() {
        base._CheckGamePlayRules();

        int controllersRemaining = 0;

        foreach (AbstractGameController gameController in _gameControllers) {
            if (!gameController.finished)
                controllersRemaining++;
        }

        // Heights are tracked while at least two players remain, or in a single-controller game.
        // Example: with three controllers of which two have finished, controllersRemaining is 1,
        // so the models keep their last values. If a lone controller has finished, nothing passes
        // the inner filter and the models get float.MinValue and float.MaxValue.
        if (controllersRemaining > 1 || _gameControllers.Count == 1) {
            float highestTowerHeight = float.MinValue;
            float lowestTowerHeight = float.MaxValue;

            foreach (AbstractGameController gameController in _gameControllers) {
                if (!gameController.finished) {
                    GameModel gameModel = _gameModels[gameController.id];
                    TowerHeightModel towerHeightModel = gameModel.GetDataModel(GameModel.TOWER_HEIGHT) as TowerHeightModel;

                    if (towerHeightModel.value > highestTowerHeight) {
                        highestTowerHeight = towerHeightModel.value;
                    }

                    if (towerHeightModel.value < lowestTowerHeight) {
                        lowestTowerHeight = towerHeightModel.value;
                    }
                }
            }

            _highestTowerModel.value = highestTowerHeight;
            _lowestTowerModel.value = lowestTowerHeight;
        }
    }

    /// <summary>
    /// Players whose MATCH_RANK is still -1 are collected with their _GetMatchResultValue, sorted
    /// highest first and ranked from the given rank. Ties share one rank and the following rank is
    /// skipped. Example with rank 1 and values 5, 5, 3: the first gets 1, the second matches the
    /// last value and also gets 1, and the third gets 3 because nextRank has reached 3.
    /// </summary>
    protected override void _UpdateMatchRank(int rank=_RANK_1) {
		// Rank any remaining players
		List<GameModeMatchResultData> valueList = new List<GameModeMatchResultData>();               
		foreach (AbstractGameController gameController in _gameControllers) {
            GameModel gameModel = _gameModels[gameController.id];
            DataModelInt matchRankData = gameModel.GetDataModel<DataModelInt>(GameModel.MATCH_RANK);

			if (matchRankData.value == -1) {
                valueList.Add(new GameModeMatchResultData(gameController.id, _GetMatchResultValue(gameController.id)));
			}
		}

        valueList.Sort(delegate(GameModeMatchResultData result1, GameModeMatchResultData result2) { return _SortMatchResult(result1, result2); });
        
        int nextRank = rank;
        float lastValue = float.MinValue;
        foreach (GameModeMatchResultData matchResult in valueList) {
            if (matchResult.value != lastValue) {
                rank = nextRank;
            }

            lastValue = matchResult.value;

            GameModel gameModel = _gameModels[matchResult.id];
            DataModelInt matchRankData = gameModel.GetDataModel<DataModelInt>(GameModel.MATCH_RANK);
            matchRankData.value = rank;

            nextRank++;
        }
    }

    /// <summary>
    /// Ranks controllers whose countdown finished, in finishing order, then those still counting
    /// down, in start order, and returns the next free rank. The rank advances only when _SetRank
    /// succeeds, so a player who already holds a different rank is skipped without using up a
    /// number.
    /// </summary>
    protected int _UpdateMatchRankBasedOnCountDown(int rank=_RANK_1) {
        // The players get a rank based on how the countdowns end
        foreach (AbstractGameController gameController in _gameControllersWithCountDownFinished) {
            if (_SetRank(gameController.id, rank)) {
                rank++;
            }
        }

        foreach (AbstractGameController gameController in _countDownEffects.Keys) {
            if (_SetRank(gameController.id, rank)) {
                rank++;
            }
        }

        return rank;
    }

    protected bool _SetRank(string id, int rank) {
        GameModel gameModel = _gameModels[id];
        DataModelInt matchRankData = gameModel.GetDataModel<DataModelInt>(GameModel.MATCH_RANK);

        // Only set rank if they haven't ranked or are the same as current
        if (matchRankData.value == -1 || matchRankData.value == rank) {
            matchRankData.value = rank;
            return true;
        }

        return false;
    }

    /// <summary>
    /// Orders results by descending value for List.Sort.
    /// </summary>
    protected int _SortMatchResult(GameModeMatchResultData result1, GameModeMatchResultData result2) {
        if (result1.value > result2.value) {
            return -1;
        }
        else if (result1.value < result2.value) {
            return 1;
        }

        return 0;
    }

    /// <summary>
    /// This base value is 0 for everyone, so all unranked players tie at the starting rank.
    /// </summary>
    protected virtual float _GetMatchResultValue(string id) {
        return 0f;
    }

    private void _HandleGameControllerStateChange(string state, string previousState) {
        if (state == HomeostasisStateMachine.ROOF) {
            foreach (AbstractGameController gameController in _gameControllers) {
                gameController.StopWorldCurseSpawner();
            }
        }
    }
}
