/*
 * Moves a spell orb rightward on a dynamic 2D physics body while it bobs up and down, and
 * completes it once it passes local x 8. FixedUpdate alternates between a strong and a weak upward
 * force, switching when vertical speed crosses plus or minus 4. It also tilts the orb by its
 * vertical speed.
 */
using UnityEngine;
using DG.Tweening;

public class FloatingSpellOrb : SpellOrb
{
    private const float _SPEED = 0.04f;
    private const int _MAX_X_POSITION = 8;
    private const int _MAX_VERTICAL_SPEED = 4;

    private Rigidbody2D _rigidBody;
    private bool _ascending = true;

    //--------------------------
    // PUBLIC METHODS
    //--------------------------
    public FloatingSpellOrb(GameObject startParent = null) : base(startParent)
    {

    }

    //--------------------------
    // PRIVATE METHODS
    //--------------------------
    protected override void _Init()
    {
        base._Init();
        _rigidBody = _gameObject.GetComponent<Rigidbody2D>();
        // Dynamic so that the forces added in FixedUpdate move the body.
        _rigidBody.bodyType = RigidbodyType2D.Dynamic;
    }

    //--------------------------
    // EVENT HANDLERS
    //--------------------------
    public override void FixedUpdate()
    {
        if (_rigidBody != null)
        {
            // The tilt in degrees is twice the vertical speed: rising at 4 units per second gives
            // 8 degrees.
            _gameObject.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, _rigidBody.velocity.y * 2));
            if(_ascending)
            {
                // The push of 25 lasts until upward speed passes 4. The push of 10 then lets the
                // velocity drop until it falls below -4, and the strong push resumes.
                _rigidBody.AddForce(new Vector2(1, 25));
                if(_rigidBody.velocity.y > _MAX_VERTICAL_SPEED)
                {
                    _ascending = false;
                }
            }
            else
            {
                _rigidBody.AddForce(new Vector2(1, 10));
                if (_rigidBody.velocity.y < -_MAX_VERTICAL_SPEED)
                {
                    _ascending = true;
                }
            }
            
        }
        // This checks local x against 8, the same value as _MAX_X_POSITION, and runs even without
        // a rigidbody.
        if(_gameObject.transform.localPosition.x > 8)
        {
            _OnComplete();
        }
    }
}
