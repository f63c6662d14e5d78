/// <summary>
/// Builds the endless race of the leaderboard. Its checkpoint lines are spell lines: each gives one
/// of the race's light spells (IVY, PETRIFY, SLOW, those of the easy local race).
/// </summary>
public class EndlessRaceGameModeFactory : GameModeFactory<EndlessRaceGameMode>
{
	public EndlessRaceGameModeFactory() : base()
	{
		musicAudio = new MusicStruct[] { new MusicStruct("MUSIC_RACE", 1f) };
		ambientAudio = new string[] { "AMBIENCE_WATER" };
		spellContainerSpawnerFactory.checkpoints = true;
		spellPickerFactory = new InstantSpellPickerFactory(new string[] { "IVY", "PETRIFY", "SLOW" });
	}
}
