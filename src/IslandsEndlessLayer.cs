/*
 * Endless-mode islands layer that sets its own water gradient colours and gradient tint, and loads
 * each island from the resource name with an _ENDLESS suffix.
 */
using UnityEngine;

public class IslandsEndlessLayer : IslandsLayer {

    public IslandsEndlessLayer(Camera camera, string sortingLayer, float parallaxMultiplier) : base(camera, sortingLayer, parallaxMultiplier) {
            
    }

    protected override void _Init() {
        _waterGradientColorBottom = new Color(0.964705882f, 0.1882353f, 0.5176471f);
        _waterGradientColorTop = new Color(1, 0.6666667f, 0.4862745f);
    }

    protected override void _CreateIslandGradient(Vector3 bottomMid) {
        base._CreateIslandGradient(bottomMid);
        _gradientRenderer.color = ColorUtil.FromHex32(0xFFEAC3FF);
    }

    protected override GameObject _CreateIsland(string resourceName, Vector3 position, float amplitude = 0.03f, float offset = 0.05f) {
        // Appends the suffix, so each base island resource needs an _ENDLESS variant under that
        // name.
        GameObject island = base._CreateIsland(resourceName + "_ENDLESS", position, amplitude, offset);
        return island;
    }
}
