/*
 * Runs the rules for a multiplayer survival match, where a player's countdown starts once they
 * have used the target number of bricks. Every added game controller is subscribed to curse
 * activation and deactivation events, and Cleanup removes those handlers. The handlers forward the
 * events to the injected survival backgrounds and foregrounds. Health controllers are ticked every
 * frame after the base update.
 */
using System.Collections.Generic;

using UnityEngine;

public class MultiPlayerSurvivalGameModePlayController : MultiPlayerGameModePlayController, IBackgroundsInjectable {
    private List<HealthController> _healthControllers;
    private int _targetBricks;

    private AbstractBackground[] _backgrounds;

    public MultiPlayerSurvivalGameModePlayController(int targetBricks, DataModelFloat highestTowerModel, DataModelFloat lowestTowerModel, DropSpeedController dropSpeedController, List<HealthController> healthControllers) : base(highestTowerModel, lowestTowerModel, dropSpeedController) {
        _healthControllers = healthControllers;
        _targetBricks = targetBricks;
    }

    public override void Cleanup() {
        foreach(AbstractGameController gameController in _gameControllers) {
            // Removes the handlers added in AddGameController before the base cleanup runs.
            gameController.cursesActivated -= _HandleCursesActivated;
            gameController.cursesDeactivated -= _HandleCursesDeactivated;
        }

        base.Cleanup();
    }

    public override void UpdateController() {
        base.UpdateController();

        foreach(HealthController healthController in _healthControllers) {
            healthController.Update();
        }
    }

    public override void AddGameController(AbstractGameController gameController) {
        base.AddGameController(gameController);

        gameController.cursesActivated += _HandleCursesActivated;
        gameController.cursesDeactivated += _HandleCursesDeactivated;
    }

    public void SetBackgrounds(AbstractBackground[] backgrounds) {
        // Only the array reference is kept. The curse handlers iterate it, so it must be set
        // before any curse event fires, or the loop hits null.
        _backgrounds = backgrounds;
    }

    protected override void _CheckGamePlayRules() {
        base._CheckGamePlayRules();

        foreach(AbstractGameController gameController in _gameControllers) {
            if(!gameController.finished) {
                GameModel gameModel = _gameModels[gameController.id];
                DataModelInt bricksUsedModel = gameModel.GetDataModel<DataModelInt>("BRICKS_USED");

                // Unlike race mode, there is no branch here that stops the countdown once it has
                // started.
                if(bricksUsedModel.value >= _targetBricks) {
                    _StartCountDown(gameController, true);
                }
            }
        }
    }

    protected override void _UpdateMatchRank(int rank = 1) {
        rank = _UpdateMatchRankBasedOnCountDown(rank);
        base._UpdateMatchRank(rank);
    }

    protected override float _GetMatchResultValue(string id) {
        // The int brick count is widened to float for the match result.
        return _gameModels[id].GetDataModel<DataModelInt>("BRICKS_USED").value;
    }

    protected void _HandleCursesActivated(int waveNumber) {
        foreach(AbstractBackground background in _backgrounds) {
            // A SurvivalBackground only switches curse mode on, while a SurvivalForeground is also
            // given the wave number.
            if(background is SurvivalBackground) {
                (background as SurvivalBackground).ActivateCurseMode();
            } else if(background is SurvivalForeground) {
                (background as SurvivalForeground).WaveActivated(waveNumber);
            }
        }
    }

    protected void _HandleCursesDeactivated() {
        foreach(AbstractBackground background in _backgrounds) {
            // Only SurvivalBackground reacts to deactivation; foregrounds are left unchanged.
            if(background is SurvivalBackground) {
                (background as SurvivalBackground).DeactivateCurseMode();
            }
        }
    }
}
