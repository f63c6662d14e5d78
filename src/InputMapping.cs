/// <summary>
/// One binding: the raw input id of an input method and the action it stands for.
/// </summary>
public class InputMapping
{
	public string inputId { get; private set; }
	public string actionId { get; private set; }

	public InputMapping(string inputIdIn, string actionIdIn)
	{
		inputId = inputIdIn;
		actionId = actionIdIn;
	}
}
