/*
 * Adds to the base flow a stored game setup, input ids, a finished flag and four events: next,
 * retry, quit and mode select. Subclasses raise these through the protected _On helpers, and each
 * helper does nothing when no listener is attached.
 */
using System;
using UnityEngine;

public abstract class AbstractMultiplayerGameTypeFlowController : AbstractGameTypeFlowController, IGameSetupDataInjecatble, IInputsInjectable {

    public event Action next;
    public event Action retry;
    public event Action quit;
    public event Action modeSelect;

    protected GameSetupData _gameSetup;
    protected string[] _inputs;
    /// <summary>
    /// Starts false; only subclasses change it.
    /// </summary>
    public bool finished { get; protected set; }

    public AbstractMultiplayerGameTypeFlowController() {
        finished = false;
    }

    public virtual void SetGameSetupData(GameSetupData gameSetup) {
        _gameSetup = gameSetup;
    }

    public void SetInputs(string[] inputs) {
        _inputs = inputs;
    }

    protected void _OnNext() {
        if(next != null) {
            next();
        }
    }

    protected void _OnRetry() {
        if(retry != null) {
            retry();
        }
    }

    protected void _OnQuit() {
        if(quit != null) {
            quit();
        }
    }

    protected void _OnModeSelect() {
        if(modeSelect != null) {
            modeSelect();
        }
    }
    
}
