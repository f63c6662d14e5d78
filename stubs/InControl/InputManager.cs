// Stand-in for InControl's InputManager (namespace InControl); not the real library.
// No pad is attached unless a test attaches one with AttachDevice; the keyboard reaches the game through UnityEngine.Input.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace InControl
{
	/// <summary>The attached pads and the events of their coming and going.</summary>
	public static class InputManager
	{
		static readonly List<InputDevice> _devices = new List<InputDevice>();

		/// <summary>The attached devices, in the order they came.</summary>
		public static ReadOnlyCollection<InputDevice> Devices { get; } = _devices.AsReadOnly();

		/// <summary>The device last attached that is still attached; null when there is none.</summary>
		public static InputDevice ActiveDevice
		{
			get { return _devices.Count == 0 ? null : _devices[_devices.Count - 1]; }
		}

		public static event Action<InputDevice> OnDeviceAttached;
		public static event Action<InputDevice> OnDeviceDetached;

		/// <summary>Plugs a device in (for tests) and raises OnDeviceAttached.</summary>
		public static void AttachDevice(InputDevice device)
		{
			if (_devices.Contains(device))
				return;
			_devices.Add(device);
			device.IsAttached = true;
			OnDeviceAttached?.Invoke(device);
		}

		/// <summary>Unplugs a device (for tests) and raises OnDeviceDetached.</summary>
		public static void DetachDevice(InputDevice device)
		{
			if (!_devices.Remove(device))
				return;
			device.IsAttached = false;
			OnDeviceDetached?.Invoke(device);
		}

		/// <summary>Detaches every device without events and drops the listeners (for the engine stand-in's reset).</summary>
		internal static void _Clear()
		{
			foreach (InputDevice device in _devices)
				device.IsAttached = false;
			_devices.Clear();
			OnDeviceAttached = null;
			OnDeviceDetached = null;
		}
	}
}
