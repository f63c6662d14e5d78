/// <summary>
/// Controller ids, which input action names carry as a suffix.
/// </summary>
public class ControllerId
{
	public static readonly string[] ALL = new string[] { "CONTROLLER_1", "CONTROLLER_2", "CONTROLLER_3", "CONTROLLER_4", "KEYBOARD" };
}
