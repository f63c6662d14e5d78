/*
 * Decides whether a tower part should be removed: true once it has no game object or drops below y
 * -20.
 */
using UnityEngine;

public class TowerPartRemoveChecker 
{
    protected const float _REMOVE_Y = -20f;

    public virtual bool CheckTowerPart(TowerPart towerPart)
    {
        if (!towerPart.hasGameObject || towerPart.y < _REMOVE_Y)
            {
                return true;
            }
            return false;
    }
}
