/*
 * Sets up a dedicated camera and container that draw a single highlight layer above the race
 * foreground, and passes camera, wizard, world-id and show-winner calls straight through to that
 * layer. _AddLayers must have created the layer before any forwarding method runs, since each one
 * dereferences the field.
 */
using UnityEngine;

public class LoserHighlightBackground : AbstractBackground, ICameraInjectable, IWizardInjectable, IWorldIdInjectable
{
    private LoserHighlightLayer _loserHightlightLayer;

    //======================================================================

    public LoserHighlightBackground(ZoomableCamera zoomableCamera) : base(zoomableCamera, "Foreground", "LoserHighlightBackgroundCamera", "LoserHighlightBackgroundContainer")
    {
        // Depth 91 sorts this camera after the depth-90 foreground cameras, and clearing only
        // depth keeps their pixels, so the highlight draws on top.
        _camera.depth = 91;
        _camera.clearFlags = CameraClearFlags.Depth;
        _container.transform.position = new Vector3(0, 0, -200f);
    }

    //======================================================================

    public void ShowWinner()
    {
        _loserHightlightLayer.ShowWinner();
    }

    //======================================================================

    public void SetCamera(Camera camera)
    {
        _loserHightlightLayer.SetCamera(camera);
    }

    public void SetWizard(AbstractWizard wizard)
    {
        _loserHightlightLayer.SetWizard(wizard);
    }

    public void SetWorldId(int worldID)
    {
        _loserHightlightLayer.SetWorldId(worldID);
    }

    //======================================================================

    protected override void _AddLayers()
    {
        _loserHightlightLayer = new LoserHighlightLayer(_camera, "Background", 0);
        _AddLayer(_loserHightlightLayer);
    }
}
