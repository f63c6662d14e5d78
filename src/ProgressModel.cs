/// <summary>
/// Progress of the game mode's end condition, 0 to 1 (game model PROGRESS).
/// </summary>
public class ProgressModel : DataModelFloat
{
}
