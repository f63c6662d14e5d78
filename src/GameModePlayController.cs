/*
 * Runs the play phase for several game controllers at once. Enable queues one HUD-show effect per
 * controller and starts each game. After that, every UpdateController tick and every preSpawnBrick
 * event from a registered gameplay controller reruns the _CheckGamePlayRules hook that subclasses
 * fill in. Subclasses start per-controller countdowns through _StartCountDown; each one stays in
 * _countDownEffects until it finishes or is stopped, and a finished one puts its controller into
 * _gameControllersWithCountDownFinished. Disable ranks players through _UpdateMatchRank before
 * tearing down the remaining countdowns, and Cleanup detaches the brick-spawn handlers.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using UnityEngine;

/** Class to control game mode that pits "n" players against each other */
public class GameModePlayController : AbstractGameModeController, IGamePlayControllerInjectable {
	public event Action<AbstractGameController> countDownComplete;
	public event Action<AbstractGameController> countDownStarted;
	public event Action<AbstractGameController> countDownAborted;

	protected const int _RANK_1 = 1;
	protected const int _RANK_2 = 2;

	/// <summary>
	/// Keyed by game controller with CountDownEffect values. The ordered dictionary keeps start
	/// order, so its first entry is the oldest countdown still running, and _StopCountDown moves
	/// that one into the rank-1 position.
	/// </summary>
	protected OrderedDictionary _countDownEffects = new OrderedDictionary();
	protected DataModelFloat _highestTowerModel;
    protected DataModelFloat _lowestTowerModel;
    /// <summary>
    /// Controllers whose countdown reached its end, in finishing order. Entries are only added, so
    /// _StartCountDown never gives such a controller a second countdown.
    /// </summary>
    protected List<AbstractGameController> _gameControllersWithCountDownFinished = new List<AbstractGameController>();

    private EffectRunner _effectRunner;
    private List<AbstractGamePlayController> _gamePlayControllers = new List<AbstractGamePlayController>();

	public GameModePlayController(DataModelFloat highestTowerModel, DataModelFloat lowestTowerModel) {
        _highestTowerModel = highestTowerModel;
        _lowestTowerModel = lowestTowerModel;
	}

	public override void Enable(string prevStateName, object data = null) {
		_effectRunner = new EffectRunner();

		HudShowEffect hudShowEffect = new HudShowEffect(false);
		// Each controller gets its own injected clone of the effect, and all of them run together
		// inside one ParallelEffect.
		AbstractEffect[] hudShowEffects = _CreateControllerEffects(hudShowEffect);
		_effectRunner.AddEffect(new ParallelEffect(hudShowEffects));

		foreach (AbstractGameController gameController in _gameControllers) {
			if (gameController != null) {
				gameController.StartGame();
			}
		}
	}

	public override void Disable(string nextStateName) {
		base.Disable(nextStateName);

		// _UpdateMatchRank runs while _countDownEffects still holds the unfinished countdowns;
		// clearing them first would hide them from any override that reads that dictionary.
		_UpdateMatchRank();

        // Unsubscribing first means _HandleCountDownFinish can no longer be reached from these
        // effects once the phase is disabled.
        foreach (CountDownEffect countDownEffect in _countDownEffects.Values) {
            countDownEffect.finish -= _HandleCountDownFinish;
            countDownEffect.Cleanup();
        }
        _countDownEffects.Clear();
	}

	public override void Cleanup() {
        foreach (AbstractGamePlayController gamePlayController in _gamePlayControllers) {
            gamePlayController.preSpawnBrick -= _HandlePreBrickSpawn;
        }

		base.Cleanup();
	}

	public override void UpdateController() {
        _CheckGamePlayRules();
	}

    public virtual void SetGamePlayController(AbstractGamePlayController gamePlayController) {
        _gamePlayControllers.Add(gamePlayController);
        gamePlayController.preSpawnBrick += _HandlePreBrickSpawn;
    }

    private AbstractEffect[] _CreateControllerEffects(AbstractEffect source) {
        // One slot per entry in _gameControllers, so the array index matches the controller order.
        AbstractEffect[] effects = new AbstractEffect[_gameControllers.Count];

        for (int index = 0; index < _gameControllers.Count; index++) {
            AbstractEffect effect = source.Clone();
            AbstractGameController controller = _gameControllers[index];
            InjectionUtil.InjectEffect(controller, effect);
            effects[index] = effect;
        }

        return effects;
    }

	protected bool _CountdownStarted(AbstractGameController gameController) {
		return _countDownEffects.Contains(gameController);
	}

