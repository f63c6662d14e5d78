/*
 * Replaces the base rule entirely: a part is removed as soon as the camera helper reports anything
 * but "NONE" for it with the given offset, using the camera last passed to SetZoomableCamera.
 */
using UnityEngine;

public class TowerPartRemoveCheckerPuzzle : TowerPartRemoveChecker, IZoomableCameraInjectable
{
    private ZoomableCamera _zoomableCamera;
    private float _offset;

    public TowerPartRemoveCheckerPuzzle(float offset)
    {
        _offset = offset;
    }

    public override bool CheckTowerPart(TowerPart towerPart)
    {
        return _IsTowerPartOutOfScreen(towerPart);
    }

    public void SetZoomableCamera(ZoomableCamera zoomableCamera)
    {
        _zoomableCamera = zoomableCamera;
    }
    
    private bool _IsTowerPartOutOfScreen(TowerPart towerPart)
    {
        string report = BrickOutOfCameraHelper.CheckBrickOutOfCamera(towerPart, _zoomableCamera, _offset);
        return report != "NONE";
    }
}
