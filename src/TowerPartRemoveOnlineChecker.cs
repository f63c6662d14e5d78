/*
 * Removes a part only once its game object is gone; its position is ignored.
 */
using UnityEngine;

public class TowerPartRemoveOnlineChecker : TowerPartRemoveChecker
{
    public override bool CheckTowerPart(TowerPart towerPart)
    {
        return !towerPart.hasGameObject;
    }
}
