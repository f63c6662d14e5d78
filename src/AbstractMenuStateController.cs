using UnityEngine;

/// <summary>
/// Base of the menu screens: keeps the game setup handed from screen to screen, and once the scene
/// is loaded builds the navigation menu, the menu background and an input layer whose actions go
/// to _HandleAction. Back returns to the previous state.
/// </summary>
public abstract class AbstractMenuStateController : AbstractBricksStateController
{
	protected const string _CONTINUE = "CONTINUE";
	protected const string _BACK = "BACK";

	protected GameSetupData _gameSetup;
	protected string _controller;
	protected string _prevState;
	protected NavigationMenu _navigationMenu;
	protected BackgroundController _backgroundController;
	protected InputActionLayer _inputLayer;

	private GameObject _backgroundObject;

	public AbstractMenuStateController(string prevState)
	{
		_prevState = prevState;
	}

	/// <summary>
	/// Null data keeps the game setup from the previous visit.
	/// </summary>
	public override void Enable(string prevStateName, object data = null)
	{
		if (data != null)
		{
			_gameSetup = (GameSetupData)data;
		}

		base.Enable(prevStateName, data);
	}

	public override void Disable(string nextStateName)
	{
		if (_inputLayer != null)
		{
			_inputLayer.action -= _HandleAction;
			Singleton<InputActionManager>.instance.ClearInputLayer(_inputLayer);
			_inputLayer = null;
		}

		if (_navigationMenu != null)
		{
			_navigationMenu.action -= _HandleAction;
			_navigationMenu.Cleanup();
		}

		if (_backgroundObject != null)
		{
			GameObject.Destroy(_backgroundObject);
			_backgroundObject = null;
		}

		base.Disable(nextStateName);
	}

	public override void UpdateController()
	{
		base.UpdateController();
		_HandleUpdate();
	}

	protected override void _OnStateLoaded()
	{
		_backgroundObject = new GameObject("BackgroundController");
		_backgroundController = _backgroundObject.AddComponent<BackgroundController>();

		_navigationMenu = new NavigationMenu();
		_navigationMenu.action += _HandleAction;
		_CreateNavigationMenu();

		_inputLayer = Singleton<InputActionManager>.instance.GetNewInputLayer();
		_inputLayer.action += _HandleAction;

		base._OnStateLoaded();
	}

	/// <summary>
	/// By default a back and a continue prompt on the right.
	/// </summary>
	protected virtual void _CreateNavigationMenu()
	{
		_navigationMenu.AddMenuItem(new NavigationMenuItemStruct("NAVIGATION_MENU_ITEM_RED", "NAVIGATION_BACK", _BACK), "RIGHT");
		_navigationMenu.AddMenuItem(new NavigationMenuItemStruct("NAVIGATION_MENU_ITEM_YELLOW", "NAVIGATION_CONTINUE", _CONTINUE), "RIGHT");
	}

	/// <summary>
	/// Action ids carry the controller id (or NavigationMenu.INPUT_ID) after the action name; any
	/// back press goes to _GoBack.
	/// </summary>
	protected virtual void _HandleAction(string actionId, float value)
	{
		if (value > 0 && actionId.StartsWith(_BACK))
		{
			_GoBack();
		}
	}

	protected virtual void _GoBack()
	{
		new AudioEffect("SFX_MENU_CANCEL").Start();
		_GoToPreviousState();
	}

	protected virtual void _GoToPreviousState()
	{
		_LeaveState(_prevState, _gameSetup);
	}

	/// <summary>
	/// Only the controllers of the game setup may drive the menu.
	/// </summary>
	protected virtual bool _CheckControllerAllowed(string controllerID)
	{
		return _gameSetup == null || _gameSetup.inputs == null || System.Array.IndexOf(_gameSetup.inputs, controllerID) >= 0;
	}

	/// <summary>
	/// Called every frame once the scene is loaded.
	/// </summary>
	protected virtual void _HandleUpdate()
	{
	}

	/// <summary>
	/// Starts the menu ambience that the start screen begins and a game stops.
	/// </summary>
	protected virtual void _StartMenuMusic()
	{
		new MusicPlayEffect("AMBIENCE_MENU", "AMBIENT").Start();
	}
}
