/// <summary>
/// Builds a puzzle trial: place targetBrickCount bricks below the laser at targetHeight.
/// </summary>
public class SinglePlayerPuzzleGameModeFactory : GameModeFactory<SinglePlayerPuzzleGameMode>
{
	private int _targetBrickCount;
	private float _targetHeight;
	private int _lives;

	public SinglePlayerPuzzleGameModeFactory(int targetBrickCount, float targetHeight, int lives) : base()
	{
		// The values are only stored here; _Setup copies them onto each mode it prepares, so one
		// factory can set up several identical levels.
		_targetBrickCount = targetBrickCount;
		_targetHeight = targetHeight;
		_lives = lives;
		brickPickerFactory = new RandomNamedBrickPickerFactory();
		// Every level from this factory uses the same brick picker and floor resource; only the
		// brick count, height and lives differ.
		floorFactory = new FloorFactory(ResourceName.FLOOR_PUZZLE_LEVEL01, 12.5f);
	}

	protected override void _Setup(SinglePlayerPuzzleGameMode gameMode)
	{
		gameMode.targetBrickCount = _targetBrickCount;
		gameMode.targetHeight = _targetHeight;
		gameMode.lives = _lives;
	}
}
