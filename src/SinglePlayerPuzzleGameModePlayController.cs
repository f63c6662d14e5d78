/*
 * Single-player puzzle mode. The player wins by stacking the target number of bricks and holding
 * the tower still, and a loss of all health or any zapped brick ends the game at once. Each frame
 * the tower counts as stable only if no brick moves faster than _STABLE_VELOCITY, and stable time
 * builds up until a brick moves or a new brick is placed. Enable binds to the first game
 * controller and caches its models before the base Enable runs. SetTower must have supplied the
 * tower before the first update.
 */
using System.Collections.Generic;
using UnityEngine;

public class SinglePlayerPuzzleGameModePlayController : SinglePlayerGameModePlayController, ITowerInjectable {
    private const int _BRICK_COUNT_OFFSET = 2;

    /// <summary>
    /// The tower must stay stable for longer than this many seconds before the win countdown can
    /// start.
    /// </summary>
    private const float _STABLE_TIME = 0.3f;
    private const float _STABLE_VELOCITY = 0.5f;

    private int _targetBrickCount;
    private List<HealthController> _healthControllers;
    private AbstractGameController _gameController;
    private Tower _tower;

    /// <summary>
    /// Seconds the tower has been continuously stable; it is reset on Enable, on any fast brick and
    /// on each brick placement.
    /// </summary>
    private float _stableTime;
    private DataModelInt _brickCountModel;
    private DataModelInt _bricksZappedModel;
    private DataModelInt _healthModel;

    public SinglePlayerPuzzleGameModePlayController(DataModelFloat timeModel, DataModelFloat highestTowerModel, DataModelFloat lowestTowerModel, 
        int targetBrickCount, List<HealthController> healthControllers) : base(timeModel, highestTowerModel, lowestTowerModel) {

        _targetBrickCount = targetBrickCount;
        _healthControllers = healthControllers;
    }

    public override void Enable(string prevStateName, object data = null) {
			new MusicPlayEffect("MUSIC_PUZZLE", "MUSIC").Start();

        _stableTime = 0;
        // The first game controller is assumed to exist; an empty list throws.
        _gameController = _gameControllers[0];
        _gameController.brickPlaced += _HandleBrickPlaced;
        InjectionUtil.Inject(_gameController, this);

        GameModel gameModel = _gameModels[_gameController.id];
        _brickCountModel = gameModel.GetDataModel<DataModelInt>("BRICK_COUNT");
        _bricksZappedModel = gameModel.GetDataModel<DataModelInt>("BRICKS_ZAPPED");
        _healthModel = gameModel.GetDataModel<DataModelInt>("HEALTH");

        // The base Enable runs only after the handler is hooked and the models are cached.
        base.Enable(prevStateName, data);
    }

    public override void Disable(string nextStateName) {
        base.Disable(nextStateName);

        if(_gameController != null) {
            // The null check covers a Disable that comes without a prior Enable.
            _gameController.brickPlaced -= _HandleBrickPlaced;
        }
    }

    public override void UpdateController() {
        base.UpdateController();

        bool towerStable = true;

        // _tower is dereferenced without a check, so SetTower must have run first.
        List<TowerPart> towerParts = _tower.towerParts;
        foreach(TowerPart towerPart in towerParts) {
            if(towerPart is Brick) {
                Brick brick = (Brick)towerPart;

                // A single brick over 0.5 marks the whole tower unstable; for example, one brick
                // moving at 0.6 resets the stable time.
                if(brick.velocity.magnitude > _STABLE_VELOCITY) {
                    towerStable = false;
                    break;
                }
            }
        }

        if(towerStable) {
            _stableTime += Time.deltaTime;
        } else {
            _stableTime = 0;
        }

        foreach(HealthController healthController in _healthControllers) {
            healthController.Update();
        }
    }

    public void SetTower(Tower tower) {
        _tower = tower;
    }

    protected override void _CheckGamePlayRules() {
        base._CheckGamePlayRules();

        // Losing all health, or any zapped brick, completes the countdown at once, without the
        // timed countdown.
        if(_healthModel.value == 0 || _bricksZappedModel.value > 0) {
            _OnCountDownComplete(_gameController);
        } else if(_stableTime > _STABLE_TIME && _brickCountModel.value >= _targetBrickCount) {
            // Brick spawning is stopped only for a LocalGameController before the win countdown
            // starts.
            if(_gameController is LocalGameController) {
                (_gameController as LocalGameController).DisableBrickSpawning();
            }
            _StartCountDown(_gameController, true, false);
        }
    }

    private void _HandleBrickPlaced(Brick obj) {
        // Placing a brick restarts the stability timer, so the target cannot be met while bricks
        // are still being added.
        _stableTime = 0;
    }
}
