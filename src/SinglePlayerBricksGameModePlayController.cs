/*
 * Single-player bricks mode: it starts ambience and survival music on Enable and ticks health
 * controllers every frame. It also starts the countdown once the only player has used the
 * configured total of bricks.
 */
using System.Collections.Generic;

public class SinglePlayerBricksGameModePlayController : SinglePlayerGameModePlayController {
    private List<HealthController> _healthControllers;

    private int _totalBricks;

    public SinglePlayerBricksGameModePlayController(int totalBricks, DataModelFloat timeModel, DataModelFloat highestTowerModel, DataModelFloat lowestTowerModel, List<HealthController> healthControllers) : 
	base(timeModel, highestTowerModel, lowestTowerModel) {
        _healthControllers = healthControllers;
        _totalBricks = totalBricks;
    }

    public override void Enable(string prevStateName, object data) {
        base.Enable(prevStateName, data);
			// These start at once when Enable runs; they are not queued on an effect runner.
			new MusicPlayEffect("AMBIENCE_GHOSTS", "AMBIENT").Start();
			new MusicPlayEffect("MUSIC_SURVIVAL", "MUSIC").Start();
    }

    public override void UpdateController() {
        base.UpdateController();

        foreach(HealthController healthController in _healthControllers) {
            healthController.Update();
        }
    }

    protected override void _CheckGamePlayRules() {
        base._CheckGamePlayRules();

        // Only the first game controller is used; an empty list throws.
        GameModel gameModel = _gameModels[_gameControllers[0].id];
        TowerHeightModel towerHeightModel = gameModel.GetDataModel("TOWER_HEIGHT") as TowerHeightModel;

        // With a single tower, the highest and lowest values are both that tower's height.
        _highestTowerModel.value = towerHeightModel.value;
        _lowestTowerModel.value = towerHeightModel.value;

        AbstractGameController gameController = _gameControllers[0];

        gameModel = _gameModels[gameController.id];
        DataModelInt bricksUsedModel = gameModel.GetDataModel<DataModelInt>("BRICKS_USED");

        // There is no branch that stops the countdown once it has started.
        if(bricksUsedModel.value >= _totalBricks) {
            _StartCountDown(gameController);
        }
    }
}
