/*
 * Adds a timer and a brick-zap trigger to the multiplayer play phase. Each frame advances elapsed
 * time and the 0-to-1 progress model. The rule check publishes the widest tower and starts a
 * countdown for any unfinished player who has zapped a brick. Final ranks come from brick count,
 * so more bricks ranks higher.
 */
using System.Collections.Generic;
using UnityEngine;

/** Class to control multiplayer puzzle game mode that pits "n" players against each other */
public class MultiPlayerPuzzleGameModePlayController : MultiPlayerGameModePlayController {
    private DataModelFloat _widestTowerModel;

	private float _time;
	private DataModelFloat _timeModel;
    private DataModelFloat _progressModel;
    private List<AbstractGameController> _gameControllersInCountDown = new List<AbstractGameController>();

	public MultiPlayerPuzzleGameModePlayController(float time, DataModelFloat timeModel, DataModelFloat progressModel, DataModelFloat widestTowerModel, DataModelFloat highestTowerModel, DataModelFloat lowestTowerModel, DropSpeedController dropSpeedController) : base(highestTowerModel, lowestTowerModel, dropSpeedController) {
		_time = time;
		_timeModel = timeModel;
        _progressModel = progressModel;
        _widestTowerModel = widestTowerModel;
	}

	public override void UpdateController() {
		base.UpdateController();

		// Example: with _time 60 and 30 seconds elapsed, progress is 0.5, and it is capped at 1.0
		// from 60 seconds on. A _time of zero or less leaves the time model alone and sets
		// progress to 1.0.
		if (_time > 0) {
			_timeModel.value += Time.deltaTime;
			_progressModel.value = Mathf.Min(1.0f, _timeModel.value / _time);
		}
		else {
			_progressModel.value = 1.0f;
		}
	}

    protected override void _CheckGamePlayRules() {
        base._CheckGamePlayRules();

        // The widest width is taken over every controller, including finished ones.
        float towerWidth = float.MinValue;

        foreach (AbstractGameController gameController in _gameControllers) {
            float controllerTowerWidth =  gameController.gameModel.GetDataModel<DataModelFloat>(GameModel.TOWER_WIDTH).value;

            if (controllerTowerWidth > towerWidth) {
                towerWidth = controllerTowerWidth;
            }

            if (!gameController.finished) {
                GameModel gameModel = _gameModels[gameController.id];
                float bricksZapped = gameModel.GetDataModel<DataModelInt>(GameModel.BRICKS_ZAPPED).value;

                if (bricksZapped > 0) {
                    // Once a player zaps a brick, local brick spawning is turned off and a
                    // countdown starts without lowering the music. The controller stays in this
                    // list, so this happens only once for it.
                    if (!_gameControllersInCountDown.Contains(gameController)) {
                        if (gameController is LocalGameController) {
                            LocalGameController localGameController = (LocalGameController)gameController;
                            localGameController.DisableBrickSpawning();
                        }

                        _StartCountDown(gameController, false, false);
                        _gameControllersInCountDown.Add(gameController);
                    }
                }
            }
        }

        _widestTowerModel.value = towerWidth;
    }

    protected override float _GetMatchResultValue(string id) {
        return _gameModels[id].GetDataModel<DataModelInt>(GameModel.BRICK_COUNT).value;
    }
}
