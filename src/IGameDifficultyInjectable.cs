/// <summary>
/// Receives the game difficulty as a string, without extending IInjectable.
/// </summary>
public interface IGameDifficultyInjectable {
	
	void SetDifficulty(string difficulty);
}
