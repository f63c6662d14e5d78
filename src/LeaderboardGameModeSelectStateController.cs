/*
 * Runs the leaderboard menu screen: a one-column list of the worlds of the
 * "SINGLE_PLAYER_LEADERBOARD" game type, a leaderboard panel for the highlighted world, and
 * next/previous controls that step through leaderboard types. _OnStateLoaded builds the list and
 * preselects the world whose first game mode equals the setup's current mode. Each highlight
 * reloads that mode's leaderboard group into _leaderboards and shows the view indexed by
 * _currentView. Views are built on first use and cached in _leaderBoardViews until Disable or
 * Cleanup tears them down. Confirming a world stores its first game mode in _gameSetup and leaves
 * for the "GAME" state.
 */
using UnityEngine;
using System.Collections.Generic;

public class LeaderboardGameModeSelectStateController : AbstractMenuStateController
{
	private ListSelectComponent _listComponent;
	/// <summary>
	/// Cache of built views keyed by leaderboard id plus view type; null after Disable or Cleanup.
	/// </summary>
	private Dictionary<string, LeaderboardView> _leaderBoardViews;
	private LeaderboardView _currentLeaderboardView;
	private List<Leaderboard> _leaderboards;
	private MouseEventHandler _nextMouseEventHandler;
	private MouseEventHandler _previousMouseEventHandler;
	/// <summary>
	/// Serves both as the kind of view shown and as the index into _leaderboards. It is kept across
	/// world changes, so switching worlds keeps the same tab, and _UpdateCurrentLeaderboardView
	/// wraps it back into range.
	/// </summary>
	private LeaderboardType _currentView = LeaderboardType.WEEKLY;

	public LeaderboardGameModeSelectStateController(string prevStateIn) : base(prevStateIn)
	{
		_sceneName = "LeaderboardGameModeSelect";
	}

	public override void Cleanup()
	{
		base.Cleanup();

		if (_listComponent != null)
		{
			_listComponent.highlight -= _HandleGameModeHighlight;
			_listComponent.select -= _HandleGameModeSelect;
			_listComponent.Cleanup();
			_listComponent = null;
		}

		if (_leaderBoardViews != null)
		{
			foreach (LeaderboardView lb in _leaderBoardViews.Values)
			{
				lb.Cleanup();
			}

			_leaderBoardViews = null;
		}
	}

	public override void Enable(string prevStateName, object data)
	{
		base.Enable(prevStateName, data);

		_StartMenuMusic();

		// Only the first input becomes _controller; with no inputs the inherited value is left
		// untouched.
		if (_gameSetup.inputs != null && _gameSetup.inputs.Length > 0)
		{
			_controller = _gameSetup.inputs[0];
		}
	}

	public override void Disable(string nextStateName)
	{
		// Views are cleaned and dropped here as well as in Cleanup; nulling the field stops
		// Cleanup from cleaning them a second time.
		if (_leaderBoardViews != null)
		{
			foreach (LeaderboardView lb in _leaderBoardViews.Values)
			{
				lb.Cleanup();
			}

			_leaderBoardViews = null;
		}

		if (_previousMouseEventHandler != null)
		{
			_previousMouseEventHandler.click -= _HandlePreviousClicked;
		}

		if (_nextMouseEventHandler != null)
		{
			_nextMouseEventHandler.click -= _HandleNextClicked;
		}

		base.Disable(nextStateName);
	}

	public override void UpdateController()
	{
		base.UpdateController();

		// Only the view on screen is ticked; cached views that are hidden get no update.
		if (_currentLeaderboardView != null)
		{
			_currentLeaderboardView.Update();
		}
	}

