/// <summary>
/// The normal local puzzle: a higher laser within a time limit.
/// </summary>
public class MultiplayerPuzzleModeNormalFactory
{
	public PuzzleGameModeFactory Create()
	{
		PuzzleGameModeFactory factory = new PuzzleGameModeFactory();
		factory.targetHeight = 10f;
		factory.time = 90f;
		factory.lives = Settings.game.maxHealth;
		factory.brickPickerFactory = new RandomNamedBrickPickerFactory();
		factory.floorFactory = new FloorFactory(ResourceName.FLOOR_PUZZLE, 12.5f);
		factory.dropSpeedControllerFactory = new DropSpeedControllerFactory(3f);
		factory.windStrengthMax = 0f;
		factory.windStrengthMin = 0f;
		return factory;
	}
}
