/*
 * Draws the winner highlight on its own camera, layered over the game view. Every public method
 * forwards to the single WinnerHighlightLayer, so camera, wizard and world id must be given to it,
 * and ShowWinner called, only after _AddLayers has created that layer.
 */
using UnityEngine;

/// <summary>
/// Lights the winners when a round ends; the setters and ShowWinner forward to its one layer.
/// </summary>
public class WinnerHighlightBackground : AbstractBackground, ICameraInjectable, IWizardInjectable, IWorldIdInjectable
{
    private WinnerHighlightLayer _winnerHighlightLayer;

    //======================================================================

    public WinnerHighlightBackground(ZoomableCamera zoomableCamera) : base(zoomableCamera, "Foreground", BackgroundCameraNames.WINNER_HIGHLIGHT, BackgroundContainerNames.WINNER_HIGHLIGHT)
    {
        // With depth 91 this camera renders after any camera of lower depth. Clearing only depth
        // keeps their image and draws the highlight on top of it.
        _camera.depth = 91;
        _camera.clearFlags = CameraClearFlags.Depth;
        // The container is placed at z -200.
        _container.transform.position = new Vector3(0, 0, -200f);
    }

    //======================================================================

    public void ShowWinner()
    {
        _winnerHighlightLayer.ShowWinner();
    }

    //======================================================================

    public void SetCamera(Camera camera)
    {
        _winnerHighlightLayer.SetCamera(camera);
    }

    public void SetWizard(AbstractWizard wizard)
    {
        _winnerHighlightLayer.SetWizard(wizard);
    }

    public void SetWorldId(int worldID)
    {
        _winnerHighlightLayer.SetWorldId(worldID);
    }

    //======================================================================

    protected override void _AddLayers()
    {
        // The layer is stored before being added so the setters and ShowWinner can reach it.
        _winnerHighlightLayer = new WinnerHighlightLayer(_camera, "Background", 0);
        _AddLayer(_winnerHighlightLayer);
    }
}
