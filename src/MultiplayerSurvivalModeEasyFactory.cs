/// <summary>
/// The easy local survival: few bricks to use and light spells only.
/// </summary>
public class MultiplayerSurvivalModeEasyFactory
{
	public SurvivalGameModeFactory Create()
	{
		SurvivalGameModeFactory factory = new SurvivalGameModeFactory();
		factory.lives = Settings.game.maxHealth;
		factory.totalBricks = 20;
		factory.brickPickerFactory = new RandomNamedBrickPickerFactory();
		factory.spellPickerFactory = new InstantSpellPickerFactory(new string[] { "IVY", "PETRIFY" });
		factory.floorFactory = new FloorFactory(ResourceName.FLOOR_LWS, 12.5f);
		factory.dropSpeedControllerFactory = new DropSpeedControllerFactory(3f);
		factory.windStrengthMax = 0f;
		factory.windStrengthMin = 0f;
		return factory;
	}
}
