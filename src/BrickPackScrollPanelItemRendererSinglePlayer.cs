/*
 * Brick pack renderer that shows the Unselected/Panel child, which the base constructor hides.
 */
using UnityEngine;

public class BrickPackScrollPanelItemRendererSinglePlayer : BrickPackScrollPanelItemRenderer {
    public BrickPackScrollPanelItemRendererSinglePlayer(SelectModel selectModelIn) : base(selectModelIn) {
        WBTools.FindChildByName(skin, "Unselected/Panel").SetActive(true);
    }
}
