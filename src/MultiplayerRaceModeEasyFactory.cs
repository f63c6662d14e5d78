/// <summary>
/// The easy local race: a low target, slow bricks and no wind.
/// </summary>
public class MultiplayerRaceModeEasyFactory
{
	/// <summary>
	/// Each call builds a separate factory, so changing one result leaves the results of later
	/// calls unaffected.
	/// </summary>
	public RaceGameModeFactory Create()
	{
		RaceGameModeFactory factory = new RaceGameModeFactory();
		factory.targetHeight = 25f;
		// The normal race keeps this same delay but doubles the decrease speed to 0.2.
		factory.targetHeightDecreaseDelay = 60f;
		factory.targetHeightDecreaseSpeed = 0.1f;
		factory.brickPickerFactory = new RandomNamedBrickPickerFactory();
		// Only these three spell names can be picked in this race.
		factory.spellPickerFactory = new InstantSpellPickerFactory(new string[] { "IVY", "PETRIFY", "SLOW" });
		factory.floorFactory = new FloorFactory(ResourceName.FLOOR_RACE, 12.5f);
		// The easy drop speed is 3, against 4 in the normal race.
		factory.dropSpeedControllerFactory = new DropSpeedControllerFactory(3f);
		factory.windStrengthMax = 0f;
		factory.windStrengthMin = 0f;
		factory.musicAudio = new MusicStruct[] { new MusicStruct("MUSIC_RACE", 1f) };
		factory.ambientAudio = new string[] { "AMBIENCE_BREEZE" };
		return factory;
	}
}
