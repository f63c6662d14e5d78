/*
 * Ends each local multiplayer match with one end-game popup that offers next, retry, quit and mode
 * select. Each choice tears the popup down and then raises the matching flow event.
 */
using System.Collections.Generic;
using UnityEngine;

public class SingleLocalMatchFlowController : AbstractMultiplayerGameTypeFlowController {

    protected EndGamePopup _endGamePopup;
    public SingleLocalMatchFlowController() {
        
    }

    private void _CleanupEndGamePopup() {
        if (_endGamePopup != null) {
            _endGamePopup.next -= _HandleNext;
            _endGamePopup.quit -= _HandleQuit;
            _endGamePopup.retry -= _HandleRetry;
            _endGamePopup.modeSelect -= _HandleModeSelect;
            
            _endGamePopup.Cleanup();
            _endGamePopup = null;
        }
    }

    public override void ShowEndFlow(List<AbstractGameController> gameControllers) {
        finished = true;

        // Next is offered only when the setup has more than one mode; gameModes must be non-null
        // at this point.
        bool moreLevels = _gameSetup.gameModes.Count > 1;
        
        _endGamePopup = new EndGamePopup(_inputs, moreLevels, true, true, true);
        _endGamePopup.quitLabel = "END_GAME_POPUP_QUIT_LOCAL_MULTIPLAYER";
        _endGamePopup.nextLabel = "END_GAME_POPUP_NEXT_LOCAL_MULTIPLAYER";
        _endGamePopup.retryLabel = "END_GAME_POPUP_REMATCH";
        _endGamePopup.next += _HandleNext;
        _endGamePopup.quit += _HandleQuit;
        _endGamePopup.retry += _HandleRetry;
        _endGamePopup.modeSelect += _HandleModeSelect;

        _endGamePopup.Open();
    }

    private void _HandleModeSelect() {
        _CleanupEndGamePopup();

        _OnModeSelect();
    }

    private void _HandleRetry() {
        // Retry clears finished and sets the setup's retry flag before raising retry.
        finished = false;
        _gameSetup.retry = true;
        
        _CleanupEndGamePopup();

        _OnRetry();
    }

    private void _HandleQuit() {
        _CleanupEndGamePopup();

        _OnQuit();
    }

    private void _HandleNext() {
        finished = false;
        _CleanupEndGamePopup();
        _gameSetup.retry = false;
        
        if(_gameSetup.gameModes != null && _gameSetup.gameModes.Count > 1) {
            // Draws with Unity's Random from a copy of the mode list without the current mode. The
            // current mode cannot be picked again unless it appears in the list more than once.
            List<GameModeModel> gameModes = new List<GameModeModel>(_gameSetup.gameModes.ToArray());
            gameModes.Remove(_gameSetup.gameMode);
            _gameSetup.gameMode = gameModes[Random.Range(0, gameModes.Count)];
        }
        _OnNext();
    }
    
}
