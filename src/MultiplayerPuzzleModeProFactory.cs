/// <summary>
/// The pro local puzzle: the pro floor, a short time limit and faster bricks.
/// </summary>
public class MultiplayerPuzzleModeProFactory
{
	public PuzzleGameModeFactory Create()
	{
		PuzzleGameModeFactory factory = new PuzzleGameModeFactory();
		factory.targetHeight = 10f;
		factory.time = 60f;
		factory.lives = Settings.game.maxHealth;
		factory.brickPickerFactory = new RandomNamedBrickPickerFactory();
		factory.floorFactory = new FloorFactory(ResourceName.FLOOR_PUZZLE_PRO, 12.5f);
		factory.dropSpeedControllerFactory = new DropSpeedControllerFactory(4f);
		factory.windStrengthMax = 0f;
		factory.windStrengthMin = 0f;
		return factory;
	}
}
