/*
 * Runs a match played only by AI: the constructor sets up a local spawner and a default spell
 * caster, then builds numberOfInstances boards with ids AI 0, AI 1 and so on, each driven by an
 * AutoBuild AI and given a brick pack. The mode starts directly in PLAY. The input layer replaces
 * pausing with a CONTINUE action that first sends all boards to BASK and then switches the game to
 * START.
 */
using System;
using UnityEngine;

public class AutoBuildGameTypeController : AbstractGameTypeController {

    protected InputActionLayer _inputLayer;
    /// <summary>
    /// Set by the first CONTINUE (the base Update clears _finishGame, which would bask again).
    /// </summary>
    private bool _basked;

    public AutoBuildGameTypeController(GameSetupData gameSetup, int numberOfInstances, AbstractGameMode gameMode) : base( gameSetup, gameMode, null) {
		// Throws for zero or negative counts.
		if (numberOfInstances < 1) {
			throw new Exception("numberOfInstances should be at least 1");
		}

        // The spawner and spell caster are set before any board is built, because
        // _SetupGameController uses both.
        _SetWorldObjectSpawner(new LocalWorldObjectSpawner());

        _spellCaster = new DefaultSpellCaster();

		// Brick packs cycle through the list: packs {X, Y} with three boards give X, Y, X. Without
		// packs, every board uses _DEFAULT_PACK.
		int brickPackIndex = 0;
        for (int i = 0; i < numberOfInstances; i++) {
            string brickPack = "_DEFAULT_PACK";
			if (gameSetup.brickPacks != null && gameSetup.brickPacks.Length > 0) {
				if (gameSetup.brickPacks.Length <= brickPackIndex) {
					brickPackIndex = 0;
				}
                brickPack = gameSetup.brickPacks[brickPackIndex++];
            }

            // The loop index is used as the board index and as the wizard id.
            _SetupGameController(i, numberOfInstances, "AI " + i, i, brickPack);
        }
        _gameMode.Setup();

    }

    public override void Cleanup() {
        base.Cleanup();

        if(_inputLayer != null)
        {
            _inputLayer.action-= _HandleAction;
        }
    }

    public override void StartGame() {
        base.StartGame();
		_inputLayer = Singleton<InputActionManager>.instance.inputLayer;
    }

    protected override AbstractGameController _CreateGameController(string id){
        AbstractAIBehavior behavior = new AutoBuildAIBehavior();
        return new AutoBuildGameController(id, behavior);
    }

    protected override string _GetStartState() {
        return "PLAY";
    }

	/// <summary>
	/// This override is also what the base constructor subscribed, so PAUSE actions never pause
	/// this match. The first CONTINUE sends boards to BASK; each later CONTINUE changes
	/// StateManager to START.
	/// </summary>
	protected override void _HandleAction(string actionId, float value) {
		if (actionId == "CONTINUE" && value > 0) {
			if (!_basked) {
				foreach (AbstractGameController gameController in _gameControllers.Values) {
					gameController.GoToBask(new float[]{0}, new string[]{"AUTOBUILD"});
				}
				_basked = true;
			}else{
				Singleton<StateManager>.instance.ChangeState("START", new string[]{"AUTOBUILD"});
			}
		}
	}

}
