// Stand-in for InControl's InputDevice (namespace InControl); not the real library.
using System.Collections.Generic;

namespace InControl
{
	/// <summary>A pad: its name, attach state and one control per control type.</summary>
	public class InputDevice
	{
		readonly Dictionary<InputControlType, InputControl> _controls = new Dictionary<InputControlType, InputControl>();

		/// <summary>The pad's product name, e.g. "XInput Controller".</summary>
		public string Name { get; }
		/// <summary>Extra text about the device (driver, port).</summary>
		public string Meta { get; set; }
		/// <summary>Number telling apart pads of the same name; the controller manager writes it.</summary>
		public int id;
		/// <summary>Set by InputManager.AttachDevice and DetachDevice.</summary>
		public bool IsAttached { get; internal set; }
		public bool IsSupportedOnThisPlatform { get; set; } = true;
		/// <summary>True for a pad with a known layout.</summary>
		public bool IsKnown { get; set; } = true;

		public InputControl LeftStickX { get; } = new InputControl();
		public InputControl LeftStickY { get; } = new InputControl();
		public InputControl RightStickX { get; } = new InputControl();
		public InputControl RightStickY { get; } = new InputControl();
		public InputControl DPadX { get; } = new InputControl();
		public InputControl DPadY { get; } = new InputControl();

		public InputDevice(string name)
		{
			Name = name;
			Meta = string.Empty;
		}

		/// <summary>The control of that type (made on first ask, so a test can press any of them).</summary>
		public InputControl GetControl(InputControlType controlType)
		{
			InputControl control;
			if (!_controls.TryGetValue(controlType, out control))
			{
				control = new InputControl();
				_controls[controlType] = control;
			}
			return control;
		}
	}
}
