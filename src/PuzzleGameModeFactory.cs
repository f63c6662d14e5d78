/// <summary>
/// Builds multiplayer puzzles with their target height, time limit (-1 for none), lives and
/// starting spell.
/// </summary>
public class PuzzleGameModeFactory : GameModeFactory<PuzzleGameMode>
{
	public float targetHeight;
	public float time = -1.0f;
	public int lives;
	public string startSpell;

	protected override void _Setup(PuzzleGameMode gameMode)
	{
		gameMode.targetHeight = targetHeight;
		gameMode.time = time;
		gameMode.lives = lives;
		gameMode.startSpell = startSpell;
	}
}
