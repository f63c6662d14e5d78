using UnityEngine;

/// <summary>
/// Shows the trail effect from where a brick was lost to the brick's current position for half a
/// second. The constructor spawns the trail prefab under the brick parent and sets the fade time of
/// its three child trails. Update counts down, points the trail at the brick again each frame, and
/// destroys the trail when time runs out.
/// </summary>
public class RespawnTrailController : IUpdatable
{
    private GameObject _trailContainer;
    private System.Collections.Generic.List<RespawnTrailBehaviour> _trailBehaviours;
    private Vector3 _startPosition;
    private float _time;
    private Brick _currentBrick;

    private float _TRAIL_TIME = 0.5f;

    public RespawnTrailController(Brick currentBrick, Vector3 brickLostPosition, GameObject brickParent)
    {
        _currentBrick = currentBrick;
        _startPosition = brickLostPosition;
        _trailContainer = Singleton<ResourceManager>.instance.InstantiateByName("TRAIL", _startPosition, brickParent);
        // Puts every part of the trail on the brick parent's layer.
        WBTools.SetLayerRecursively(_trailContainer, brickParent.layer);

        _trailBehaviours = new System.Collections.Generic.List<RespawnTrailBehaviour>();
        for (int i = 0; i < 3; i++)
        {
            // The prefab must contain children named Trail1 to Trail3 that carry the trail
            // behaviour.
            _trailBehaviours.Add(WBTools.FindChildByName(_trailContainer, "Trail" + (i + 1)).GetComponent<RespawnTrailBehaviour>());
            _trailBehaviours[i].effectTime = _TRAIL_TIME;
        }

        _time = _TRAIL_TIME;
        _UpdateTrail();
    }

    public void Cleanup()
    {
        if (_trailContainer != null)
        {
            GameObject.Destroy(_trailContainer);
            _trailContainer = null;
        }
    }

    public void Update()
    {
        _time -= Time.deltaTime;
        if (_time <= 0)
        {
            GameObject.Destroy(_trailContainer);
            _trailContainer = null;
        }
        else
        {
            _UpdateTrail();
        }
    }

    private void _UpdateTrail()
    {
        if (_trailContainer != null)
        {
            _trailContainer.transform.localPosition = _startPosition;
            // For example, a brick 3 right and 4 up from the start gives a trail length of 5 and a
            // rotation of about 53° about z.
            var dir = (_currentBrick.localPosition - _startPosition);
            foreach (var renderer in _trailBehaviours)
            {
                renderer.length = dir.magnitude;
            }
            float angle = Mathf.Atan2(dir.y, dir.x);
            _trailContainer.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, angle * Mathf.Rad2Deg));
        }
    }
}