	protected override void _OnStateLoaded()
	{
		base._OnStateLoaded();

		// The cache must exist before _listComponent.Select below, because the highlight that
		// Select raises ends in _UpdateCurrentLeaderboardView, which reads and fills this
		// dictionary.
		_leaderBoardViews = new Dictionary<string, LeaderboardView>();

		GameTypeModel gameTypeModel = Singleton<GameTypeAndModeManager>.instance.GetGameTypeModelByType("SINGLE_PLAYER_LEADERBOARD");

		int startingIndex = 0;

		// Looks for the world whose first game mode is the setup's current one; if none matches,
		// the list starts on index 0.
		for (int i = 0; i < gameTypeModel.worlds.Count; i++)
		{
			WorldModel worldModel = (WorldModel)gameTypeModel.worlds[i];

			if (_gameSetup.gameMode == worldModel.gameModes[0])
			{
				startingIndex = i;
				break;
			}
		}

		// handleOwnInput is false, so the list reads no input itself and moves only through the
		// Move calls in _HandleAction and through mouse events. int.MaxValue items per column
		// keeps every world in one column, with rows 200 apart.
		_listComponent = new ListSelectComponent(gameTypeModel.worlds, GameObject.Find("ButtonContainer"), Vector3.zero, typeof(LeaderboardModeItemRenderer), false, int.MaxValue, 200, 200);
		// Handlers are attached after construction, so the constructor's initial selection raises
		// nothing here; the Select call below is what first loads a leaderboard.
		_listComponent.highlight += _HandleGameModeHighlight;
		_listComponent.select += _HandleGameModeSelect;

		_listComponent.Select(startingIndex);

		_UpdateSelectedMode();

		_backgroundController.SetBackgroundsFactory(_gameSetup.gameMode.menuBackgroundFactory);

		// The on-screen next/previous buttons are created only when the setup has inputs.
		if (_gameSetup.inputs != null && _gameSetup.inputs.Length > 0)
		{
			// Next and Previous Buttons
			InputViewProfile viewProfile = Singleton<InputViewManager>.instance.currentProfile;
			GameObject backButtonHolder = GameObject.Find("ButtonRight");
			GameObject forwardButtonHolder = GameObject.Find("ButtonLeft");

			// The next button takes the position and parent of the "ButtonRight" holder, and the
			// previous button those of "ButtonLeft"; both holders are destroyed once their places
			// are copied.
			GameObject nextButton = Singleton<ResourceManager>.instance.InstantiateByName(viewProfile.leaderboardNextButton, backButtonHolder.transform.localPosition, backButtonHolder.transform.parent.gameObject);
			_nextMouseEventHandler = nextButton.AddComponent<MouseEventHandler>();
			_nextMouseEventHandler.click += _HandleNextClicked;

			GameObject previousButton = Singleton<ResourceManager>.instance.InstantiateByName(viewProfile.leaderboardPreviousButton, forwardButtonHolder.transform.localPosition, forwardButtonHolder.transform.parent.gameObject);
			_previousMouseEventHandler = previousButton.AddComponent<MouseEventHandler>();
			_previousMouseEventHandler.click += _HandlePreviousClicked;

			Object.Destroy(backButtonHolder);
			Object.Destroy(forwardButtonHolder);
		}
	}

	protected override void _CreateNavigationMenu()
	{
		// Both items sit on the right; _CONTINUE, suffixed with an input id, is what _HandleAction
		// matches to start the game.
		_navigationMenu.AddMenuItem(new NavigationMenuItemStruct(
			"NAVIGATION_MENU_ITEM_RED",
			"NAVIGATION_BACK",
			_BACK),
			"RIGHT");

		_navigationMenu.AddMenuItem(new NavigationMenuItemStruct(
			"NAVIGATION_MENU_ITEM_YELLOW",
			"NAVIGATION_START_GAME",
			_CONTINUE),
			"RIGHT");
	}

	/// <summary>
	/// Applies the selected world: sets its first game mode's menu background, loads its
	/// leaderboard group, duplicates entry 0 into index 1 and refreshes the view.
	/// _HandleGameModeHighlight does the same for a highlighted world.
	/// </summary>
	private void _UpdateSelectedMode()
	{
		WorldModel worldModel = (WorldModel)_listComponent.selected;
		GameModeModel gameModeModel = (GameModeModel)worldModel.gameModes[0];

		_backgroundController.SetBackgroundsFactory(gameModeModel.menuBackgroundFactory);

		_leaderboards = Singleton<LeaderboardManager>.instance.GetLeaderboardsGroup(gameModeModel.id);

		// Insert a friends leaderboard copy in the 2nd place (doing this in-code so we don't lose the order or inherited values from global in the config)
		_leaderboards.Insert(1, _leaderboards[0]);

		_UpdateCurrentLeaderboardView();
	}

	/// <summary>
	/// Wraps _currentView into the range of _leaderboards, hides the old view, then shows the view
	/// for the current leaderboard and type, building and caching it on first use. Going past the
	/// last index jumps to GLOBAL and going below zero jumps to MONTHLY; the ++ and -- in
	/// _HandleAction and the click handlers rely on this wrap.
	/// </summary>
	private void _UpdateCurrentLeaderboardView()
	{
		// The enum value doubles as a list index, so comparing it with the cast count catches a
		// step past the end.
		if (_currentView >= (LeaderboardType)_leaderboards.Count)
		{
			_currentView = LeaderboardType.GLOBAL;
		}
		else if (_currentView < 0)
		{
			_currentView = LeaderboardType.MONTHLY;
		}

		// The previous view is disabled even when it is the one about to be shown, so re-showing
		// the same view goes through Disable and then Enable.
		if (_currentLeaderboardView != null)
		{
			_currentLeaderboardView.Disable();
		}

		Leaderboard leaderboard = _leaderboards[(int)_currentView];
		// The type is part of the key because entries 0 and 1 of _leaderboards are the same
		// Leaderboard object; with the id alone, both types would share one view.
		string key = leaderboard.id + "_" + _currentView.ToString();

		if (!_leaderBoardViews.ContainsKey(key))
		{
			string leaderboardTitle = string.Empty;

			// A type not listed here leaves the title empty.
			switch (_currentView)
			{
				case LeaderboardType.GLOBAL:
					leaderboardTitle = Singleton<LanguageManager>.instance.GetById("LEADERBOARD_GLOBAL_TITLE");
					break;
				case LeaderboardType.FRIENDS:
					leaderboardTitle = Singleton<LanguageManager>.instance.GetById("LEADERBOARD_FRIENDS_TITLE");
					break;
				case LeaderboardType.MONTHLY:
					leaderboardTitle = Singleton<LanguageManager>.instance.GetById("LEADERBOARD_MONTHLY_TITLE");
					break;
				case LeaderboardType.WEEKLY:
					leaderboardTitle = Singleton<LanguageManager>.instance.GetById("LEADERBOARD_WEEKLY_TITLE");
					break;
			}

			_leaderBoardViews.Add(key, new LeaderboardView(GameObject.Find("Container/Leaderboard"), leaderboard, _currentView, leaderboardTitle));
		}

		_currentLeaderboardView = _leaderBoardViews[key];
		_currentLeaderboardView.Enable();
	}

