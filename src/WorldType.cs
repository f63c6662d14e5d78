/// <summary>
/// The worlds by id (the game modes' world id): race, base and puzzle; resource keys end in the
/// id, e.g. WINNER_HIGHLIGHT_0.
/// </summary>
public enum WorldType
{
	RACE = 0,
	BASE = 1,
	PUZZLE = 2
}
