/// <summary>
/// The normal local race: a higher target, light and dark spells, and wind.
/// </summary>
public class MultiplayerRaceModeNormalFactory
{
	/// <summary>
	/// Each call builds a separate factory, so changing one result leaves the results of later
	/// calls unaffected.
	/// </summary>
	public RaceGameModeFactory Create()
	{
		RaceGameModeFactory factory = new RaceGameModeFactory();
		factory.targetHeight = 40f;
		factory.targetHeightDecreaseDelay = 60f;
		factory.targetHeightDecreaseSpeed = 0.2f;
		factory.brickPickerFactory = new RandomNamedBrickPickerFactory();
		// The three spells of the easy race plus five more, eight names in all.
		factory.spellPickerFactory = new InstantSpellPickerFactory(new string[] { "IVY", "PETRIFY", "SLOW", "LARGE", "FAST", "ICE", "NO_ROTATE", "AUTO_ROTATE" });
		factory.floorFactory = new FloorFactory(ResourceName.FLOOR_RACE, 12.5f);
		// Drop speed is 4 here, against 3 in the easy race.
		factory.dropSpeedControllerFactory = new DropSpeedControllerFactory(4f);
		factory.musicAudio = new MusicStruct[] { new MusicStruct("MUSIC_RACE", 1f) };
		// The wind limits are never set here, so they keep RaceGameModeFactory's own values,
		// whereas the easy race sets both to 0.
		factory.ambientAudio = new string[] { "AMBIENCE_WIND" };
		return factory;
	}
}
