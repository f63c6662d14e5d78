// Stand-in for InControl's InputControlType (namespace InControl); not the real library.
namespace InControl
{
	/// <summary>
	/// The pad controls the project maps; the input method reads every number below 520 and matches them
	/// by name, so each name has its own number.
	/// </summary>
	public enum InputControlType
	{
		None = 0,
		LeftStickUp,
		LeftStickDown,
		LeftStickLeft,
		LeftStickRight,
		DPadUp,
		DPadDown,
		DPadLeft,
		DPadRight,
		LeftTrigger,
		RightTrigger,
		LeftBumper,
		RightBumper,
		Action1,
		Action2,
		Action3,
		Action4,
		Start,
		Options,
		Menu,
		TouchPadButton,
	}
}
