/*
 * Renders one character entry by creating the skin named after the wizard id and showing either
 * its PlayerReady or its PlayerWaiting child. The constructor caches those children, the Logo, and
 * the Animator on PlayerReady/Wizard, then starts in the waiting state. Poke fires one of two
 * animation triggers at random on that animator. SetMaterial applies one material to every Image
 * under PlayerWaiting and to the Logo.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class CharacterScrollPanelItemRenderer : ScrollPanelItemRenderer {
    private GameObject _readyObject;
    private GameObject _waitingObject;
    private GameObject _logoObject;

    private Animator _wizardAnimator;

    public CharacterScrollPanelItemRenderer(SelectModel selectModelIn) : base(selectModelIn) {
        CharacterModel characterModel = (CharacterModel)selectModelIn;

        skin = Singleton<ResourceManager>.instance.InstantiateByName("CHARACTER_SELECT_ITEM_" + characterModel.wizardId.ToString());

        _readyObject = WBTools.FindChildByName(skin, "PlayerReady");
        _waitingObject = WBTools.FindChildByName(skin, "PlayerWaiting");
        _logoObject = WBTools.FindChildByName(skin, "Logo");

        // The skin must have a Wizard child with an Animator under PlayerReady, which Poke uses.
        _wizardAnimator = WBTools.FindChildByName(_readyObject, "Wizard").GetComponent<Animator>();

        SetReady(false);
    }

    public void SetReady(bool value) {
        _readyObject.SetActive(value);
        _waitingObject.SetActive(!value);
    }

    public void Poke() {
        if(_wizardAnimator != null) {
            string[] pokes = new string[] { "Poke01", "Poke02" };
            // An int Random.Range with upper bound 2 gives 0 or 1, so each trigger is equally
            // likely.
            _wizardAnimator.SetTrigger(pokes[UnityEngine.Random.Range(0, pokes.Length)]);
        }
    }

    public void SetMaterial(Material material) {
        List<GameObject> children = new List<GameObject>();
        // Only the waiting view is recoloured; PlayerReady is left unchanged.
        children = WBTools.GetAllChildGameObjectsRecursive(_waitingObject);

        foreach (GameObject child in children) {
            Image img = child.GetComponent<Image>();
            if (img != null) {
                img.material = material;
            }
        }

        // The logo is optional, and a logo without an Image is skipped.
        if(_logoObject != null) {
            Image logoImg = _logoObject.GetComponent<Image>();

            if(logoImg != null) {
                logoImg.material = material;
            }
        }
    }
}
