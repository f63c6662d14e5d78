/*
 * Drives the single-player world and level select screen. On load it counts the user's medals,
 * unlocks the first world's levels and every world whose medal cost is met, and builds a level
 * display opened on the chosen world and level. After the transition in, an effect runner is
 * queued with delays, level-complete animations and world-unlock animations for progress not yet
 * shown; each is marked as seen and the user is saved. Back and select are ignored while effects
 * run, and choosing an open level fills the game setup and leaves for the game type's start state.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class SinglePlayerGameSelectStateController : AbstractMenuStateController
{
	/// <summary>
	/// Delays in seconds: the level delay comes before new level-complete animations, and the two
	/// are summed (0.8s) before world unlocks that follow level animations.
	/// </summary>
	private const float _LEVEL_UNLOCK_ANIMATION_DELAY = 0.5f;
	private const float _WORLD_UNLOCK_ANIMATION_DELAY = 0.3f;

	private GameObject _confirmButton;
	private LevelDisplay _levelDisplay;
	private TextMeshProUGUI _worldTitleFront;
	private int _medalsEarned;
	private int _totalMedals;
	private EffectRunner _effectRunner;
	/// <summary>
	/// World index, and level index within that world, that the display opens on; Enable sets them
	/// from the last played game mode, otherwise both stay 0.
	/// </summary>
	private int _selectedIndex;
	private int _selectedLevelIndex;

	public SinglePlayerGameSelectStateController(string prevStateIn) : base(prevStateIn)
	{
		_sceneName = "SinglePlayerGameModeSelect";
		_selectedIndex = 0;
		_selectedLevelIndex = 0;
	}

	#region State Controller
	protected override void _OnStateLoaded()
	{
		_effectRunner = new EffectRunner();
		base._OnStateLoaded();
		// Medals must be counted before _UnlockWorlds, which compares them with each world's medal
		// cost.
		_CalculateMedalsEarned();

		var container = GameObject.Find("UI Root/Container");
		_worldTitleFront = WBTools.FindChildByName(container, "Header/Text").GetComponent<TextMeshProUGUI>();

		var medalsText = WBTools.FindChildByName(container, "MedalsText").GetComponent<TextMeshProUGUI>();
		medalsText.text = _medalsEarned.ToString() + "/" + _totalMedals.ToString();

		// The first world is forced open and marked as seen, so it never gets a world-unlock
		// animation.
		_UnlockFirstLevels();
		Singleton<GameTypeAndModeManager>.instance.UnlockLevelsCurrentUser();
		_UnlockWorlds();

		// Reads the navigation menu's continue item, so the menu must already exist here.
		_UpdateState(_gameSetup.gameType.worlds[_selectedIndex]);

		_levelDisplay = new LevelDisplay(WBTools.FindChildByName(container, "LevelsAnchor"), _gameSetup.gameType.worlds, _gameSetup.inputs, _inputLayer);
		_levelDisplay.MoveToIndex(_selectedIndex, _selectedLevelIndex);
		_levelDisplay.select += _HandleSelected;
		_levelDisplay.highlight += _HandleHighlighted;
	}

	public override void Enable(string prevStateName, object data = null)
	{
		base.Enable(prevStateName, data);

		_StartMenuMusic();

		if (_gameSetup.gameType == null)
		{
			throw new System.Exception("GameSetupData.gameType cannot be null.");
		}

		// Get the controller from the first slot
		if (_gameSetup.inputs != null && _gameSetup.inputs.Length > 0)
		{
			_controller = _gameSetup.inputs[0];
		}

		if (_gameSetup.gameMode != null)
		{
			// When coming back from a game, the display opens on the world and level of the mode
			// just played.
			_selectedIndex = Singleton<GameTypeAndModeManager>.instance.GetWorldIndexByLevelID(_gameSetup.gameMode.id);
			_selectedLevelIndex = Singleton<GameTypeAndModeManager>.instance.GetLevelIndexByLevelID(_gameSetup.gameMode.id);
		}

		Singleton<SaveDataManager>.instance.SaveUser(MonoBehaviourSingleton<UserManager>.instance.currentUser);
	}

    protected override void _CreateNavigationMenu()
    {
        _navigationMenu.AddMenuItem(new NavigationMenuItemStruct("NAVIGATION_MENU_ITEM_RED", "NAVIGATION_BACK", _BACK), "RIGHT");
        _navigationMenu.AddMenuItem(new NavigationMenuItemStruct("NAVIGATION_MENU_ITEM_YELLOW", "NAVIGATION_START_GAME", _CONTINUE), "RIGHT");
    }

	public override void Disable(string nextStateName)
	{
		if (_levelDisplay != null)
		{
			_levelDisplay.select -= _HandleSelected;
			_levelDisplay.highlight -= _HandleHighlighted;
			_levelDisplay.Cleanup();
			_levelDisplay = null;
		}
		base.Disable(nextStateName);
	}
	#endregion
    #region Protected Methods
    protected void _UnlockFirstLevels()
	{
		// Requires worlds[0] to be a WorldModel whose game modes are all single-player modes.
		var world0 = _gameSetup.gameType.worlds[0] as WorldModel;
		world0.progressModel.seenUnlocked = true;
		for(int i = 0; i < world0.gameModes.Count; ++i)
		{
			var gameMode = world0.gameModes[i] as AbstractSinglePlayerGameModeModel;
			if(gameMode.progressModel.state.value == "LOCKED")
			{
				gameMode.UnlockLevel();
			}
		}
	}

	protected bool _AddFinishLevelAnimations()
	{
		var needsDelay = false;
		var levels = new List<AbstractSinglePlayerGameModeModel>();
		// Only worlds the medals can pay for, or all of them with the debug flag, are checked. A
		// level counts once: its seenState is set to COMPLETED here, so its animation is not
		// queued again.
		foreach (WorldModel worldModel in _gameSetup.gameType.worlds)
		{
			if(_medalsEarned >= worldModel.medalCost || Settings.debug.allTrialsUnlocked)
			{
				for(int i = 0; i < worldModel.gameModes.Count; ++i)
				{
					var levelModel = worldModel.gameModes[i] as AbstractSinglePlayerGameModeModel;
					var currentState = levelModel.progressModel.state.value;
					var seenState = levelModel.progressModel.seenState;
					if(currentState == "COMPLETED" && seenState != currentState)
					{
						levelModel.progressModel.seenState = currentState;
						levels.Add(levelModel);
						needsDelay = true;
					}
				}
			}
		}

		// One delay goes before the whole batch. With three new completions the queue is the
		// delay, then three effects where only the third unlocks and shows a medal.
		var index = 0;
		if(needsDelay)
		{
			_effectRunner.AddEffect(new DelayEffect(_LEVEL_UNLOCK_ANIMATION_DELAY));
		}
		foreach (AbstractSinglePlayerGameModeModel levelModel in levels)
		{
			var isLast = index == levels.Count - 1;
			var doUnlock = isLast;
			var doShowMedal = isLast;
			var effect = new AnimateLevelCompleteEffect(_levelDisplay, levelModel.parentWorld, levelModel, doUnlock, doShowMedal);
			// Needs at least one input in the game setup; the effect is tied to the user of the
			// first controller.
			effect.SetUser(MonoBehaviourSingleton<UserManager>.instance.GetUserByControllerId(_gameSetup.inputs[0]));
			_effectRunner.AddEffect(effect);
			needsDelay = true;
			++index;
		}
		// True when anything was queued, which tells _AddWorldUnlockAnimations to wait 0.8s first.
		return needsDelay;
	}

	protected bool _AddWorldUnlockAnimations(bool addInitialDelay)
	{
		if (addInitialDelay)
		{
			_effectRunner.AddEffect(new DelayEffect(_WORLD_UNLOCK_ANIMATION_DELAY + _LEVEL_UNLOCK_ANIMATION_DELAY));
		}

		var needsDelay = false;
		// A world gets its animation once: it must be unlocked but not yet seenUnlocked, and is
		// then flagged so later visits skip it.
		foreach (WorldModel worldModel in _gameSetup.gameType.worlds)
		{
			if (worldModel.unlocked && !worldModel.progressModel.seenUnlocked)
			{
				worldModel.progressModel.seenUnlocked = true;
				_effectRunner.AddEffect(new ShowWorldUnlockEffect(_levelDisplay, worldModel));
				needsDelay = true;
			}
		}
		return needsDelay;
	}

	protected void _CalculateMedalsEarned()
	{
		_medalsEarned = Singleton<GameTypeAndModeManager>.instance.GetMedalCountCurrentUser();
		_totalMedals = Singleton<GameTypeAndModeManager>.instance.GetNumMedals();
	}

	protected override void _GoBack()
	{
		// Leaving is blocked while queued animations still run.
		if(!_effectRunner.busy)
		{
			new AudioEffect("SFX_MENU_CANCEL").Start();
			_LeaveState(_prevState);
		}
	}

	protected void _UnlockWorlds()
	{
		foreach (var model in _gameSetup.gameType.worlds)
		{
			var world = model as WorldModel;
			if (world != null)
			{
				if (_medalsEarned >= world.medalCost || Settings.debug.allTrialsUnlocked)
				{
					world.unlocked = true;
				}
			}
		}
	}
    #endregion

    #region Event Handlers
    private void _UpdateState(SelectModel worldSelectModel)
	{
		// Throws InvalidCastException if the highlighted model is not a WorldModel.
		var worldModel = (WorldModel)(object)worldSelectModel;
		var vars = new Dictionary<string, string>();
		vars.Add("{worldName}", worldModel.name);

		_worldTitleFront.text = Singleton<LanguageManager>.instance.GetById("STATE_TITLE_WORLD_NAME_" + worldModel.name, vars);

		var continueButton = _navigationMenu.GetItem(_CONTINUE);
		// Start game is offered only for unlocked worlds.
		continueButton.SetActive(worldModel.unlocked);
	}

	protected override void _TransitionInFinished()
	{
		base._TransitionInFinished();

		// Animations are queued once the transition has finished. Input is held off only when
		// world unlocks were queued, and _HandleUpdate gives it back once the runner is idle.
		var hasDelay = _AddFinishLevelAnimations();
		if (_AddWorldUnlockAnimations(hasDelay))
		{
			_levelDisplay.enableInput = false;
		}

		// Saved after the seen flags change, so the same animations are not queued on the next
		// visit.
		Singleton<SaveDataManager>.instance.SaveUser(MonoBehaviourSingleton<UserManager>.instance.currentUser);
	}

	private void _Select(SelectModel gameModeModel, WorldModel worldModel, string controllerId)
	{
		// Selection is ignored while animations run.
		if (_effectRunner.busy) { return; }

		var gameMode = gameModeModel as AbstractSinglePlayerGameModeModel;
		if (Settings.debug.allTrialsUnlocked || (gameMode != null
			&& gameMode.progressModel != null
			&& gameMode.progressModel.state.value != "LOCKED"))
		{
			_gameSetup.gameMode = gameMode;
			_gameSetup.world = worldModel;
			// The game gets only the one controller that made the selection.
			_gameSetup.inputs = new string[] { controllerId };
			new MusicStopEffect(null).Start();
			// The stinger name follows the mode type: PUZZLE unless the mode is a race or survival
			// mode, e.g. RACE_SFX_START_STINGER.
			var modeString = "PUZZLE";
			if (_gameSetup.gameMode is SinglePlayerRaceGameModeModel)
			{
				modeString = "RACE";
			}
			else if (_gameSetup.gameMode is SinglePlayerSurvivalGameModeModel)
			{
				modeString = "SURVIVAL";
			}
			new MusicPlayEffect(modeString + "_SFX_START_STINGER").Start();
			// Unsubscribed before leaving, so a further select event from the display is not
			// handled.
			_levelDisplay.select -= _HandleSelected;
			_LeaveState(_gameSetup.gameType.startState, _gameSetup);
		}
	}

	protected override void _HandleAction(string actionId, float value)
	{
		base._HandleAction(actionId, value);

		if (actionId == "CONTINUENAVIGATION_MENU_INPUT" && value > 0)
		{
			_Select(_levelDisplay.GetSelectedLevel(), (WorldModel)(object)_levelDisplay.GetSelectedWorld(), _controller);
		}
	}

	protected override void _HandleUpdate()
	{
		base._HandleUpdate();
		_effectRunner.Update();
		// Once input is off, it stays off until the effect runner is no longer busy.
		if(!_levelDisplay.enableInput)
		{
			_levelDisplay.enableInput = !_effectRunner.busy;
		}
	}

	protected void _HandleSelected(SelectModel gameModeModel, WorldModel worldModel, string controllerId)
	{
		// The controller id from the event is replaced by the screen's own controller.
		_Select(gameModeModel, worldModel, _controller);
	}

	private void _HandlePopupClosed(BasePopup popup)
	{
		popup.close -= _HandlePopupClosed;
		popup.Cleanup();
	}

	private void _HandleHighlighted(SelectModel worldModel)
	{
		AbstractBricksStateController.PlayMenuSelectSound();
		_UpdateState(worldModel);
	}
	#endregion
}
