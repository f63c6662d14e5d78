/*
 * Sand and sand-storm layers drawn over the scene by a camera on the Foreground layer. Its depth
 * of 90 is the highest camera depth set in these files, so it renders after the others and clears
 * only depth.
 */
using UnityEngine;

public class DesertForeground : AbstractBackground {
    private const uint _COLOR = 0xE9AA5D5E;

    public DesertForeground(ZoomableCamera zoomableCamera) : base(zoomableCamera, "Foreground", BackgroundCameraNames.FOREGROUND, BackgroundContainerNames.FOREGROUND) {
        _camera.clearFlags = CameraClearFlags.Depth;
        _camera.depth = 90f;
    }

    protected override void _AddLayers() {
        _AddLayer(new SandLayer("DESERT_SAND_FOREGROUND", _camera, "BackgroundLandscapeFront", 1f));
        _AddLayer(new SandStormLayer("DESERT_SAND_STORM_FRONT", ColorUtil.FromHex32(_COLOR), _camera, "BackgroundLandscapeFront", 1f));
    }
}
