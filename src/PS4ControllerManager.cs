/// <inheritdoc />
public class PS4ControllerManager : IControllerManager, ICleanup, IUpdatable
{
	/// <inheritdoc />
	public event System.Action devicesUpdatePending;

	/// <inheritdoc />
	public event System.Action<bool> devicesUpdated;

	/// <inheritdoc />
	public event System.Action deviceDisconnected;

	/// <inheritdoc />
	public event System.Action deviceLocksUpdated;

	/// <inheritdoc />
	public event System.Action disconnectPopupClosed;




	/// <summary>
	/// Refilled from InControl.InputManager.Devices on every read of inputDevices; the index is the
	/// slot.
	/// </summary>
	InControl.InputDevice[] _inputDevices;


	/// <inheritdoc />
	public InControl.InputDevice[] inputDevices
	{
		get
		{
			// Each read rebuilds and returns the same array instance, so a later read overwrites
			// what an earlier caller holds.
			_UpdateDeviceList();
			return _inputDevices;
		}
	}

	/// <inheritdoc />
	public InControl.InputDevice firstDevice
	{
		get
		{
			return _GetFirstDevice();
		}
	}

	/// <inheritdoc />
	public int deviceCount
	{
		get
		{
			// Counts every InputManager device, which can be more than the four slots.
			return InControl.InputManager.Devices.Count;
		}
	}

	/// <inheritdoc />
	public float lastUpdateTime
	{
		get
		{
			// No update time is kept, so this is always 0.
			return 0f;
		}
	}


	// 		INITIALIZATION        /////////////////////////////////////////////////////////////////////////////////////
	public PS4ControllerManager()
	{
		_inputDevices = new InControl.InputDevice[4];
	}

	/// <inheritdoc />
	public void Init()
	{
	}
	// 		-- end -- INITIALIZATION -- end -- //



	// 		PUBLIC METHODS		///////////////////////////////////////////////////////////////////////////////////////
	/// <inheritdoc />
	public void Cleanup()
	{
	}

	/// <inheritdoc />
	public void Update()
	{
	}

	/// <inheritdoc />
	public InControl.InputDevice GetDeviceForControllerId(string controllerId)
	{
		string[] names = ControllerManager.controllerNames;
		for (int i = 0; i < names.Length; i++)
		{
			// Slot i maps straight to InputManager.Devices[i], the same order _UpdateDeviceList
			// uses.
			if (names[i] == controllerId && i < InControl.InputManager.Devices.Count)
			{
				return InControl.InputManager.Devices[i];
			}
		}

		return null;
	}

	/// <inheritdoc />
	public void LockControllerSlot(int slot)
	{
	}

	/// <inheritdoc />
	public bool IsSlotLocked(int slot)
	{
		return false;
	}

	/// <inheritdoc />
	public void LockControllerSlotById(string controllerId)
	{
	}

	/// <inheritdoc />
	public void UnlockControllerSlots()
	{
	}

	/// <inheritdoc />
	public void Reset()
	{
	}

	/// <inheritdoc />
	public int GetKeyboardSlot()
	{
		// A fixed value past the last index of the four-slot array.
		return 5;
	}
	// 		-- end -- PUBLIC METHODS -- end -- //

	// 		PRIVATE METHODS        /////////////////////////////////////////////////////////////////////////////////////
	private void _UpdateDeviceList()
	{
		// Cleared first so slots beyond the current device count read as null.
		for (int i = 0; i < _inputDevices.Length; i++)
		{
			_inputDevices[i] = null;
		}

		for (int i = 0; i < InControl.InputManager.Devices.Count; i++)
		{
			var device = InControl.InputManager.Devices[i];
			// Devices after the fourth are left out of the array.
			if (i < _inputDevices.Length)
			{
				_inputDevices[i] = device;
			}
		}
	}
	// 		-- end -- PRIVATE METHODS -- end -- //

	// 		GETTERS        /////////////////////////////////////////////////////////////////////////////////////////
	private InControl.InputDevice _GetFirstDevice()
	{
		// Goes through the inputDevices property, so it sees InputManager.Devices as they are at
		// the moment of the call.
		for (int i = 0; i < inputDevices.Length; i++)
		{
			if (inputDevices[i] != null && inputDevices[i].IsAttached)
			{
				return inputDevices[i];
			}
		}

		return null;
	}
	// 		-- end -- GETTERS -- end -- //
}
