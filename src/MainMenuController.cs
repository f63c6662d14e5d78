/*
 * Runs the main menu state. After the scene loads it wraps seven named buttons in MainMenuItem
 * objects and moves one highlighted index through them from directional input or mouse hover. A
 * continue action or click acts on the highlighted entry: it opens a popup, opens the store, or
 * leaves the state with a GameSetupData for the chosen mode. Choosing online may start an
 * asynchronous online check. While that check runs, _CheckPreStateChange holds the state change,
 * and _HandleOnlineChecked applies the result once the outgoing transition has finished.
 */
using UnityEngine;
using System.Collections.Generic;

public class MainMenuController : AbstractMenuStateController
{
	/// <summary>
	/// Static, so it lasts across controller instances. Only the first load that finds no music
	/// playing gets the first menu track, and later loads get the second.
	/// </summary>
	private static bool _FIRST_RUN = true;

	/// <summary>
	/// Indices into _items. They follow the order of the _CreateMenuItem calls in _OnStateLoaded,
	/// so changing either one without the other breaks navigation and the actions in _Continue.
	/// </summary>
	private const int _LOCAL = 0;
	private const int _SINGLE_PLAYER = 1;
	private const int _ONLINE = 2;
	private const int _SHOP = 3;
	private const int _HELP = 4;
	private const int _SETTINGS = 5;
	private const int _QUIT = 6;

	private int _selectedIndex;
	/// <summary>
	/// Index held before the last move. Vertical moves out of Quit use it to return to the side the
	/// cursor came from.
	/// </summary>
	private int _prevSelectedIndex;
	private List<MainMenuItem> _items;

	MainMenuItem _selectedItem;

	/// <summary>
	/// Suffixes matched against continue actions in _HandleAction. The first is also the only input
	/// given to the auto build setup.
	/// </summary>
	private string[] _controllerIds;

	private ExplanationOverviewPopup _explanationPopup;
	private MessagePopup _messagePopup;
	private ConfirmPopup _confirmPopup;

	/// <summary>
	/// Online check state. It is set in _CheckOnlineAllowed, filled in by _HandleOnlineChecked and
	/// read by _CheckPreStateChange.
	/// </summary>
	private bool _checkingOnline;
	private bool _onlineChecked;
	private bool _onlineAllowed;

	public MainMenuController(string prevStateName) : base(prevStateName)
	{
		_sceneName = "MainMenu";
		_controllerIds = new string[]{"CONTROLLER_1", "CONTROLLER_2",
			"CONTROLLER_3", "CONTROLLER_4", "KEYBOARD"};
	}

	public override void Enable(string prevStateName, object data = null)
	{
		base.Enable(prevStateName, data);
		InputViewManager.instance.autoUpdate = true;
		_controller = "KEYBOARD";
		_StartMenuMusic();
	}

	public override void Disable(string nextStateName)
	{
		// Each item drops its mouse handler subscriptions and each open popup is detached and
		// cleaned up before the base class disables the state.
		_selectedItem = null;

		if(_items != null)
		{
			foreach(MainMenuItem item in _items)
			{
				item.Cleanup();
			}
		}
		_items = null;
		_CleanupExplanationPopup();
		_CleanupMessagePopup();
		_CleanupConfirmPopup();
		base.Disable(nextStateName);
	}

	protected override void _OnStateLoaded()
	{
		base._OnStateLoaded();
		ControllerManager.instance.UnlockControllerSlots();
		_items = new List<MainMenuItem>();

		// The call order gives each item its index, and it must match the index constants above.
		_CreateMenuItem("UI Root/Container/LocalBattle");
		_CreateMenuItem("UI Root/Container/SinglePlayer");
		_CreateMenuItem("UI Root/Container/OnlineBattle");
		_CreateMenuItem("UI Root/Container/Shop");
		_CreateMenuItem("UI Root/Container/Help");
		_CreateMenuItem("UI Root/Container/Settings");
		_CreateMenuItem("UI Root/Container/QuitButton");

		// All items start deselected. _UpdateSelected then highlights the current _selectedIndex
		// without the select sound.
		foreach(MainMenuItem item in _items)
		{
			_DeSelectItem(item, true);
		}

		// Music starts only when none is playing, so a track already playing is not restarted.
		if(!AudioManager.instance.musicPlaying)
		{
			if(_FIRST_RUN)
			{
				_FIRST_RUN = false;
				new MusicPlayEffect("MUSIC_MENU_1", "MUSIC", 1f, true, 0f, true).Start();
			}else
			{
				new MusicPlayEffect("MUSIC_MENU_2", "MUSIC", 1f, true, 0f, true).Start();
			}
		}
		_UpdateSelected(true);

	}

