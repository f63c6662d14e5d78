/// <summary>
/// Progress of a single-player level, stored by name.
/// </summary>
public enum SinglePlayerGameModeProgressState
{
	LOCKED,
	UNLOCKED,
	COMPLETED
}
