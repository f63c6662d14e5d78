/// <summary>
/// The easy local puzzle: a low laser and no time limit.
/// </summary>
public class MultiplayerPuzzleModeEasyFactory
{
	public PuzzleGameModeFactory Create()
	{
		PuzzleGameModeFactory factory = new PuzzleGameModeFactory();
		factory.targetHeight = 8f;
		factory.lives = Settings.game.maxHealth;
		factory.brickPickerFactory = new RandomNamedBrickPickerFactory();
		factory.floorFactory = new FloorFactory(ResourceName.FLOOR_PUZZLE, 12.5f);
		factory.dropSpeedControllerFactory = new DropSpeedControllerFactory(2f);
		factory.windStrengthMax = 0f;
		factory.windStrengthMin = 0f;
		return factory;
	}
}
