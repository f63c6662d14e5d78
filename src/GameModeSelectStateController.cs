/*
 * Mode-select menu with side-by-side scroll panels: world, difficulty and, when the state data
 * allows it, cup. _currentPanelIndex says which panel takes input, and only that panel is enabled.
 * Moving the index one past the last panel runs _DoSelection, which reads each panel's value and
 * calls _Continue to finish the game setup and leave for the game type's start state. Previous
 * picks are restored from ModeSelectStats and saved back to it, and the menu background follows
 * the chosen world and difficulty.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameModeSelectStateController : AbstractMenuStateController
{
	public GameModeSelectStateController(string prevStateIn)
		: base(prevStateIn)
	{
		_sceneName = "ModeSelect";
		// Placeholders; _OnStateLoaded replaces these with the saved indices.
		_selectedModeIndex = 0;
		_selectedDifficultyIndex = 0;
		_selectedCupIndex = 0;
	}

	/// <summary>
	/// Horizontal distance in UI units between panel centres.
	/// </summary>
	private const float _PANEL_SPACING = 540f;

	private ScrollPanelComponent _difficultyScrollPanel;
	private ScrollPanelComponent _modeScrollPanel;
	private ScrollPanelComponent _cupScrollPanel;
	
	private DifficultyModel _selectedDifficulty;
	private WorldModel _selectedMode;
	private GameTypeFlowModel _selectedCup;

	/// <summary>
	/// Panel taking input: 0 world, 1 difficulty, 2 cup. A value equal to _panels.Count means all
	/// picks are confirmed.
	/// </summary>
	private int _currentPanelIndex;

	private List<ScrollPanelComponent> _panels;

	private GameModeSelectStateData _modeSelectStateData;

	private int _selectedDifficultyIndex;
	private int _selectedModeIndex;
	private int _selectedCupIndex;

	private ModeSelectStats _modeSelectStats;

	/// <summary>
	/// Reads _modeSelectStats and _modeSelectStateData, which Enable sets only when it is given a
	/// GameModeSelectStateData.
	/// </summary>
	protected override void _OnStateLoaded()
	{
		base._OnStateLoaded();

		_selectedDifficultyIndex = _modeSelectStats.selectedDifficulty;
		_selectedModeIndex = _modeSelectStats.selectedMode;
		_selectedCupIndex = _modeSelectStats.selectedCup;

		List<SelectModel> modes = new List<SelectModel>();
		modes.AddRange(_gameSetup.gameType.worlds);
		// ANY sits after the real worlds, so index worlds.Count means any world.
		modes.Add(WorldModel.ANY);

		List<string> controllers = new List<string>(_gameSetup.inputs);

		// A saved index outside the real worlds, such as the ANY slot, falls back to world 0 for
		// the starting background.
		int selectedModeIndex = _selectedModeIndex < _gameSetup.gameType.worlds.Count ? _selectedModeIndex : 0;
		WorldModel selectedWorld = _gameSetup.gameType.worlds[selectedModeIndex] as WorldModel;
		// The first game mode of that world supplies the initial background.
		GameModeModel selectedGameMode = selectedWorld.gameModes[0] as GameModeModel;
		_backgroundController.SetBackgroundsFactory(selectedGameMode.menuBackgroundFactory);

		// Difficulties come from all worlds when the saved mode is the ANY slot; otherwise they
		// come from the fallback world picked above.
		List<SelectModel> difficulties = _GetDifficultiesForWorld(_selectedModeIndex == _gameSetup.gameType.worlds.Count ? WorldModel.ANY : selectedWorld);

		_panels = new List<ScrollPanelComponent>();

		List<GameObject> panels = new List<GameObject>();
		GameObject go;
		GameObject parentGameObject = GameObject.Find("UI Root/Container/Content");

		go =  Singleton<ResourceManager>.instance.InstantiateByName("MODE_SELECT_PANEL", Vector3.zero, parentGameObject);
		panels.Add(go);

		_modeScrollPanel = new ScrollPanelComponent(go, modes, typeof(ModeScrollPanelItemRenderer), Singleton<InputActionManager>.instance.inputLayer, _selectedModeIndex, controllers);
		_modeScrollPanel.mouseOver += _HandleModeMouseOver;
		_modeScrollPanel.selected += _HandleModeSelected;
		_modeScrollPanel.change += _HandleModeChanged;
		_panels.Add(_modeScrollPanel);



		go = Singleton<ResourceManager>.instance.InstantiateByName("MODE_SELECT_PANEL", Vector3.zero, parentGameObject);
		panels.Add(go);

		_difficultyScrollPanel = new ScrollPanelComponent(go, difficulties, typeof(DifficultyScollPanelItemRenderer), Singleton<InputActionManager>.instance.inputLayer, _selectedDifficultyIndex, controllers);
		_difficultyScrollPanel.mouseOver += _HandleDifficultyMouseOver;
		_difficultyScrollPanel.selected += _HandleDifficultySelected;
		_difficultyScrollPanel.change += _HandleDifficultyChanged;
		_panels.Add(_difficultyScrollPanel);

		List<SelectModel> gameTypeFlows = new List<SelectModel>();

		// Only flows marked selectable are offered as cups.
		foreach (GameTypeFlowModel flow in Singleton<GameTypeAndModeManager>.instance.gameTypeFlows)
		{
			if (flow.selectable)
			{
				gameTypeFlows.Add(flow);
			}
		}

		if (_modeSelectStateData.allowCup)
		{
			go = Singleton<ResourceManager>.instance.InstantiateByName("MODE_SELECT_PANEL", Vector3.zero, parentGameObject);
			panels.Add(go);

			_cupScrollPanel = new ScrollPanelComponent(go, gameTypeFlows, typeof(CupScrollPanelItemRenderer), Singleton<InputActionManager>.instance.inputLayer, _selectedCupIndex, controllers);
			_cupScrollPanel.selected += _HandleCupSelected;
			_cupScrollPanel.change += _HandleCupChanged;
			_cupScrollPanel.mouseOver += _HandleCupMouseOver;
			_panels.Add(_cupScrollPanel);
		}

		// Centres the row of panels on x = 0. With three panels the first is at -(2 * 540 / 2) =
		// -540, giving -540, 0 and 540; with two, -270 and 270.
		for (int i = 0; i < panels.Count; i++)
		{
			GameObject x = panels[i];
			float posX =  - ((panels.Count - 1) * _PANEL_SPACING / 2f) + (i * _PANEL_SPACING);
			x.GetComponent<RectTransform>().anchoredPosition = new Vector2(posX, 0);
		}

		if (!MonoBehaviourSingleton<AudioManager>.instance.musicPlaying)
		{
			new MusicPlayEffect("MUSIC_MENU_2", "MUSIC", 1, true).Start();
		}

		// With _currentPanelIndex reset to 0 in Enable, this enables only the first panel,
		// silently, and sets the continue label.
		_Update(null, false);

		_UpdateBackground();
	}

	public override void Enable(string prevStateName, object data = null)
	{
		_currentPanelIndex = 0;

		// When given GameModeSelectStateData, the base state receives the wrapped game setup;
		// other data is passed through as it is.
		if (data is GameModeSelectStateData)
		{
			_modeSelectStateData = (GameModeSelectStateData)data;
			_modeSelectStats = _modeSelectStateData.modeSelectStats;
			base.Enable(prevStateName, _modeSelectStateData.gameSetupData);
		}
		else
		{
			base.Enable(prevStateName, data);
		}

		_controller = _gameSetup.inputs[0];
		_StartMenuMusic();

		// Sets the previous state to the online or the local player-select screen, matching the
		// game type.
		if (_gameSetup.gameType.type == "MULTIPLAYER_ONLINE")
		{
			_prevState = "ONLINE_PLAYER_SELECT";
		}
		else 
		{
			_prevState = "PLAYER_SELECT";
		}
	}

	public override void Disable(string nextStateName)
	{
		// Each panel is detached, cleaned up and nulled; the cup panel exists only when cups were
		// allowed, hence the null checks.
		if (_difficultyScrollPanel != null)
		{
			_difficultyScrollPanel.mouseOver -= _HandleDifficultyMouseOver;
			_difficultyScrollPanel.selected -= _HandleDifficultySelected;
			_difficultyScrollPanel.change -= _HandleDifficultyChanged;
			_difficultyScrollPanel.Cleanup();
			_difficultyScrollPanel = null;
		}

		if (_modeScrollPanel != null)
		{
			_modeScrollPanel.mouseOver -= _HandleModeMouseOver;
			_modeScrollPanel.selected -= _HandleModeSelected;
			_modeScrollPanel.change -= _HandleModeChanged;
			_modeScrollPanel.Cleanup();
			_modeScrollPanel = null;
		}

		if (_cupScrollPanel != null)
		{
			_cupScrollPanel.selected -= _HandleCupSelected;
			_cupScrollPanel.change -= _HandleCupChanged;
			_cupScrollPanel.mouseOver -= _HandleCupMouseOver;
			_cupScrollPanel.Cleanup();
			_cupScrollPanel = null;
		}

		_selectedDifficulty = null;
		_selectedMode = null;

		base.Disable(nextStateName);
	}

	/// <summary>
	/// Builds one DifficultyModel per distinct game-mode type, keeping first-seen order, then
	/// appends DifficultyModel.ANY. For the ANY world it scans all worlds and leaves explanation
	/// ids null. Example: mode types A, B, A give A, B, ANY.
	/// </summary>
	private List<SelectModel> _GetDifficultiesForWorld(WorldModel world)
	{
		List<SelectModel> allGameModes = new List<SelectModel>();
		List<SelectModel> uniqueDifficulties = new List<SelectModel>();
		if (world.type == "ANY")
		{
			foreach (WorldModel w in _gameSetup.gameType.worlds)
			{
				allGameModes.AddRange(w.gameModes);
			}
		}
		else
		{
			allGameModes.AddRange(world.gameModes);
		}

		foreach (GameModeModel gm in allGameModes)
		{
			bool add = true;
			foreach (SelectModel uniqueDifficulty in uniqueDifficulties)
			{
				if (uniqueDifficulty.id == gm.type)
				{
					add = false;
					break;
				}
			}

			if (add)
			{
				string explanationId = null;
				if (world.type != "ANY")
				{
					explanationId = gm.explanationId;
				}

				uniqueDifficulties.Add(new DifficultyModel(explanationId, gm.type));
			}
		}

		uniqueDifficulties.Add(DifficultyModel.ANY);

		return uniqueDifficulties;
	}

	#region List Update

	/// <summary>
	/// Once the index has passed the last panel the picks are confirmed; otherwise only the panel
	/// at the index is enabled, and the select sound plays if some panel became enabled by this
	/// call.
	/// </summary>
	private void _Update(string controllerId = null, bool playSoundSelect = true)
	{
		if (_currentPanelIndex == _panels.Count)
		{
			_DoSelection(controllerId);
			return;
		}

		bool play = false;

		for (int i = 0; i < _panels.Count; i++)
		{
			ScrollPanelComponent panel = _panels[i];
			bool wasEnabled = panel.enabled;

			panel.enabled = i == _currentPanelIndex;

			if (!wasEnabled && panel.enabled)
			{
				play = true;
			}
		}

		if (playSoundSelect && play)
		{
			AbstractBricksStateController.PlayMenuSelectSound();
		}

		// On the last panel the continue item names the next step: continue for online games,
		// start game otherwise.
		if (_currentPanelIndex == _panels.Count - 1)
		{
            if (_gameSetup.gameType.type == "MULTIPLAYER_ONLINE")
            {
                _navigationMenu.GetItem(_CONTINUE).languageId = "NAVIGATION_CONTINUE";
            }
            else
            {
                _navigationMenu.GetItem(_CONTINUE).languageId = "NAVIGATION_START_GAME";
            }
		}
		else
		{
			_navigationMenu.GetItem(_CONTINUE).languageId = "NAVIGATION_NEXT";
		}
	}

	/// <summary>
	/// The background changes only when the world and difficulty pick out exactly one game mode
	/// that has a menu background factory; otherwise the current one stays.
	/// </summary>
	private void _UpdateBackground()
	{
		WorldModel selectedMode = _modeScrollPanel.selectedValue as WorldModel;
		DifficultyModel selectedDifficulty = _difficultyScrollPanel.selectedValue as DifficultyModel;

		List<GameModeModel> gameModes = _gameSetup.gameType.GetGameModesForWorld(selectedMode, selectedDifficulty.id);
		if (gameModes.Count == 1)
		{
			if (gameModes[0].menuBackgroundFactory != null)
			{
				_backgroundController.SetBackgroundsFactory(gameModes[0].menuBackgroundFactory);
			}
		}
	}

	/// <summary>
	/// Works from _selectedMode, _selectedDifficulty and _selectedCup as set by _DoSelection.
	/// </summary>
	private void _Continue(WorldModel selectedWorld, SelectModel difficulty)
	{
		//multiple game modes with the same type and world type selected will be chosen at random
		_gameSetup.gameModes = _gameSetup.gameType.GetGameModesForWorld(_selectedMode, _selectedDifficulty.id);
		// Random.Range with ints excludes the upper bound, so the index falls within 0 to Count -
		// 1; at least one matching mode is needed.
		_gameSetup.gameMode = _gameSetup.gameModes[Random.Range(0, _gameSetup.gameModes.Count)];
		_gameSetup.world = _gameSetup.gameMode.parentWorld;

		//The values from the menu that are selected.
		_gameSetup.selectedWorld = _selectedMode.type;
		_gameSetup.selectedType = _selectedDifficulty.id;

		if (_modeSelectStateData.allowCup)
		{
			//generate the random seed that all the random choices in the level will be based on.
			_gameSetup.randomSeed = Random.Range(0, 10000000);
			_gameSetup.gameTypeFlowModel = _selectedCup;
		}
		else
		{
			// Without cups the flow is the quick-match flow.
			_gameSetup.gameTypeFlowModel = Singleton<GameTypeAndModeManager>.instance.GetGameTypeFlowModelById("QUICK_MATCH");
		}

		Debug.Log("_gameSetup.gameTypeFlowModel: " + _gameSetup.gameTypeFlowModel.id);

		_gameSetup.gameTypeFlow = _gameSetup.gameTypeFlowModel.factory.CreateController(_gameSetup.gameType.type);

		// Menu music stops, then a start stinger named after the chosen world's type plays.
		MusicStopEffect mse = new MusicStopEffect(null, true);
		mse.Start();

		MusicPlayEffect mpe = new MusicPlayEffect(_gameSetup.world.type + "_SFX_START_STINGER", null, 1, true, 0f, false);
		mpe.Start();

		// Panels are disabled so no more input reaches them while the state is left.
		_modeScrollPanel.enabled = false;
		_difficultyScrollPanel.enabled = false;
		if (_modeSelectStateData.allowCup)
		{
			_cupScrollPanel.enabled = false;
		}

		// Indices, not models, are saved so the next visit can restore the same picks; the cup
		// index changes only when cups are offered.
		_modeSelectStats.selectedMode = _selectedModeIndex;
		_modeSelectStats.selectedDifficulty = _selectedDifficultyIndex;
		if (_modeSelectStateData.allowCup)
		{
			_modeSelectStats.selectedCup = _selectedCupIndex;
		}

		Singleton<SaveDataManager>.instance.SaveUser(MonoBehaviourSingleton<UserManager>.instance.currentUser);

		_LeaveState(_gameSetup.gameType.startState, _gameSetup);
	}

	#endregion

	#region Handlers

	private void _HandleModeMouseOver()
	{
		_currentPanelIndex = 0;
		_Update();
	}

	private void _HandleDifficultyMouseOver()
	{
		_currentPanelIndex = 1;
		_Update();
	}

	private void _HandleCupMouseOver()
	{
		_currentPanelIndex = 2;
		_Update();
	}

	#endregion

	#region Input

	/// <summary>
	/// BACK has no controller suffix; it steps back one panel, or leaves the state from the first.
	/// CONTINUE from _controller can push the index to _panels.Count, which triggers selection.
	/// LEFT and RIGHT from any input stop at the last panel, so they never confirm.
	/// </summary>
	protected override void _HandleAction(string actionId, float value)
	{
		if (actionId == _BACK && value > 0)
		{
			if (_currentPanelIndex > 0)
			{
				_currentPanelIndex--;
				_Update();
			}
			else
			{
				_GoBack();
			}
		}

		if (actionId == _CONTINUE + _controller && value > 0)
		{
			if (_currentPanelIndex < _panels.Count)
			{
				_currentPanelIndex++;
			}

			_Update(_controller);
		}

		foreach (string controller in _gameSetup.inputs)
		{
			if (actionId == "LEFT" + controller && value > 0)
			{
				if (_currentPanelIndex > 0)
				{
					_currentPanelIndex--;
				}

				_Update();
			}

			if (actionId == "RIGHT" + controller && value > 0)
			{
				if (_currentPanelIndex < _panels.Count - 1)
				{
					_currentPanelIndex++;
				}

				_Update();
			}
		}
	}

	/// <summary>
	/// Reads all panel values before the controller check; if _CheckControllerAllowed refuses, the
	/// indices are not stored and _Continue is not called.
	/// </summary>
	private void _DoSelection(string controllerId)
	{
		_selectedDifficulty = (DifficultyModel)_difficultyScrollPanel.selectedValue;
		_selectedMode = (WorldModel)_modeScrollPanel.selectedValue;
		if (_modeSelectStateData.allowCup)
		{
			_selectedCup = (GameTypeFlowModel)_cupScrollPanel.selectedValue;
		}

		if (!_CheckControllerAllowed(controllerId))
		{
			return;
		}

		_selectedModeIndex = _modeScrollPanel.selectedIndex;
		_selectedDifficultyIndex = _difficultyScrollPanel.selectedIndex;
		if (_modeSelectStateData.allowCup)
		{
			_selectedCupIndex = _cupScrollPanel.selectedIndex;
		}

		_Continue(_selectedMode, _selectedDifficulty);
	}

	#endregion

	/// <summary>
	/// Detaches itself before cleaning up the popup so it runs once per popup.
	/// </summary>
	private void _HandlePopupClosed(BasePopup popup)
	{
		popup.close -= _HandlePopupClosed;
		popup.Cleanup();
	}

	#region Panel Events

	/// <summary>
	/// Confirming an item moves to the next panel; on the last panel that reaches _panels.Count and
	/// starts the game with the confirming controller's id.
	/// </summary>
	private void _HandleModeSelected(SelectModel obj, int index, string controllerId)
	{
		_currentPanelIndex++;
		_Update(controllerId);
	}

	private void _HandleDifficultyChanged(SelectModel obj, int selectedIndex)
	{
		AbstractBricksStateController.PlayMenuSelectSound();
		_UpdateBackground();
	}

	private void _HandleDifficultySelected(SelectModel obj, int index, string controllerId)
	{
		_currentPanelIndex++;
		_Update(controllerId);
	}

	/// <summary>
	/// Changing world rebuilds the difficulty list, since the distinct types differ per world, then
	/// refreshes the background.
	/// </summary>
	private void _HandleModeChanged(SelectModel obj, int selectedIndex)
	{
		AbstractBricksStateController.PlayMenuSelectSound();

		WorldModel selectedMode = _modeScrollPanel.selectedValue as WorldModel;
		_difficultyScrollPanel.SetItems(_GetDifficultiesForWorld(selectedMode));

		_UpdateBackground();
	}

	private void _HandleCupSelected(SelectModel obj, int selectedIndex, string controllerId)
	{
		_currentPanelIndex++;
		_Update(controllerId);
	}

	/// <summary>
	/// Cup changes only play the sound; the cup does not affect the background.
	/// </summary>
	private void _HandleCupChanged(SelectModel obj, int selectedIndex)
	{
		AbstractBricksStateController.PlayMenuSelectSound();
	}

	#endregion
}
