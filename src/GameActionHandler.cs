/// <summary>
/// Class that handles the game input actions for a given player
/// </summary>
public class GameActionHandler : ICleanup, IInputActionLayerInjectable, IInjectable
{
	/// <summary>
	/// Counts every forwarded action, including releases with value 0 and spell presses made when
	/// no SpellControl is set.
	/// </summary>
	public int numActions { get; private set; }
	
	private DataModelString _playerModel;
	
	private BrickControl _brickControl;
	
	private SpellControl _spellControl;
	
	private InputActionLayer _inputLayer;
	
	//Setup
	
	public GameActionHandler(DataModelString playerModel, BrickControl brickControl, SpellControl spellControl = null)
	{
		numActions = 0;

		_playerModel = playerModel;
		_brickControl = brickControl;
		_spellControl = spellControl;
		
		// Starts on input layer 0; SetInputActionLayer can move it to another layer.
		_inputLayer = Singleton<InputActionManager>.instance.GetExistingInputLayer(0);
		_inputLayer.action += _HandleAction;
	}
	
	//Public API
	
	public void Cleanup()
	{
		if (_inputLayer != null)
		{
			_inputLayer.action -= _HandleAction;
		}
	}
	
	public void SetInputActionLayer(InputActionLayer inputActionLayer)
	{
		// Unsubscribing from the old layer first keeps the handler from being called twice for
		// each action.
		if (_inputLayer != null)
		{
			_inputLayer.action -= _HandleAction;
		}
		
		_inputLayer = inputActionLayer;
		_inputLayer.action += _HandleAction;
	}
	
	//Movement
	
	private void _HandleHorizontal(float value)
	{
		_Move(value);
	}

	private void _HandleVertical(float value)
	{
		// Only downward input drops the brick: -0.5 gives MoveDown(0.5), while zero or any upward
		// value gives MoveDown(0).
		if (value > 0)
		{
			_MoveDown(0f);
		}
		else if (value < 0)
		{
			_MoveDown(-value);
		}
		else
		{
			_MoveDown(0f);
		}
	}

	private void _Move(float value)
	{
		numActions ++;
		_brickControl.MoveHorizontal(value);
	}
	
	private void _Nudge(float value)
	{
		numActions ++;
		_brickControl.NudgeHorizontal(value);
	}
	
	private void _MoveDown(float value)
	{
		numActions ++;
		_brickControl.MoveDown(value);
	}
	
	private void _Rotate(float value)
	{
		numActions ++;
		_brickControl.Rotate(value);
	}
	
	//Spell

	private void _ActivateSpell()
	{
		numActions ++;

		if (_spellControl != null)
		{
			_spellControl.Activate();
		}
	}

	
	private void _ActivateSpellDark()
	{
		numActions ++;
		
		if (_spellControl != null)
		{
			_spellControl.ActivateDark();
		}
	}

	// Mapping
	
	private void _HandleAction(string actionId, float value)
	{
		// Action ids are the base name followed by the player model's value, e.g. "HORIZONTAL1"
		// when that value is "1". The first branch that matches wins.
		if (actionId == "HORIZONTAL" + _playerModel.value)
		{
			_HandleHorizontal(value);
		}
		else if (actionId == "VERTICAL" + _playerModel.value)
		{
			_HandleVertical(value);
		}
		else if (actionId == "MOVE_LEFT" + _playerModel.value)
		{
			// Left moves negate the axis value, while for rotation it is the right action that
			// negates it.
			_Move(-value);
		}
		else if (actionId == "MOVE_RIGHT" + _playerModel.value)
		{
			_Move(value);
		}
		else if (actionId == "NUDGE_LEFT" + _playerModel.value && value > 0f)
		{
			// Nudges and spells fire only on press (value above 0) and always pass a fixed step of
			// -1 or 1, whatever the value.
			_Nudge(-1f);
		}
		else if (actionId == "NUDGE_RIGHT" + _playerModel.value && value > 0f)
		{
			_Nudge(1f);
		}
		else if (actionId == "ROTATE_LEFT" + _playerModel.value)
		{
			_Rotate(value);
		}
		else if (actionId == "ROTATE_RIGHT" + _playerModel.value)
		{
			_Rotate(-value);
		}
		else if (actionId == "DROP_DOWN" + _playerModel.value)
		{
			// Drop passes the value straight through, unlike VERTICAL, which inverts it.
			_MoveDown(value);
		}
		else if (actionId == "ACTIVATE_SPELL" + _playerModel.value && value > 0f)
		{
			_ActivateSpell();
		}
		else if (actionId == "ACTIVATE_SPELL_DARK" + _playerModel.value && value > 0f)
		{
			_ActivateSpellDark();
		}
	}
}
