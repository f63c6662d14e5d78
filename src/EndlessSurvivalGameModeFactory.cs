/// <summary>
/// Builds the endless survival of the leaderboard with the given lives.
/// </summary>
public class EndlessSurvivalGameModeFactory : GameModeFactory<EndlessSurvivalGameMode>
{
	private int _lives;

	public EndlessSurvivalGameModeFactory(int lives) : base()
	{
		_lives = lives;
	}

	protected override void _Setup(EndlessSurvivalGameMode gameMode)
	{
		gameMode.lives = _lives;
	}
}
