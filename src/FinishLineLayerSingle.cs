/*
 * Single-player finish line that uses its own prefab and stays hidden until AnimateIn shows it,
 * optionally with a sound and a poof effect at each child.
 */
using UnityEngine;

public class FinishLineLayerSingle : FinishLineLayer {
    public FinishLineLayerSingle(string sortingLayer, Camera backgroundCamera, float parallaxMultiplier) : base(sortingLayer, backgroundCamera, parallaxMultiplier) {
        _finishLineObject.SetActive(false);
    }

    public void AnimateIn(bool instant = false) {
        _finishLineObject.SetActive(true);

        // Instant skips the sound and the poofs.
        if(!instant) {
            MonoBehaviourSingleton<AudioManager>.instance.PlaySfx("SFX_BRICK_SPAWN");

            for (int i=0; i<_finishLineObject.transform.childCount; i++) {
                GameObject child = _finishLineObject.transform.GetChild(i).gameObject;
                GameObject poof = Singleton<ResourceManager>.instance.InstantiateByName("BRICK_SPAWN_POOF_SMALL");
                // Parented beside the line rather than under it, then moved to the child's world
                // position.
                poof.transform.SetParent(_finishLineObject.transform.parent);
                poof.transform.position = child.transform.position;
                WBTools.SetLayerRecursively(poof, _finishLineObject.layer);
            }
        }
    }

    public override void SetGameModel(GameModel gameModel) {
        base.SetGameModel(gameModel);

        // Undoes the activation done by the base, so height tracking is on but the line stays
        // hidden.
        _finishLineObject.SetActive(false);
    }
    protected override string _GetResource() {
        return "FINISH_LINE_SINGLE";
    }
}
