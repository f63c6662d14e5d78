/*
 * Single-player race mode: each frame it copies the time-left value into the injected game stats.
 * It starts the countdown when the only player's tower reaches the target height and stops it when
 * the tower drops back below. The target height is read from its model every frame, so changes to
 * it take effect at once.
 */
using UnityEngine;

public class SinglePlayerRaceGameModePlayController : SinglePlayerTimeGameModePlayController, IGameStatsInjectable {
    private DataModelFloat _targetHeightModel;
    private GameStats _gameStats;

    public SinglePlayerRaceGameModePlayController(DataModelFloat highestTowerModel, DataModelFloat lowestTowerModel, 
        DataModelFloat timeModel, DataModelFloat timeLeftModel, DataModelFloat targetHeightModel) : base(highestTowerModel, lowestTowerModel, timeModel, timeLeftModel) {
        _targetHeightModel = targetHeightModel;
    }

    public void SetGameStats(GameStats gameStats) {
        _gameStats = gameStats;
    }

    public override void UpdateController() {
        base.UpdateController();

        // Game stats are optional; without them only the race check runs.
        if(_gameStats != null) {
            _gameStats.timeLeft.value = _timeLeftModel.value;
        }

        // Only the first game controller is used; an empty list throws.
        AbstractGameController gameController = _gameControllers[0];
        GameModel gameModel = _gameModels[gameController.id];
        TowerHeightModel towerHeightModel = gameModel.GetDataModel<TowerHeightModel>("TOWER_HEIGHT");

        // The check runs in UpdateController rather than in the rules pass, so it is evaluated
        // every frame.
        if(towerHeightModel.value >= _targetHeightModel.value) {
            _StartCountDown(gameController);
        } else if (towerHeightModel.value < _targetHeightModel.value) {
            _StopCountDown(gameController);
        }
    }
}
