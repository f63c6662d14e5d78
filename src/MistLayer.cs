/*
 * Builds a tinted mist from the CURSED_LINE_MIST prefab, whose Clouds child carries an animated
 * material and whose Solid child fills below it. The constructor sets the colour, the horizontal
 * shader offset and the cloud height. UpdateSizeAndPosition stretches both parts to a given
 * rectangle, and ChangeSpeed changes the cloud wave speed.
 */
using UnityEngine;
using TMPro;

public class MistLayer : BackgroundLayer
{
    private const float _CLOUD_POSITION_SCALE = 4f;

    private GameObject _mist;
    private SpriteRenderer _mistCloudsRenderer, _mistSolidRenderer;

    public MistLayer(string sortingLayer, float parallaxMultiplier, Color mistColor, float xOffset=0f, float yScale=1f) : base(sortingLayer, parallaxMultiplier) {
        _mist = Singleton<ResourceManager>.instance.InstantiateByName(ResourceName.CURSED_LINE_MIST, Vector3.zero, _layerContainer);
        _mistCloudsRenderer = WBTools.FindChildByName(_mist, "Clouds").GetComponent<SpriteRenderer>();
        _mistSolidRenderer = WBTools.FindChildByName(_mist, "Solid").GetComponent<SpriteRenderer>();

        _mistCloudsRenderer.color = mistColor;
        _mistSolidRenderer.color = mistColor;

        Material material = _mistCloudsRenderer.material;

        MaterialUtil.AddMaterial(this, material);
        material.SetFloat("_XOffset", xOffset);

        Vector3 scale = _mistCloudsRenderer.transform.localScale;
        scale.y *= yScale;
        _mistCloudsRenderer.transform.localScale = scale;

        Vector3 yOffset = _mistCloudsRenderer.transform.localPosition;
        // Cloud y is 1 - (1 - yScale)·4, so yScale 1 keeps it at 1 and yScale 0.5 drops it to -1.
        yOffset.y = 1 - (1 - yScale) * _CLOUD_POSITION_SCALE;
        _mistCloudsRenderer.transform.localPosition = yOffset;

        AddGameObject(_mist);
    }

    public override void Cleanup () {
        MaterialUtil.CleanupMaterials(this);
        base.Cleanup();
    }

    public void UpdateSizeAndPosition(Vector3 bottomLeft, Vector3 topRight) {
        float width = topRight.x - bottomLeft.x;
        float height = topRight.y - bottomLeft.y;

        // Moves the mist's origin to the rectangle's top edge at x 0.
        _mist.transform.position = new Vector3(0, topRight.y, 0);

        // The ratio of wanted width to current rendered width is multiplied into the existing
        // scale, so repeated calls land on the target instead of compounding; wanting 20 with 10
        // rendered doubles x.
        float cloudsWidthScale = width / _mistCloudsRenderer.bounds.size.x;
        Vector3 cloudsScale = _mistCloudsRenderer.transform.localScale;
        cloudsScale.x *= cloudsWidthScale;
        _mistCloudsRenderer.transform.localScale = cloudsScale;

        float solidWidthScale = width / _mistSolidRenderer.bounds.size.x;
        float solidHeightScale = height / _mistSolidRenderer.bounds.size.y;
        Vector3 solidScale = _mistSolidRenderer.transform.localScale;
        solidScale.x *= solidWidthScale;
        solidScale.y *= solidHeightScale;
        _mistSolidRenderer.transform.localScale = solidScale;
    }

    public void ChangeSpeed(float newSpeed) {
        Material material = _mistCloudsRenderer.material;
        material.SetFloat("_WaveSpeed", newSpeed);
    }

}
