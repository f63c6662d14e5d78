/// <summary>
/// The normal local survival: more bricks to use under shared curse waves.
/// </summary>
public class MultiplayerSurvivalModeNormalFactory
{
	public SurvivalGameModeFactory Create()
	{
		SurvivalGameModeFactory factory = new SurvivalGameModeFactory();
		factory.lives = Settings.game.maxHealth;
		factory.totalBricks = 30;
		factory.brickPickerFactory = new RandomNamedBrickPickerFactory();
		factory.spellPickerFactory = new InstantSpellPickerFactory(new string[] { "IVY", "PETRIFY" });
		factory.floorFactory = new FloorFactory(ResourceName.FLOOR_LWS, 12.5f);
		factory.dropSpeedControllerFactory = new DropSpeedControllerFactory(4f);
		factory.worldCurseSpawnerFactory = SharedAgonyLeaderboardHelper.CreateSharedAgony();
		return factory;
	}
}
