/// <summary>
/// Builds a survival trial: use totalBricks bricks without losing all lives.
/// </summary>
public class SinglePlayerSurvivalGameModeFactory : GameModeFactory<SinglePlayerSurvivalGameMode>
{
	private int _lives;
	private int _totalBricks;

	public SinglePlayerSurvivalGameModeFactory(int lives, int totalBricks) : base()
	{
		_lives = lives;
		_totalBricks = totalBricks;
		brickPickerFactory = new RandomNamedBrickPickerFactory();
		roofResource = ResourceName.ROOF_02;
		floorFactory = new FloorFactory(ResourceName.FLOOR_LWS, 12.5f);
		// The enemy wizard curses the player's bricks.
		curseSpawnerFactory = new IntervalCurseSpawnerFactory(8f, new string[] { "LARGE", "FAST", "ICE" });
	}

	protected override void _Setup(SinglePlayerSurvivalGameMode gameMode)
	{
		gameMode.lives = _lives;
		gameMode.totalBricks = _totalBricks;
	}
}
