/// <summary>
/// Menu foreground: a depth-90 camera, clearing only depth, holding just the standard water layer
/// drawn over the scene.
/// </summary>
public class RaceForegroundMenu : AbstractBackground
{
    public RaceForegroundMenu(ZoomableCamera zoomableCamera) : base(zoomableCamera, "Foreground", "ForegroundCamera", "ForegroundContainer")
    {
        _camera.clearFlags = UnityEngine.CameraClearFlags.Depth;
        _camera.depth = 90;
    }

    protected override void _AddLayers()
    {
        _AddLayer(new WaterLayer("Wind", _camera, 1f, "WATER"));
    }
}
