using TMPro;

/// <summary>
/// Base of the mode select items; subclasses build the skin, then call _Init to find its label.
/// </summary>
public class ModeSelectScrollPanelItemRenderer : ScrollPanelItemRenderer
{
	protected TextMeshProUGUI _label;

	public ModeSelectScrollPanelItemRenderer(SelectModel selectModelIn) : base(selectModelIn)
	{
	}

	protected void _Init()
	{
		_label = WBTools.FindChildByName(skin, "Label").GetComponent<TextMeshProUGUI>();
	}
}