	private void _CreateMenuItem(string objectName)
	{
		MainMenuItem mainMenuItem = new MainMenuItem(GameObject.Find(objectName));
		mainMenuItem.mouseEnter += _HandleItemMouseOver;
		mainMenuItem.click += _HandleItemClick;
		_items.Add(mainMenuItem);
	}

	private void _HandleItemMouseOver(MainMenuItem item)
	{
		_selectedIndex = _items.IndexOf(item);
		_UpdateSelected();
	}

	/// <summary>
	/// Acts on _selectedIndex, which the mouse enter handler has set, rather than on the clicked
	/// item, and always as the keyboard controller.
	/// </summary>
	private void _HandleItemClick(MainMenuItem item)
	{
		_Continue("KEYBOARD");
	}

	private void _CleanupExplanationPopup()
	{
		if(_explanationPopup != null)
		{
			_explanationPopup.close -= _HandleExplanationPopupClosed;
			_explanationPopup.Cleanup();
			_explanationPopup = null;
		}
	}

	private void _CleanupMessagePopup()
	{
		if(_messagePopup != null)
		{
			_messagePopup.close -= _HandleMessagePopupClosed;
			_messagePopup.Cleanup();
			_messagePopup = null;
		}
	}

	private void _CleanupConfirmPopup()
	{
		if(_confirmPopup != null)
		{
			_confirmPopup.close -= _HandleConfirmPopupClosed;
			// The close handler is removed first, so this Close cannot re-enter this cleanup
			// through the close event.
			_confirmPopup.Close();
			_confirmPopup.confirm -= _HandleQuit;
			_confirmPopup.Cleanup();
			_confirmPopup = null;
		}
	}

	protected override void _CreateNavigationMenu()
	{
		_navigationMenu.AddMenuItem(new NavigationMenuItemStruct("NAVIGATION_MENU_ITEM_YELLOW", "NAVIGATION_CONTINUE", _CONTINUE), "RIGHT");
	}

	/// <summary>
	/// A negative dir means up. Up from Shop goes to Online. Down from Quit goes to Local if the
	/// move before came from Local or Single Player, and to Online otherwise. Every index has a
	/// target in both directions.
	/// </summary>
	private void _SelectVertical(int dir)
	{
		int prevIndex = _selectedIndex;
		if(dir < 0) //Up
		{
			if(_selectedIndex == _ONLINE) _selectedIndex = _QUIT;
			else if(_selectedIndex == _SETTINGS || _selectedIndex == _HELP) _selectedIndex = _SHOP;
			else if(_selectedIndex == _SHOP)_selectedIndex = _ONLINE;
			else if(_selectedIndex == _QUIT)
			{
				if(_prevSelectedIndex == _SINGLE_PLAYER || _prevSelectedIndex == _LOCAL)
				{
					_selectedIndex = _SINGLE_PLAYER;
				}else
				{
					_selectedIndex = _HELP;
				}
			}
			else if(_selectedIndex == _SINGLE_PLAYER) _selectedIndex = _LOCAL;
			else if(_selectedIndex == _LOCAL) _selectedIndex = _QUIT;
		}else
		{
			if(_selectedIndex == _LOCAL) _selectedIndex = _SINGLE_PLAYER;
			else if(_selectedIndex == _ONLINE) _selectedIndex = _SHOP;
			else if(_selectedIndex == _SETTINGS || _selectedIndex == _HELP) _selectedIndex = _QUIT;
			else if(_selectedIndex == _SHOP) _selectedIndex = _HELP;
			else if(_selectedIndex == _QUIT)
			{
				if(_prevSelectedIndex == _LOCAL || _prevSelectedIndex == _SINGLE_PLAYER)
				{
					_selectedIndex = _LOCAL;
				}else
				{
					_selectedIndex = _ONLINE;
				}
			}
			else if(_selectedIndex == _SINGLE_PLAYER) _selectedIndex = _QUIT;
		}

		// Set on every move, even when the index did not change, so the Quit rules always see the
		// index the last move started from.
		_prevSelectedIndex = prevIndex;
		_UpdateSelected();
	}