	protected virtual void _StartCountDown(AbstractGameController gameController, bool affectMusicVolume = true, bool useControllerSounds = true) {
		// Does nothing if the controller already has a running countdown or has finished one, so
		// repeated calls from a per-frame rule check start at most one.
		if (!_countDownEffects.Contains(gameController) && !_gameControllersWithCountDownFinished.Contains(gameController)) {
			// The countdown is bound to the user that UserManager returns for this controller's
			// id.
			CountDownEffect countDownEffect = new CountDownEffect(MonoBehaviourSingleton<UserManager>.instance.GetUserByControllerId(gameController.id), affectMusicVolume, false, false, null);
			_countDownEffects[gameController] = countDownEffect;

            InjectionUtil.InjectEffect(gameController, countDownEffect);
			countDownEffect.finish += _HandleCountDownFinish;
            // The position is set before the effect is handed to the controller; this base version
            // places every new countdown at rank 1.
            _SetCountdownPosition(countDownEffect);
			gameController.AddEffect(countDownEffect);

			_OnCountDownStarted(gameController);
		}
	}

    protected virtual void _SetCountdownPosition(CountDownEffect countDownEffect) {
        countDownEffect.UpdatePosition(_RANK_1);
    }

	/// <summary>
	/// With countdownFinished false the stop counts as an abort: countDownAborted fires and, once
	/// no countdown is left, music volume is tweened back toward 1.0. A finished countdown skips
	/// both steps.
	/// </summary>
	protected void _StopCountDown(AbstractGameController gameController, bool countdownFinished=false) {
		if(_countDownEffects.Contains(gameController)) {
            CountDownEffect countDownEffect = (CountDownEffect)_countDownEffects[gameController];
            countDownEffect.finish -= _HandleCountDownFinish;
            countDownEffect.Cleanup();
			_countDownEffects.Remove(gameController);

			if (!countdownFinished) {
				_OnCountDownAborted(gameController);

				if (_countDownEffects.Count == 0) {
					MonoBehaviourSingleton<AudioManager>.instance.TweenMusicVolume(1.0f, 0.5f);
				}
			}
		}

        // After any removal, the oldest remaining countdown, if there is one, takes the rank-1
        // position.
        foreach (CountDownEffect countDownEffect in _countDownEffects.Values) {
            countDownEffect.UpdatePosition(_RANK_1);
            break; // Just need zeroth element
        }
	}

    /// <summary>
    /// Hook run every frame and before every brick spawn; empty here.
    /// </summary>
    protected virtual void _CheckGamePlayRules() {}

    /// <summary>
    /// Hook called from Disable to give players their match ranks, counting from the given rank;
    /// empty here.
    /// </summary>
    protected virtual void _UpdateMatchRank(int rank=_RANK_1) {}

    protected bool _countingDown {
        get { return _countDownEffects.Count > 0; }
    }

    protected void _OnCountDownComplete(AbstractGameController gameController) {
        if (countDownComplete != null) {
            countDownComplete(gameController);
        }
    }

    protected void _OnCountDownStarted(AbstractGameController gameController) {
        if (countDownStarted != null) {
            countDownStarted(gameController);
        }
    }

    protected void _OnCountDownAborted(AbstractGameController gameController) {
        if (countDownAborted != null) {
            countDownAborted(gameController);
        }
    }

	protected void _HandleCountDownFinish(AbstractEffect effect) {
		// Detached at once so the same effect cannot report twice; the second removal inside
		// _StopCountDown is then a no-op.
		effect.finish -= _HandleCountDownFinish;

		// Finds the controller whose stored effect is this very instance; both sides are reference
		// types, so == compares references.
		foreach (AbstractGameController gameController in _countDownEffects.Keys) {
			if (_countDownEffects[gameController] == effect) {
                if (!_gameControllersWithCountDownFinished.Contains(gameController)) {
					_gameControllersWithCountDownFinished.Add(gameController);
				}

                _OnCountDownComplete(gameController);

				// Stops with countdownFinished true, so no abort event or music change follows.
				_StopCountDown(gameController, true);
				// The break is required: _StopCountDown removes this key from _countDownEffects,
				// and advancing the Keys enumeration after that change would throw.
				break;
			}
		}
	}

    /// <summary>
    /// Reruns the rule check just before a gameplay controller spawns a brick, in addition to the
    /// per-frame check.
    /// </summary>
    private void _HandlePreBrickSpawn() {
        _CheckGamePlayRules();
    }
}
