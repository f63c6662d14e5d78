/// <summary>
/// One navigation prompt: its prefab, its label's language id and the action it raises.
/// </summary>
public struct NavigationMenuItemStruct
{
	public string resource;
	public string languageId;
	public string actionId;

	public NavigationMenuItemStruct(string resourceIn, string languageIdIn, string actionIdIn)
	{
		resource = resourceIn;
		languageId = languageIdIn;
		actionId = actionIdIn;
	}
}
