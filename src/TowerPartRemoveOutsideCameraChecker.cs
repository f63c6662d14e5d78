/*
 * Keeps parts that leave the camera view unless _IsTowerPartToBeRemoved says to drop them,
 * recording the state in outOfScreen. Only off-screen parts can be removed here, and the base
 * class's y limit is not used.
 */
using UnityEngine;

public class TowerPartRemoveOutsideCameraChecker : TowerPartRemoveChecker, IZoomableCameraInjectable
{
    protected ZoomableCamera _zoomableCamera;
    
    public override bool CheckTowerPart(TowerPart towerPart)
    {
        if(_IsTowerPartOutOfScreen(towerPart))
        {
            if(!_IsTowerPartToBeRemoved(towerPart))
            {
                // The flag is set only when the part is kept; a part returned for removal keeps
                // whatever flag it had.
                towerPart.outOfScreen = true;
                return false;
            }
            else
            {
                return true;
            }
        }
        else
        {
            towerPart.outOfScreen = false;
        }
        return false;
    }

    public void SetZoomableCamera(ZoomableCamera zoomableCamera)
    {
        _zoomableCamera = zoomableCamera;
    }

    protected virtual bool _IsTowerPartOutOfScreen(TowerPart towerPart)
    {
        string report = BrickOutOfCameraHelper.CheckBrickOutOfCamera(towerPart, _zoomableCamera, 0f);
        return report != "NONE";
    }

    protected virtual bool _IsTowerPartToBeRemoved(TowerPart towerPart)
    {
        return towerPart is Brick && towerPart.isFalling;
    }
}
