/*
 * Extends the offset camera check so that, once a part is off screen, it is removed if it is a
 * falling brick or a brick carrying a GhostsBrickModifier.
 */
using UnityEngine;

public class TowerPartRemoveCheckerSurvival : TowerPartRemoveOutsideCameraWithOffsetChecker
{
    public TowerPartRemoveCheckerSurvival(float offset):base(offset)
    {
    }

    protected override bool _IsTowerPartToBeRemoved(TowerPart towerPart)
    {
        //remove out of bounds or falling
        if(base._IsTowerPartToBeRemoved(towerPart))
            {
                return true;
            }

        if( towerPart is Brick && ( towerPart as Brick).HasModifier<GhostsBrickModifier>())
        {
            return true;
        }
        return false;
    }



}
