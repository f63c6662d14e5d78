/*
 * Extends the island backdrop with a lightning overlay. Every island material also receives a
 * matching "_DARK" texture and a _LightningModifier value. DoLightning snaps that value to 1 and
 * tweens it back to 0 over 0.2 s, pushing it to all collected materials on each tween step.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

public class IslandsProLayer : IslandsLayer
{
    private const float _FADE_TIME = 0.2f;

    private Color _overlayColor;
    private List<Renderer> _renderers;
    private List<Material> _materials;
    private float _lightningAmount;

    public IslandsProLayer(Camera camera, string sortingLayer, float parallaxMultiplier) :
        base(camera, sortingLayer, parallaxMultiplier){}

    /// <summary>
    /// Called from the base constructor before any island is created, so the lists exist when
    /// _CreateIsland runs.
    /// </summary>
    protected override void _Init() {
        _renderers = new List<Renderer>();
        _materials = new List<Material>();
    }

    public override void Cleanup() {
        // Tweens are killed first so the fade cannot call _UpdateAlpha while materials are being
        // released.
        DoTweenUtil.CleanupTweens(this);
        MaterialUtil.CleanupMaterials(this);
        base.Cleanup();
    }

    public void DoLightning() {
        _lightningAmount = 1f;
        _UpdateAlpha();

        DoTweenUtil.AddTween(this, DOTween.To(() => {
            return _lightningAmount;
        }, x => {
            _lightningAmount = x;
        }, 0f, _FADE_TIME).OnUpdate(_UpdateAlpha));
    }

    protected override void _CreateIslandGradient(Vector3 bottomMid)
    {
        base._CreateIslandGradient(bottomMid);
        _gradientRenderer.color = ColorUtil.FromHex32(0x118FD9AE);
    }

    protected override GameObject _CreateIsland(string resourceName, Vector3 position, float amplitude=DEFAULT_ISLAND_WAVE_AMPLITUDE, float offset=DEFAULT_ISLAND_WAVE_OFFSET) {
        GameObject island = base._CreateIsland(resourceName, position, amplitude, offset);
        // The overlay texture is looked up by the island's resource name plus "_DARK".
        Texture overlayTexture = (Texture)Singleton<ResourceManager>.instance.GetRawByName(resourceName + "_DARK");

        GameObject graphic = WBTools.FindChildByName(island, "Graphic");

        Renderer renderer = graphic.GetComponent<Renderer>();
        Material material = renderer.material;

        _materials.Add(material);
        MaterialUtil.AddMaterial(this, material);

        material.SetTexture("_LightningTex", overlayTexture);
        // Starts at the current lightning amount, which is 0 during construction.
        material.SetFloat("_LightningModifier", _lightningAmount);
        _renderers.Add(renderer);

        return island;
    }

    void _UpdateAlpha() {
        foreach(var mat in _materials) {
            mat.SetFloat("_LightningModifier", _lightningAmount);
        }
    }
}
