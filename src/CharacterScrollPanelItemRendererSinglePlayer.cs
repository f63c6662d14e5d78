/*
 * Character renderer that activates the PlayerWaiting/Panel child after the base setup.
 */
using UnityEngine;

public class CharacterScrollPanelItemRendererSinglePlayer : CharacterScrollPanelItemRenderer {
    public CharacterScrollPanelItemRendererSinglePlayer(SelectModel selectModelIn) : base(selectModelIn) {
        WBTools.FindChildByName(skin, "PlayerWaiting/Panel").SetActive(true);
    }
}