	/// <summary>
	/// Local and Online swap, and Single Player and Shop swap, whatever the direction. For Help,
	/// Settings and Quit the direction picks the target. For example, right from Help goes to
	/// Settings and left goes to Single Player.
	/// </summary>
	private void _SelectHorizontal(int dir)
	{
		int prevIndex = _selectedIndex;
		switch(_selectedIndex)
		{
			case _LOCAL:
			{
				_selectedIndex = _ONLINE;
				break;
			}
			case _ONLINE:
			{
				_selectedIndex = _LOCAL;
				break;
			}
			case _SINGLE_PLAYER:
			{
				_selectedIndex = _SHOP;
				break;
			}
			case _SHOP:
			{
				_selectedIndex = _SINGLE_PLAYER;
				break;
			}
			case _HELP:
			{
				if(dir < 0)
				{
					_selectedIndex = _SINGLE_PLAYER;
				}else
				{
					_selectedIndex = _SETTINGS;
				}
				break;
			}
			case _SETTINGS:
			{
				if(dir < 0)
				{
					_selectedIndex = _HELP;
				}else
				{
					_selectedIndex = _SINGLE_PLAYER;
				}
				break;
			}
			case _QUIT:
			{
				if(dir < 0)
				{
					_selectedIndex = _SINGLE_PLAYER;
				}else
				{
					_selectedIndex = _HELP;
				}
				break;
			}
		}

		_prevSelectedIndex = prevIndex;
		_UpdateSelected();
	}

	/// <summary>
	/// The instant flag skips the select sound, as on load. The old item is deselected before the
	/// new one is selected, so if the index did not change, the same item ends up selected.
	/// </summary>
	private void _UpdateSelected(bool instant = false)
	{
		if(!instant)
		{
			PlayMenuSelectSound();
		}
		if(_selectedItem != null)
		{
			_DeSelectItem(_selectedItem);
		}
		_selectedItem = _items[_selectedIndex];
		_SelectItem(_selectedItem, instant);
	}

	private void _SelectItem(MainMenuItem item, bool instant = false)
	{
		item.Select();
	}

	private void _DeSelectItem(MainMenuItem item, bool instant = false)
	{
		item.Deselect();
	}

	/// <summary>
	/// The controller id becomes the only input in the setup. Help and Quit open popups and keep
	/// the state, Shop opens the store, and the other choices leave the state. Input view auto
	/// update is switched off for every choice, and the help popup close handler turns it back on.
	/// </summary>
	private void _Continue(string controllerId)
	{
		new AudioEffect("SFX_MENU_CONFIRM", 1f, 0f, 1f, false, false, true, true).Start();
		InputViewManager.instance.autoUpdate = false;
		GameSetupData output = new GameSetupData();
		output.inputs = new string[]{controllerId};
		if(_selectedIndex == _HELP)
		{

			_explanationPopup = new ExplanationOverviewPopup(controllerId);
			_explanationPopup.close += _HandleExplanationPopupClosed;
			_explanationPopup.Open();
		}else if(_selectedIndex == _SETTINGS)
		{
			_LeaveState("SETTINGS", output);
		}else if(_selectedIndex == _QUIT)
		{
			_confirmPopup = new ConfirmPopup(LanguageManager.Gets("QUIT_POPUP_TITLE"), Singleton<LanguageManager>.instance.GetById("QUIT_POPUP_MESSAGE"));
			_confirmPopup.confirm += _HandleQuit;
			_confirmPopup.close += _HandleConfirmPopupClosed;
			_confirmPopup.Open();
		}else if(_selectedIndex == _SINGLE_PLAYER)
		{
			if(_CheckControllerAllowed(controllerId))
			{
				// Single player starts from the first world of its game type and that world's
				// first game mode.
				output.gameType = GameTypeAndModeManager.instance.GetGameTypeModelByType("SINGLE_PLAYER");
				output.world = output.gameType.worlds[0] as WorldModel;
				output.gameMode = output.world.gameModes[0] as GameModeModel;
				ConnectionUtil.UpdateConnectionAvailable();
				_LeaveState("LOCAL_SINGLE_PLAYER_SELECT", output);
			}
		}else if(_selectedIndex == _SHOP)
		{
			DLCManager.instance.OpenStore();
		}else if(_selectedIndex == _ONLINE)
		{
			output.gameType = GameTypeAndModeManager.instance.GetGameTypeModelByType("MULTIPLAYER_ONLINE");
			// Stored on the controller before the checks, so the setup is kept even when the
			// online result arrives later.
			_gameSetup = output;
			if(_CheckControllerAllowed(controllerId) && _CheckOnlineAllowed())
			{
				_LeaveState("ONLINE_PLAYER_SELECT", output);
			}
		}
		else
		{
			// Any index not matched above, which is Local, leads to local multiplayer player
			// select.
			output.gameType = GameTypeAndModeManager.instance.GetGameTypeModelByType("MULTIPLAYER_LOCAL");
			ConnectionUtil.UpdateConnectionAvailable();
			_LeaveState("PLAYER_SELECT", output);
		}
	}

	protected override bool _CheckControllerAllowed(string controllerID)
	{
		return true;
	}

