using System;

/// <summary>
/// Builds a game mode of type T with the factories and settings it plays with. preInit is raised
/// with the new mode before its Init, so the game state can set it up first; the wind settings
/// are applied after Init, once the mode's wind models exist.
/// </summary>
public class GameModeFactory<T> : IGameModeFactory where T : AbstractGameMode, new()
{
	public event Action<AbstractGameMode> preInit;

	public string[] ambientAudio { get; set; } = new string[0];
	public MusicStruct[] musicAudio { get; set; }

	public IBrickPickerFactory brickPickerFactory { get; set; }
	public ISpellPickerFactory spellPickerFactory { get; set; }
	public ICurseSpawnerFactory curseSpawnerFactory { get; set; }
	public FloorFactory floorFactory { get; set; }
	public SpellContainerSpawnerFactory spellContainerSpawnerFactory { get; set; }
	public DropSpeedControllerFactory dropSpeedControllerFactory { get; set; }
	public AbstractWorldCurseSpawnerFactory worldCurseSpawnerFactory { get; set; }
	public string roofResource { get; set; }

	/// <summary>
	/// Defaults match the values AbstractGameMode.Init gives its wind models.
	/// </summary>
	public float windStrengthMax { get; set; }
	public float windStrengthMin { get; set; }

	public GameModeFactory()
	{
		windStrengthMax = 1;
		windStrengthMin = -1;
		roofResource = ResourceName.ROOF_01;
		spellContainerSpawnerFactory = new SpellContainerSpawnerFactory(18, 9);
		dropSpeedControllerFactory = new DropSpeedControllerFactory(Settings.game.brickDropSpeedDefault);
	}

	public AbstractGameMode CreateGameMode()
	{
		T gameMode = new T();
		gameMode.SetBrickPickerFactory(brickPickerFactory);
		gameMode.SetSpellPickerFactory(spellPickerFactory);
		gameMode.SetCurseSpawnerFactory(curseSpawnerFactory);
		gameMode.SetFloorFactory(floorFactory);
		gameMode.SetSpellContainerSpawnerFactory(spellContainerSpawnerFactory);
		gameMode.SetDropSpeedControllerFactory(dropSpeedControllerFactory);
		gameMode.SetWorldCurseSpawnerFactory(worldCurseSpawnerFactory);
		gameMode.SetRoofResourceName(roofResource);
		_Setup(gameMode);

		if (preInit != null)
		{
			preInit(gameMode);
		}
		gameMode.Init();

		gameMode.windStrengthMax = windStrengthMax;
		gameMode.windStrengthMin = windStrengthMin;
		return gameMode;
	}

	/// <summary>
	/// Hands the mode its own settings before preInit and Init.
	/// </summary>
	protected virtual void _Setup(T gameMode)
	{
	}
}
