/*
 * Extends the base match with a multiplayer flow: during Init, the flow controller's next, retry,
 * quit and modeSelect events are hooked to handlers that start the black-screen fade. Each of
 * those handlers then raises the matching event once the fade completes. FixedUpdate is forwarded
 * to every board, and Cleanup removes this class's subscriptions before running the base cleanup.
 */
using DG.Tweening;

public class AbstractMultiplayerGameTypeController : AbstractGameTypeController {

	public AbstractMultiplayerGameTypeController(GameSetupData gameSetup, AbstractGameMode gameMode, AbstractGameTypeFlowController gameTypeFlow = null) : base( gameSetup, gameMode, gameTypeFlow) {}

	public override void Cleanup() {
		if (_gameMode != null) {
			_gameMode.gameEnd -= this._HandleGameEnded;
			_gameMode.gameModeEnd -= this._HandleGameWon;
		}

		if (_gameTypeFlow != null && _gameTypeFlow is AbstractMultiplayerGameTypeFlowController) {
			AbstractMultiplayerGameTypeFlowController gameTypeFlow = (_gameTypeFlow as AbstractMultiplayerGameTypeFlowController);
			gameTypeFlow.next -= this._HandleNext;
			gameTypeFlow.retry -= this._HandleRetry;
			gameTypeFlow.quit -= this._HandleQuit;
			gameTypeFlow.modeSelect -= this._HandleModeSelect;
		}

		base.Cleanup();
	}

	public override void FixedUpdate() {
		base.FixedUpdate();
		if (_gameControllers != null) {
			foreach (AbstractGameController gameController in _gameControllers.Values) {
				if (gameController != null) {
					gameController.FixedUpdate();
				}
			}
		}
	}

	/// <summary>
	/// Subscriptions are made here, during Init, only when the flow controller is a multiplayer
	/// flow.
	/// </summary>
	protected override void _SetupGameTypeFlow() {
		base._SetupGameTypeFlow();
		if (_gameTypeFlow is AbstractMultiplayerGameTypeFlowController) {
			AbstractMultiplayerGameTypeFlowController gameTypeFlow = (_gameTypeFlow as AbstractMultiplayerGameTypeFlowController);
			gameTypeFlow.next += this._HandleNext;
			gameTypeFlow.retry += this._HandleRetry;
			gameTypeFlow.quit += this._HandleQuit;
			gameTypeFlow.modeSelect += this._HandleModeSelect;
		}
	}

	protected virtual void _HandleModeSelect() {
		// Treated the same as quitting from the pause menu: music stops and a fade begins.
		_HandleQuitGame();
	}

	protected void _HandleRetry()
	{
		// Once the fade completes, Update calls _OnRetry, which raises retry.
		_ExitGameScreen(_OnRetry);
	}

	protected void _HandleQuit()
	{
		_ExitGameScreen(_OnGameQuit);
	}

	protected virtual void _HandleNext() {
		_ExitGameScreen(_OnNext);
	}
}