	/// <summary>
	/// Stops the current music, plays a start stinger named after the world type, stores the
	/// world's first game mode in _gameSetup, and hands the setup to the "GAME" state.
	/// </summary>
	private void _StartGame()
	{
		new MusicStopEffect(null, true).Start();

		WorldModel worldModel = (WorldModel)_listComponent.selected;

		// Play start music
		new MusicPlayEffect(worldModel.type + "_SFX_START_STINGER", null, 1f, true, 0f, false).Start();

		_gameSetup.gameMode = (GameModeModel)worldModel.gameModes[0];

		_LeaveState("GAME", _gameSetup);
	}

	/// <summary>
	/// Runs whenever the list selection changes, including the Select call in _OnStateLoaded. It
	/// mirrors _UpdateSelectedMode but reads the world from the event argument.
	/// </summary>
	private void _HandleGameModeHighlight(SelectModel selectModel)
	{
		WorldModel worldModel = (WorldModel)selectModel;
		GameModeModel gameModeModel = (GameModeModel)worldModel.gameModes[0];

		_backgroundController.SetBackgroundsFactory(gameModeModel.menuBackgroundFactory);

		_leaderboards = Singleton<LeaderboardManager>.instance.GetLeaderboardsGroup(gameModeModel.id);

		// Insert a friends leaderboard copy in the 2nd place (doing this in-code so we don't lose the order or inherited values from global in the config)
		_leaderboards.Insert(1, _leaderboards[0]);

		_UpdateCurrentLeaderboardView();
	}

	private void _HandleGameModeSelect(SelectModel model, string controllerId)
	{
		// Only an allowed controller starts the game by selecting an item; mouse clicks arrive
		// with the id "KEYBOARD".
		if (_CheckControllerAllowed(controllerId))
		{
			_StartGame();
		}
	}

	protected override void _HandleAction(string actionId, float value)
	{
		base._HandleAction(actionId, value);

		// Each input id of the setup is tried in turn. UP and DOWN are compared bare, while
		// _CONTINUE, NEXT, RIGHT, PREVIOUS and LEFT must carry the input id, e.g. "NEXT" with id
		// "1" gives "NEXT1". Only positive values count.
		foreach (string inputStr in _gameSetup.inputs)
		{
			if (_CheckControllerAllowed(inputStr) && actionId == "UP" && value > 0f)
			{
				// Moving by -1 goes up, and _Select wraps from the first world to the last.
				_listComponent.Move(new Vector2(0f, -1f));
			}
			if (_CheckControllerAllowed(inputStr) && actionId == "DOWN" && value > 0f)
			{
				_listComponent.Move(new Vector2(0f, 1f));
			}

			if (_CheckControllerAllowed(inputStr) && actionId == _CONTINUE + inputStr && value > 0f)
			{
				_StartGame();
			}

			if (_CheckControllerAllowed(inputStr) && (actionId == "NEXT" + inputStr || actionId == "RIGHT" + inputStr))
			{
				if (value > 0f)
				{
					// The increment may leave the enum out of range; _UpdateCurrentLeaderboardView
					// wraps it.
					_currentView++;
					_UpdateCurrentLeaderboardView();
				}
			}
			if (_CheckControllerAllowed(inputStr) && (actionId == "PREVIOUS" + inputStr || actionId == "LEFT" + inputStr))
			{
				if (value > 0f)
				{
					_currentView--;
					_UpdateCurrentLeaderboardView();
				}
			}
		}
	}

	private void _HandlePopupClosed(BasePopup popup)
	{
		popup.close -= _HandlePopupClosed;
		popup.Cleanup();
	}

	/// <summary>
	/// Mouse path for stepping back through leaderboard types, with the same wrap as the PREVIOUS
	/// action.
	/// </summary>
	private void _HandlePreviousClicked()
	{
		AbstractBricksStateController.PlayMenuSelectSound();

		_currentView--;
		_UpdateCurrentLeaderboardView();
	}

	private void _HandleNextClicked()
	{
		AbstractBricksStateController.PlayMenuSelectSound();

		_currentView++;
		_UpdateCurrentLeaderboardView();
	}
}
