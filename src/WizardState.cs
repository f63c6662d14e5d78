/// <summary>
/// Wizard animation states whose entry plays a speech line; ToString gives the state name.
/// </summary>
public enum WizardState
{
	ACTION,
	CAST_SELF,
	CHEER,
	LAUGH,
	LAUGH_EVIL,
	LAUGH_HARD,
	STARTLE
}
