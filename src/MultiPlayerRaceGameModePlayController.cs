/*
 * Runs the rules for a multiplayer race to a target height that falls over time. Each frame it
 * holds the target for a delay and then lowers it at a fixed rate. Each rules pass starts or stops
 * a player's countdown depending on whether their tower has reached the target. It also records
 * the camera x of the player holding the highest tower. After that it re-ranks every player by
 * tower height, and players with equal heights share a rank.
 */
using System.Collections.Generic;
using UnityEngine;

public class MultiPlayerRaceGameModePlayController : MultiPlayerGameModePlayController {
    private DataModelFloat _targetHeightModel;
    private DataModelFloat _winningPlayerXPosModel;

    /// <summary>
    /// Counted down in place each frame and never reset here.
    /// </summary>
    private float _targetHeightDecreaseDelay;
    private float _targetHeightDecreaseSpeed;

    public MultiPlayerRaceGameModePlayController(DataModelFloat winningPlayerXPosModel, DataModelFloat highestTowerModel, DataModelFloat lowestTowerModel, DropSpeedController dropSpeedController, 
        DataModelFloat targetHeightModel, float targetHeightDecreaseDelay, float targetHeightDecreaseSpeed) : base(highestTowerModel, lowestTowerModel, dropSpeedController) {
        _targetHeightModel = targetHeightModel;
        _winningPlayerXPosModel = winningPlayerXPosModel;
        _targetHeightDecreaseDelay = targetHeightDecreaseDelay;
        _targetHeightDecreaseSpeed = targetHeightDecreaseSpeed;
    }

    public override void UpdateController() {
        base.UpdateController();

        if(_targetHeightDecreaseDelay > 0) {
            _targetHeightDecreaseDelay -= Time.deltaTime;
        } else {
            // With a speed of 2 and a 0.016 s frame, the target drops by 0.032; no lower bound is
            // applied here.
            _targetHeightModel.value -= _targetHeightDecreaseSpeed * Time.deltaTime;
        }
    }

    private void _EndGame() {
        Debug.Log("Game ended");
    }

    protected override void _SetCountdownPosition(CountDownEffect countDownEffect) {
        // The first countdown effect goes to position 1 and every later one to position 2.
        if(_countDownEffects.Count == 1) {
            countDownEffect.UpdatePosition(1);
        } else {
            countDownEffect.UpdatePosition(2);
        }
    }

    protected override void _CheckGamePlayRules() {
        base._CheckGamePlayRules();

        foreach(AbstractGameController gameController in _gameControllers) {
            if(!gameController.finished) {
                GameModel gameModel = _gameModels[gameController.id];
                TowerHeightModel towerHeightModel = gameModel.GetDataModel<TowerHeightModel>("TOWER_HEIGHT");

                // A player whose tower falls back below the target has their countdown stopped, so
                // the target must still be met when the countdown completes.
                if(towerHeightModel.value >= _targetHeightModel.value) {
                    _StartCountDown(gameController, true);
                } else if(towerHeightModel.value < _targetHeightModel.value) {
                    _StopCountDown(gameController);
                }

                // This is an exact float comparison with the shared highest value. If several
                // players tie, the last matching one in controller order sets the x position.
                if(towerHeightModel.value == _highestTowerModel.value) {
                    _winningPlayerXPosModel.value = gameController.zoomableCamera.camera.transform.position.x;
                }
            }
        }

        #region Rank
        // Finished players are included, so they keep receiving ranks.
        List<GameModel> gameModels = new List<GameModel>();
        foreach(AbstractGameController gameController in _gameControllers) {
            GameModel gameModel = _gameModels[gameController.id];
            gameModels.Add(gameModel);
        }

        // This is a bubble sort into descending height. It swaps only on a strict less-than, so
        // players with equal heights keep their controller order.
        for(int pass = 0; pass < gameModels.Count; ++pass) {
            for(int i = 0; i < gameModels.Count - 1; ++i) {
                if(gameModels[i].GetDataModel<TowerHeightModel>("TOWER_HEIGHT").value < gameModels[i + 1].GetDataModel<TowerHeightModel>("TOWER_HEIGHT").value) {
                    GameModel tempGameModel = gameModels[i + 1];
                    gameModels[i + 1] = gameModels[i];
                    gameModels[i] = tempGameModel;
                }
            }
        }

        // testRank is the rank shared by the current group of equal heights, and rank counts
        // positions. Heights 10, 8, 8, 5 give ranks 1, 2, 2, 4.
        int testRank = 0;

        int rank = 1;
        // Starting from float.MaxValue makes the first player differ from it, so they get rank 1.
        float lastTowerHeight = float.MaxValue;
        for(int i = 0; i < gameModels.Count; ++i) {
            float towerHeight = gameModels[i].GetDataModel<TowerHeightModel>("TOWER_HEIGHT").value;
            if(towerHeight != lastTowerHeight) {
                testRank = rank;
            }
            lastTowerHeight = towerHeight;

            gameModels[i].GetDataModel<DataModelInt>("RANK").value = testRank;
            rank++;
        }
        #endregion
    }

    protected override void _UpdateMatchRank(int rank = 1) {
        // Ranks are first adjusted for the countdown state, then handed to the base ranking.
        rank = _UpdateMatchRankBasedOnCountDown(rank);
        base._UpdateMatchRank(rank);
    }

    protected override float _GetMatchResultValue(string id) {
        // Tower height is the value the match result is judged on.
        return _gameModels[id].GetDataModel<TowerHeightModel>("TOWER_HEIGHT").value;
    }
}
