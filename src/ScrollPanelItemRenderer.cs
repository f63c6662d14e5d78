using UnityEngine;

/// <summary>
/// One item of a ScrollPanelComponent: the model it shows and the skin the subclass builds.
/// </summary>
public class ScrollPanelItemRenderer : ICleanup
{
	public SelectModel selectModel { get; private set; }
	public GameObject skin { get; protected set; }

	public ScrollPanelItemRenderer(SelectModel selectModelIn)
	{
		selectModel = selectModelIn;
	}

	/// <summary>
	/// The renderer owns its skin and destroys it.
	/// </summary>
	public virtual void Cleanup()
	{
		if (skin != null)
		{
			Object.Destroy(skin);
		}
	}
}
