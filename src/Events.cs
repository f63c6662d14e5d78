/// <summary>
/// Names of the effect triggers; each value is its own name.
/// </summary>
public class Events
{
	/// <summary>
	/// The mode-specific variants are separate strings from BRICK_LOST, and the same holds for
	/// LIFE_LOST_PUZZLE. A lookup by one name never matches another.
	/// </summary>
	public const string BRICK_LOST = "BRICK_LOST";
	public const string BRICK_LOST_MP_PUZZLE = "BRICK_LOST_MP_PUZZLE";
	public const string BRICK_LOST_PUZZLE = "BRICK_LOST_PUZZLE";
	public const string BRICK_LOST_RACE = "BRICK_LOST_RACE";
	public const string BRICK_NUDGED = "BRICK_NUDGED";
	public const string BRICK_PLACED = "BRICK_PLACED";
	public const string BRICK_ROTATED = "BRICK_ROTATED";
	public const string BRICK_SPAWNED = "BRICK_SPAWNED";
	public const string LIFE_LOST = "LIFE_LOST";
	public const string LIFE_LOST_PUZZLE = "LIFE_LOST_PUZZLE";
	public const string PICKUP_SPELL = "PICKUP_SPELL";
	public const string ROOF_PLACED = "ROOF_PLACED";
	public const string ROOF_SPAWNED = "ROOF_SPAWNED";
	/// <summary>
	/// The WIZARD_..._AUDIO names sit beside the board events in the same set. Their values must
	/// stay distinct from every other name, since each string identifies exactly one trigger.
	/// </summary>
	public const string WIZARD_ACTION_AUDIO = "WIZARD_ACTION_AUDIO";
	public const string WIZARD_CAST_SELF_AUDIO = "WIZARD_CAST_SELF_AUDIO";
	public const string WIZARD_CHEER_AUDIO = "WIZARD_CHEER_AUDIO";
	public const string WIZARD_LAUGH_AUDIO = "WIZARD_LAUGH_AUDIO";
	public const string WIZARD_LAUGH_EVIL_AUDIO = "WIZARD_LAUGH_EVIL_AUDIO";
	public const string WIZARD_LAUGH_HARD_AUDIO = "WIZARD_LAUGH_HARD_AUDIO";
	public const string WIZARD_STARTLE_AUDIO = "WIZARD_STARTLE_AUDIO";
}
