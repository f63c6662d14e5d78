/*
 * Popup that only opens the STATS_POPUP layout and adds no behavior.
 */
using UnityEngine;

public class GraphicsSettingsPopup : BasePopup
{
	public GraphicsSettingsPopup() : base("STATS_POPUP", true, false)
	{
	}
}
