/// <summary>
/// Builds multiplayer survivals with their lives and the bricks each board must use.
/// </summary>
public class SurvivalGameModeFactory : GameModeFactory<SurvivalGameMode>
{
	public int lives;
	public int totalBricks;

	public SurvivalGameModeFactory() : base()
	{
		roofResource = ResourceName.ROOF_02;
	}

	protected override void _Setup(SurvivalGameMode gameMode)
	{
		gameMode.lives = lives;
		gameMode.totalBricks = totalBricks;
	}
}
