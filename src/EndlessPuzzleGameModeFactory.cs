/// <summary>
/// Builds the endless puzzle of the leaderboard with the given lives.
/// </summary>
public class EndlessPuzzleGameModeFactory : GameModeFactory<EndlessPuzzleGameMode>
{
	private int _lives;

	public EndlessPuzzleGameModeFactory(int lives) : base()
	{
		_lives = lives;
		floorFactory = new FloorFactory(ResourceName.FLOOR_PUZZLE_LEVEL01, 12.5f);
	}

	protected override void _Setup(EndlessPuzzleGameMode gameMode)
	{
		gameMode.lives = _lives;
	}
}
