/*
 * Builds a layered island backdrop above a strip of animated water. The constructor measures the
 * camera's bottom edge and places the water there. It then raises the anchor points by the water
 * height and spawns a still back island, four bobbing side and front islands, and a gradient
 * sprite. Each island's graphic material gets its wave amplitude and offset and is registered with
 * MaterialUtil under this layer, so Cleanup can release it. Every frame, Update pulses the
 * gradient's alpha, scales the islands by the camera zoom and steps each BobbingIsland. Subclasses
 * hook in through _Init, _CreateIsland and _CreateIslandGradient.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class IslandsLayer : BackgroundLayer
{
    /// <summary>
    /// Default wave settings written into each island material as _Amplitude and _YOffset; the back
    /// center island overrides both with zero.
    /// </summary>
    public const float DEFAULT_ISLAND_WAVE_AMPLITUDE = 0.03f;
    public const float DEFAULT_ISLAND_WAVE_OFFSET = 0.05f;

    protected List<GameObject> _islands;
    protected SpriteRenderer _gradientRenderer;

    private List<BobbingIsland> _bobbingIslands;
    private BackgroundWater _backgroundWater;
    /// <summary>
    /// World-space height of the water strip; island anchors are raised by this much so they sit on
    /// top of it.
    /// </summary>
    private const float _WATER_HEIGHT = 6f;

    protected Color _waterGradientColorBottom = new Color(137f / 255f, 146f / 255f, 217f / 255f);
    protected Color _waterGradientColorTop = new Color(61f / 255f, 82f / 255f, 201f / 255f);

    public IslandsLayer(Camera camera, string sortingLayer, float parallaxMultiplier) : base(sortingLayer, parallaxMultiplier) {
        // Runs before any island is made, so an override can prepare state that its _CreateIsland
        // or _CreateIslandGradient override needs; a subclass constructor body would run too late
        // for that.
        _Init();

        // Islands
        Vector3 bottomLeft = camera.ViewportToWorldPoint(Vector3.zero);
        // Uses world x 0 rather than the camera's centre, at the viewport's bottom y.
        Vector3 bottomMid = new Vector3(0f, bottomLeft.y, 0f);
        Vector3 bottomRight = camera.ViewportToWorldPoint(new Vector3(1f, 0f, 0f));
        bottomLeft.z = bottomRight.z = 0f;

        // Water
        _backgroundWater = new BackgroundWater(camera, _WATER_HEIGHT, _waterGradientColorBottom, _waterGradientColorTop);
        GameObject water = _backgroundWater.container;
        water.transform.localPosition = bottomMid;
        AddGameObject(water, -1);

        bottomLeft.y += _WATER_HEIGHT;
        bottomMid.y += _WATER_HEIGHT;
        bottomRight.y += _WATER_HEIGHT;

        _islands = new List<GameObject>();
        _bobbingIslands = new List<BobbingIsland>();

        // Back
        GameObject islandBackBottomCenter = _CreateIsland("ISLAND_BACK_BOTTOM_CENTER", bottomMid, 0f, 0f);
        AddGameObject(islandBackBottomCenter, -1);
        _islands.Add(islandBackBottomCenter);

        // Middle left/right
        GameObject islandMiddleBottomLeft = _CreateIsland("ISLAND_MIDDLE_BOTTOM_LEFT", bottomLeft);
        AddGameObject(islandMiddleBottomLeft, -1);
        _islands.Add(islandMiddleBottomLeft);
        _bobbingIslands.Add(new BobbingIsland(islandMiddleBottomLeft));

        GameObject islandMiddleBottomRight = _CreateIsland("ISLAND_MIDDLE_BOTTOM_RIGHT", bottomRight);
        AddGameObject(islandMiddleBottomRight, -1);
        _islands.Add(islandMiddleBottomRight);
        _bobbingIslands.Add(new BobbingIsland(islandMiddleBottomRight));

        // Made after the middle islands and before the front ones; it must exist before the first
        // Update, which reads _gradientRenderer.
        _CreateIslandGradient(bottomMid);

        // Front left/right
        GameObject islandFrontBottomLeft = _CreateIsland("ISLAND_FRONT_BOTTOM_LEFT", bottomLeft);
        AddGameObject(islandFrontBottomLeft, -1);
        _islands.Add(islandFrontBottomLeft);
        _bobbingIslands.Add(new BobbingIsland(islandFrontBottomLeft));

        GameObject islandFrontBottomRight = _CreateIsland("ISLAND_FRONT_BOTTOM_RIGHT", bottomRight);
        AddGameObject(islandFrontBottomRight, -1);
        _islands.Add(islandFrontBottomRight);
        _bobbingIslands.Add(new BobbingIsland(islandFrontBottomRight));

        // Front
        GameObject islandFrontBottomCenter = _CreateIsland("ISLAND_FRONT_BOTTOM_CENTER", bottomMid);
        AddGameObject(islandFrontBottomCenter, -1);
        _islands.Add(islandFrontBottomCenter);
        _bobbingIslands.Add(new BobbingIsland(islandFrontBottomCenter));
    }

    protected virtual void _Init(){}

    public override void Cleanup() {
        if(_bobbingIslands != null) {
            foreach(var islandBobber in _bobbingIslands) {
                islandBobber.Cleanup();
            }
            // Nulled after cleanup so a second Cleanup call skips the bobbers.
            _bobbingIslands = null;
        }
        if(_backgroundWater != null) {
            _backgroundWater.Cleanup();
        }

        MaterialUtil.CleanupMaterials(this);

        base.Cleanup();
    }

    public override void Update()
    {
        base.Update();

        Color color = _gradientRenderer.color;
        // Sine with a 5 second period, so alpha swings between 0.3 and 0.7: 0.5 at t = 0 and 0.7
        // at t = 1.25 s.
        color.a = 0.5f + Mathf.Sin(Time.time * Mathf.PI * 2f / 5f) / 5f;
        _gradientRenderer.color = color;

        foreach(GameObject island in _islands) {
            // Scale is 1 - 1/(10·zoom): zoom 1 gives 0.9 and zoom 2 gives 0.95, so islands
            // approach full size as zoom grows.
            float amount = 1f / _zoom;
            island.transform.localScale = new Vector3(1f - (amount / 10), 1f - (amount / 10), 1f);
        }

        foreach(var islandBobber in _bobbingIslands) {
            islandBobber.Update();
        }
    }

    protected virtual void _CreateIslandGradient(Vector3 bottomMid) {
        GameObject islandGradientGameObject = Singleton<ResourceManager>.instance.InstantiateByName("ISLAND_GRADIENT", bottomMid);
        AddGameObject(islandGradientGameObject, -1);
        _gradientRenderer = islandGradientGameObject.GetComponent<SpriteRenderer>();
    }

    protected virtual GameObject _CreateIsland(string resourceName, Vector3 position, float amplitude=DEFAULT_ISLAND_WAVE_AMPLITUDE, float offset=DEFAULT_ISLAND_WAVE_OFFSET) {
        GameObject island = Singleton<ResourceManager>.instance.InstantiateByName(resourceName, position);
        GameObject graphic = WBTools.FindChildByName(island, "Graphic");

        Renderer renderer = graphic.GetComponent<Renderer>();
        Material material = renderer.material;

        // Registered so MaterialUtil.CleanupMaterials in Cleanup can release this renderer's own
        // material instance.
        MaterialUtil.AddMaterial(this, material);

        material.SetFloat("_Amplitude", amplitude);
        material.SetFloat("_YOffset", offset);

        return island;
    }
}
