/// <summary>
/// Each frame of the end phase, records the greatest and smallest TOWER_HEIGHT value across all
/// game controllers, finished or not, into the two shared height models.
/// </summary>
public class MultiPlayerGameModeEndController : GameModeEndController {
    private DataModelFloat _highestTowerModel;
    private DataModelFloat _lowestTowerModel;

	public MultiPlayerGameModeEndController(DataModelFloat highestTowerModel, DataModelFloat lowestTowerModel) {
        _highestTowerModel = highestTowerModel;
        _lowestTowerModel = lowestTowerModel;
	}

	public override void UpdateController() {
		// With no controllers the loop never runs, and the models receive float.MinValue and
		// float.MaxValue.
		float highestTowerHeight = float.MinValue;
        float lowestTowerHeight = float.MaxValue;

		foreach (AbstractGameController gameController in _gameControllers) {
            GameModel gameModel = _gameModels[gameController.id];
            TowerHeightModel towerHeightModel = gameModel.GetDataModel(GameModel.TOWER_HEIGHT) as TowerHeightModel;

            if (towerHeightModel.value > highestTowerHeight) {
				highestTowerHeight = towerHeightModel.value;
			}

            if (towerHeightModel.value < lowestTowerHeight) {
                lowestTowerHeight = towerHeightModel.value;
            }
		}

        _highestTowerModel.value = highestTowerHeight;
        _lowestTowerModel.value = lowestTowerHeight;
	}
}
