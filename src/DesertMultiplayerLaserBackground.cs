/// <summary>
/// Laser background whose _AddLayers assigns a PuzzleMultiplayerLaserLayer to _laserLayer, so the
/// inherited forwarding calls reach it.
/// </summary>
public class DesertMultiplayerLaserBackground : DesertLaserBackground {

    public DesertMultiplayerLaserBackground(ZoomableCamera zoomableCamera) : base(zoomableCamera) {

    }

    protected override void _AddLayers() {
        _laserLayer = new PuzzleMultiplayerLaserLayer(_camera, "BackgroundLandscapeFront", 1f);
        _AddLayer(_laserLayer);
    }
}
