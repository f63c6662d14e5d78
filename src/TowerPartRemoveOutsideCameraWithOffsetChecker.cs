/*
 * Same keep-or-remove logic as the parent, but the off-screen test passes the constructor's offset
 * to the camera helper instead of zero.
 */
using UnityEngine;

public class TowerPartRemoveOutsideCameraWithOffsetChecker : TowerPartRemoveOutsideCameraChecker
{
    private float _offset;

    public TowerPartRemoveOutsideCameraWithOffsetChecker(float offset)
    {
        _offset = offset;
    }

    protected override bool _IsTowerPartOutOfScreen(TowerPart towerPart)
    {        
        string report = BrickOutOfCameraHelper.CheckBrickOutOfCamera(towerPart, _zoomableCamera, _offset);
        return report != "NONE";
    }

}
