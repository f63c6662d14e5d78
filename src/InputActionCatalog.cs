/// <summary>
/// Input action names, as the Map*InputCommands bind them (followed by the controller id).
/// </summary>
public class InputActionCatalog
{
	public const string ACTIVATE_SPELL = "ACTIVATE_SPELL";
	public const string ACTIVATE_SPELL_DARK = "ACTIVATE_SPELL_DARK";
	public const string ANY_BUTTON = "ANY_BUTTON";
	public const string CONTINUE = "CONTINUE";
	public const string DOWN = "DOWN";
	public const string DROP_DOWN = "DROP_DOWN";
	public const string INVITE = "INVITE";
	public const string MOVE_LEFT = "MOVE_LEFT";
	public const string MOVE_RIGHT = "MOVE_RIGHT";
	public const string NUDGE_LEFT = "NUDGE_LEFT";
	public const string NUDGE_RIGHT = "NUDGE_RIGHT";
	public const string ROTATE_RIGHT = "ROTATE_RIGHT";
	public const string UP = "UP";
}
