using UnityEngine;

/// <summary>
/// Keeps an effect object (a tower part's beam) on the tower part it belongs to.
/// </summary>
public class FollowTowerpartBehaviour : MonoBehaviour
{
    public TowerPart target;

    private void LateUpdate()
    {
        if (target != null && target.hasGameObject)
        {
            transform.position = target.globalPosition;
        }
    }
}
