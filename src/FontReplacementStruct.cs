/// <summary>
/// The font and material keys (ResourceManager) that replace a text style in one language.
/// </summary>
public struct FontReplacementStruct
{
	public string fontResourceId;
	public string materialResourceId;

	public FontReplacementStruct(string fontResourceId, string materialResourceId)
	{
		this.fontResourceId = fontResourceId;
		this.materialResourceId = materialResourceId;
	}
}
