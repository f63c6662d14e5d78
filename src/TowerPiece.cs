/*
 * Tower part that plays a spawn effect when initialized. It caches its top and width from the
 * combined bounds of its colliders and recomputes them in Update while either cached value is
 * negative.
 */
using UnityEngine;

public class TowerPiece : TowerPart
{
    private string _spawnResource;
    /// <summary>
    /// -1 marks a value as not yet computed; a top that is truly negative also makes Update
    /// recompute each frame.
    /// </summary>
    private float _cachedTop = -1f;
    private float _cachedWidth = -1f;

    public TowerPiece(string spawnResource = "BRICK_SPAWN_POOF", GameObject startParent = null) : base(
        startParent
    )
    {
        _spawnResource = spawnResource;
    }

    protected override void _Init()
    {
        base._Init();
        ShowEffect( _spawnResource, true );
        _UpdateBounds();
    }

    public override void Update()
    {
        base.Update();

        if ( _cachedTop < 0 || _cachedWidth < 0 )
        {
            _UpdateBounds();
        }
    }

    private void _UpdateBounds()
    {
        if ( !hasGameObject ) { return; }

        float minX = float.MaxValue;
        float minY = float.MaxValue;
        float maxX = float.MinValue;
        float maxY = float.MinValue;

        // Null colliders are skipped; the bounds are the world-space union of all the others.
        foreach ( Collider2D c in colliders )
        {
            if ( c != null )
            {
                Vector3 min = c.bounds.min;
                Vector3 max = c.bounds.max;
                minX = Mathf.Min( minX, min.x );
                minY = Mathf.Min( minY, min.y );
                maxX = Mathf.Max( maxX, max.x );
                maxY = Mathf.Max( maxY, max.y );
            }
        }

       Vector3 globalBounds = new Vector3(
            0,
            maxY
        );

        // Only maxY is converted, so the cached top is in game-world space while the width stays a
        // world-space difference.
        if ( _gameObject != null &&
             gameWorldTransform != null &&
             _gameObject.transform.parent != gameWorldTransform )
        {
            // We want the top coords in tower-space
            maxY = gameWorldTransform.InverseTransformPoint( globalBounds ).y;
        }
        _cachedTop = maxY;
        _cachedWidth = maxX - minX;
    }

    protected override float _GetTop()
    {
        return _cachedTop;
    }

    protected override float _GetWidth()
    {
        return _cachedWidth;
    }
}
