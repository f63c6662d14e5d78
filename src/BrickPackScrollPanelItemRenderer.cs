/*
 * Renders one brick pack entry in a scroll panel by creating the skin named after the pack id and
 * switching its Selected and Unselected children. SetReady swaps those two children, and when
 * turning on it plays a short elastic scale bounce on the Graphic child. The bounce is registered
 * with DoTweenUtil so that Cleanup can stop it. SetMaterial applies one material to every Image
 * under Unselected and to the Graphic.
 */
using UnityEngine;
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine.UI;

public class BrickPackScrollPanelItemRenderer : ScrollPanelItemRenderer {
    private GameObject _selectedGraphic;
    private GameObject _unselectedGraphic;
    private GameObject _graphic;

    public BrickPackScrollPanelItemRenderer(SelectModel selectModelIn) : base(selectModelIn) {
        BrickPackModel brickPackModel = (BrickPackModel)selectModelIn;

        skin = Singleton<ResourceManager>.instance.InstantiateByName("BRICK_PACK_SELECT_ITEM_" + brickPackModel.brickPackId);

        // Hidden by default; the single-player subclass turns this panel back on.
        WBTools.FindChildByName(skin, "Unselected/Panel").SetActive(false);
        _selectedGraphic = WBTools.FindChildByName(skin, "Selected");
        _unselectedGraphic = WBTools.FindChildByName(skin, "Unselected");
        _graphic = WBTools.FindChildByName(skin, "Graphic");

        _unselectedGraphic.SetActive(true);
        _selectedGraphic.SetActive(false);
    }

    public override void Cleanup() {
        // Tweens registered against this renderer are cleared before the base cleanup runs.
        DoTweenUtil.CleanupTweens(this);

        base.Cleanup();
    }

    public void SetReady(bool value) {
        _selectedGraphic.SetActive(value);
        _unselectedGraphic.SetActive(!value);

        if (value) {
			// Starts 10% wider on x and tweens back to normal scale over 0.6 seconds.
			_graphic.transform.localScale = new Vector3(1.1f, 1.0f, 1.0f);
			DoTweenUtil.AddTween(this,
                _graphic.transform.DOScale(Vector3.one, 0.6f).SetEase(Ease.OutElastic));
		}
    }

    public void SetMaterial(Material material) {
        List<GameObject> children = new List<GameObject>();
        // The new list replaces the empty one, and Graphic is then added so it gets the material
        // as well.
        children = WBTools.GetAllChildGameObjectsRecursive(_unselectedGraphic);
        children.Add(_graphic);

        foreach (GameObject child in children) {
            Image img = child.GetComponent<Image>();
            // Children without an Image component are skipped.
            if (img != null) {
                img.material = material;
            }
        }
    }
}
