/*
 * Tracks InControl input devices, maps controller ids to devices and to numbered slots that can be
 * locked or unlocked, reports the device count and last update time, and raises events around
 * device updates, disconnects and lock changes.
 */
using InControl;
using System;

public interface IControllerManager : ICleanup, IUpdatable
{
	event Action devicesUpdatePending;
	event Action<bool> devicesUpdated;
	event Action deviceDisconnected;
	event Action deviceLocksUpdated;
	event Action disconnectPopupClosed;

	InputDevice[] inputDevices { get; }
	InputDevice firstDevice { get; }
	int deviceCount { get; }
	float lastUpdateTime { get; }
	void Init();
	InputDevice GetDeviceForControllerId(string controllerId);
	void LockControllerSlot(int slot);
	bool IsSlotLocked(int slot);
	void LockControllerSlotById(string controllerId);
	void UnlockControllerSlots();
	void Reset();

	int GetKeyboardSlot();
}
