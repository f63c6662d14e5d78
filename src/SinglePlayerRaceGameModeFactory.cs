/// <summary>
/// Builds a race trial: reach targetHeight within time seconds.
/// </summary>
public class SinglePlayerRaceGameModeFactory : GameModeFactory<SinglePlayerRaceGameMode>
{
	private float _targetHeight;
	private float _time;

	public SinglePlayerRaceGameModeFactory(float targetHeight, float time) : base()
	{
		_targetHeight = targetHeight;
		// Only stored here; _Setup copies both values onto each mode it prepares.
		_time = time;
		brickPickerFactory = new RandomNamedBrickPickerFactory();
		// Uses the same floor resource and race music as the multiplayer races. No wind or spell
		// fields are set here.
		floorFactory = new FloorFactory(ResourceName.FLOOR_RACE, 12.5f);
		musicAudio = new MusicStruct[] { new MusicStruct("MUSIC_RACE", 1f) };
	}

	protected override void _Setup(SinglePlayerRaceGameMode gameMode)
	{
		gameMode.targetHeight = _targetHeight;
		gameMode.time = _time;
	}
}
