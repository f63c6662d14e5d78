/*
 * Each physics step blows a horizontal wind across the top of the tower. Its strength moves
 * between the minimum and maximum on a five-second sine cycle, and ten horizontal raycasts stacked
 * downward from just below the tower height each push the first Brick they hit. Force weakens by
 * 2% per row downward. The brick tagged "currentBrick" and bricks carrying a BubbleBrickModifier
 * are left alone.
 */
using UnityEngine;
using System.Collections.Generic;

public class WindController : IFixedUpdatable
{
    private struct WindStep
    {
        public float y;
        public float force;

        public WindStep(float yIn, float forceIn)
        {
            y = yIn;
            force = forceIn;
        }
    }

    private const float _BASE_WIND_STRENGTH = 0.8f;
    private const float _LERP_FACTOR = 0.2f;
    private const int _STEPS = 10;
    private const float _STEP_SIZE = 1f;
    private const float _FORCE_DECREASE = 0.02f;
    private const float _PHASE_DURATION = 5f;
    private const float _Y_OFFSET = 0.5f;
    private const int _X_OFFSET = 10;
    private const float _WIND_INCREASE_HEIGHT = 4f;

    public float phase = 0f;
    private GameObject _container;
    private Tower _tower;
    private readonly float _windStrengthMax;
    private readonly float _windStrengthMin;
    private float _currentY;
    private float _targetY;

    public WindController(
        GameObject container,
        Tower tower,
        float windStrengthMax,
        float windStrengthMin,
        int initialWindDirection
    )
    {
        _container = container;
        _tower = tower;
        _windStrengthMax = windStrengthMax;
        _windStrengthMin = windStrengthMin;
        // The direction sign applies to both bounds, so direction -1 with max 2 and min 1 gives -2
        // and -1, and the wind blows left.
        _windStrengthMax *= initialWindDirection;
        _windStrengthMin *= initialWindDirection;

        _currentY = _tower.height;
        _targetY = _currentY;
    }

    public void FixedUpdate()
    {
        // (sin + 1) / 2 runs from 0 to 1, so phase sweeps from min to max and back once every
        // _PHASE_DURATION seconds.
        phase = ((Mathf.Sin( Time.time / _PHASE_DURATION * 2 * Mathf.PI ) + 1) / 2) * (_windStrengthMax - _windStrengthMin) + _windStrengthMin;

        // base wind strength with variation
        float finalForce = phase * _BASE_WIND_STRENGTH;

        // At zero strength no rays are cast.
        if ( finalForce == 0 ) return;

        if (finalForce == 0)
        {
            return;
        }

        RaycastHit2D hit;

        // drive wind with game
        float x = _container.transform.position.x;

        // currently we're assuming this is always tower position minus offset
        _targetY = _tower.height;
        _currentY = _targetY  - _Y_OFFSET;

        List<WindStep> wind = new List<WindStep>();

        float force = finalForce;
        // Row i sits i units below the top row, and its force is scaled by 0.98^i; row 9 keeps
        // about 0.834 of the top force.
        for ( int i = 0; i < _STEPS; i++ )
        {
            wind.Add( new WindStep( _currentY - ( float )i * _STEP_SIZE, force ) );
            force = force * ( 1f - _FORCE_DECREASE );
        }
        
        for ( int i = 0, l = wind.Count; i < l; i++ )
        {
            WindStep wStep = wind[i];
            int dirX = wStep.force < 0f ? -1 : 1;

            // check horizontal for hits to add forces
            Vector2 rayOrigin = new Vector3( x - ( ( float )( dirX * _X_OFFSET ) ), wStep.y );
            // Starting 10 units upwind and casting 20 units covers 10 units on each side of the
            // container's x; only the first collider hit in a row is pushed.
            hit = Physics2D.Raycast( rayOrigin, dirX == -1 ? Vector2.left : Vector2.right, 20f );

            if ( hit.collider != null )
            {
                // Maps the hit collider back to the part that registered it in
                // TowerPart._UpdateColliders.
                TowerPart temp = TowerPartColliderManager.GetTowerPart(hit.collider);

                if ( temp is Brick )
                {
                    Brick b = ( Brick ) temp;

                    // don't apply wind to current brick
                    // or moving up bricks
                    if ( b.tag != "currentBrick" &&
                         !b.HasModifier<BubbleBrickModifier>() )
                    {
                        b.AddForceAtPosition( new Vector2( wStep.force, 0f ), hit.point, ForceMode2D.Force );
                    }
                }
            }
        }
    }
}
