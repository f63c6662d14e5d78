/*
 * Base for single-player play modes: it adds elapsed frame time to the time model whenever no
 * countdown is running. It mirrors the first player's tower height into both the highest and
 * lowest tower models, and it exposes a fail event that subclasses raise through _OnFail.
 */
using UnityEngine;

public class SinglePlayerGameModePlayController : GameModePlayController {
    private DataModelFloat _timeModel;

    public event System.Action fail;

    public SinglePlayerGameModePlayController(DataModelFloat timeModel, DataModelFloat highestTowerModel, DataModelFloat lowestTowerModel) : 
	base(highestTowerModel, lowestTowerModel) {
        _timeModel = timeModel;
    }

    public override void UpdateController() {
        base.UpdateController();

        // The clock pauses while a countdown runs and resumes if the countdown stops.
        if(!_countingDown) {
				_timeModel.value += Time.deltaTime;
        }
    }

    protected override void _CheckGamePlayRules() {
        base._CheckGamePlayRules();

        GameModel gameModel = _gameModels[_gameControllers[0].id];
        TowerHeightModel towerHeightModel = gameModel.GetDataModel("TOWER_HEIGHT") as TowerHeightModel;

        _highestTowerModel.value = towerHeightModel.value;
        _lowestTowerModel.value = towerHeightModel.value;
    }

    protected void _OnFail() {
        // The check avoids a null invocation when nothing has subscribed.
        if(fail != null) {
            fail();
        }
    }
}
