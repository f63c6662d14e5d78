/// <summary>
/// Builds the endless race of the leaderboard.
/// </summary>
public class EndlessRaceGameModeFactory : GameModeFactory<EndlessRaceGameMode>
{
	public EndlessRaceGameModeFactory() : base()
	{
		musicAudio = new MusicStruct[] { new MusicStruct("MUSIC_RACE", 1f) };
		ambientAudio = new string[] { "AMBIENCE_WATER" };
		spellContainerSpawnerFactory.checkpoints = true;
	}
}