	/// <summary>
	/// Debug path reached through START_AUTO_BUILD when settings enable it. It uses the first world
	/// and mode of the auto build type, the first controller id and the debug brick packs.
	/// </summary>
	private void _GotoAutoBuild()
	{
		GameTypeModel gameType = GameTypeAndModeManager.instance.GetSelectModelById<GameTypeModel>("AUTO_BUILD");
		GameSetupData gameSetup = new GameSetupData();
		gameSetup.gameType = gameType;
		gameSetup.world = (WorldModel) gameType.worlds[0];
		gameSetup.gameMode = (GameModeModel) gameSetup.world.gameModes[0];
		gameSetup.inputs = new string[]{_controllerIds[0]};
		gameSetup.brickPacks = Settings.debug.autoBuildBrickPacks;
		_LeaveState("GAME", gameSetup);
	}

	/// <summary>
	/// Returns false at once when there is no connection. When an online check is needed, it
	/// subscribes to the result and resets the flags so _CheckPreStateChange waits. The value from
	/// CheckOnlineAllowed decides whether a state change starts at all.
	/// </summary>
	private bool _CheckOnlineAllowed()
	{
		if(!ConnectionUtil.CheckConnectionAvailable())
		{
			return false;
		}
		if(ConnectionUtil.OnlineCheckNeeded())
		{
			ConnectionUtil.onlineChecked += _HandleOnlineChecked;
			_checkingOnline = true;
			_onlineChecked = false;
			_onlineAllowed = false;
		}
		return ConnectionUtil.CheckOnlineAllowed();
	}

	/// <summary>
	/// During an online check it works in three ways. Before the result it returns false to hold
	/// the change, after an allowed result it returns true, and after a denied result it cancels
	/// the change and returns false. Analytics is sent on each call while the check runs.
	/// </summary>
	protected override bool _CheckPreStateChange()
	{
		if(_checkingOnline)
		{
			AnalyticsManager.instance.SendCollectedAnalytics();
			if(_onlineChecked)
			{
				_checkingOnline = false;
				if(_onlineAllowed)
				{
					return true;
				}else
				{
					_CancelStateChange();
					return false;
				}
			}else
			{
				return false;
			}
		}else
		{
			return base._CheckPreStateChange();
		}
	}

	protected override void _GoBack()
	{

	}

	/// <summary>
	/// Only values above zero act. Continue actions are named _CONTINUE followed by a controller
	/// id, so the id of the device that sent the action is passed to _Continue.
	/// </summary>
	protected override void _HandleAction(string actionId, float value)
	{
		base._HandleAction(actionId, value);
		if(actionId == "DOWN" && value > 0)
		{
			_SelectVertical(1);
		}else if(actionId == "UP" && value > 0)
		{
			_SelectVertical(-1);
		}else if(actionId == "RIGHT" && value > 0)
		{
			_SelectHorizontal(1);
		}else if(actionId == "LEFT" && value > 0)
		{
			_SelectHorizontal(-1);
		}

		foreach(string controllerId in _controllerIds)
		{
			if(actionId == _CONTINUE + controllerId && value > 0)
			{
				_Continue(controllerId);
			}
		}
		if(Settings.debug.enableAutoBuild && actionId == "START_AUTO_BUILD" && value > 0)
		{
			_GotoAutoBuild();
		}
	}

	private void _HandleExplanationPopupClosed(BasePopup popup)
	{
		InputViewManager.instance.autoUpdate = true;
		_CleanupExplanationPopup();
	}

	private void _HandleMessagePopupClosed(BasePopup popup)
	{
		_CleanupMessagePopup();
	}

	private void _HandleConfirmPopupClosed(BasePopup obj)
	{
		_CleanupConfirmPopup();
	}

	private void _HandleQuit(ConfirmPopup obj)
	{
		Application.Quit();
	}

	protected override void _HandleUserSignedInOrOut(IUser user)
	{

	}


	/// <summary>
	/// Unsubscribes after the first result. If the outgoing transition has finished, it applies the
	/// result here. Otherwise _checkingOnline stays true and _CheckPreStateChange acts on the
	/// stored result.
	/// </summary>
	private void _HandleOnlineChecked(bool allowed)
	{
		_onlineChecked = true;
		ConnectionUtil.onlineChecked -= _HandleOnlineChecked;
		_onlineAllowed = allowed;
		if(allowed)
		{
			if(_transitionOutCompleted)
			{
				_checkingOnline = false;
				_DoStateChange();
			}
		}else
		{
			if(_transitionOutCompleted)
			{
				_checkingOnline = false;
				_CancelStateChange();
			}
		}
	}

}
