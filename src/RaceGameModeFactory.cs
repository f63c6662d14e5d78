/// <summary>
/// Builds multiplayer races with their target height and how it sinks.
/// </summary>
public class RaceGameModeFactory : GameModeFactory<RaceGameMode>
{
	public float targetHeight;
	public float targetHeightDecreaseDelay;
	public float targetHeightDecreaseSpeed;

	protected override void _Setup(RaceGameMode gameMode)
	{
		gameMode.targetHeight = targetHeight;
		gameMode.targetHeightDecreaseDelay = targetHeightDecreaseDelay;
		gameMode.targetHeightDecreaseSpeed = targetHeightDecreaseSpeed;
	}
}
