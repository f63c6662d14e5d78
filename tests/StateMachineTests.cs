/*
 * Registers recording state controllers with the shared StateManager, changes states, and checks
 * the order of Disable and Enable calls, the data handed to Enable, and the stateChanged events,
 * including a change requested from inside an Enable.
 */
using System.Collections.Generic;
using Xunit;

/// <summary>
/// The app's state changes through StateManager.
/// </summary>
[Collection("StateManager")]
public class StateMachineTests
{
    private class RecordingState : AbstractStateController
    {
        private string _name;
        private List<string> _log;

        public RecordingState(string name, List<string> log)
        {
            _name = name;
            _log = log;
        }

        public override void Enable(string prevStateName, object data = null)
        {
            // Each entry records the state's name, the previous state and the data passed to
            // Enable.
            _log.Add(_name + " Enable " + prevStateName + " " + data);
        }

        public override void Disable(string nextStateName)
        {
            _log.Add(_name + " Disable " + nextStateName);
        }
    }

    [Fact]
    public void ChangeDisablesThenEnablesWithDataAndAChangeAskedInsideEnableLands()
    {
        var log = new List<string>();
        var changes = new List<string>();
        StateManager stateManager = Singleton<StateManager>.instance;
        stateManager.AddStateController("TEST_MENU", new RecordingState("menu", log));
        stateManager.AddStateController("GAME", new RecordingState("game", log));
        stateManager.AddStateController("RELOAD_LEVEL", new ReloadLevelStateController());
        stateManager.stateChanged += (state, prev, data) => changes.Add(prev + ">" + state);

        stateManager.ChangeState("TEST_MENU");
        stateManager.ChangeState("GAME", "setup");
        // RELOAD_LEVEL passes straight on to GAME from inside its Enable.
        stateManager.ChangeState("RELOAD_LEVEL", "setup2");

        Assert.Equal(new[] {
            "menu Disable GAME", "game Enable TEST_MENU setup",
            "game Disable RELOAD_LEVEL", "game Enable RELOAD_LEVEL setup2",
        }, log.GetRange(1, 4));
        // Only the last three changes are checked, as earlier ones may come from other tests; the
        // nested change to GAME is reported after the change to RELOAD_LEVEL.
        Assert.Equal(new[] { "TEST_MENU>GAME", "GAME>RELOAD_LEVEL", "RELOAD_LEVEL>GAME" }, changes.GetRange(changes.Count - 3, 3));
    }
}
