/*
 * Wraps one physics element of the tower. On initialization it looks up a Rigidbody2D on the
 * object or a parent, a child named "Graphic" (or the object itself) and the colliders under a
 * child named "Collider". Those colliders are registered with TowerPartColliderManager so collider
 * hits can be mapped back to this part. Position is cached in the space of gameWorldTransform when
 * one is set, and velocity goes to the part's own rigidbody, then a parent rigidbody, then a plain
 * field. The part also manages one attached beam object, per-renderer materials and graphics added
 * under its graphic, and raises events for splashes and beam changes. Subclasses supply top,
 * bottom, width and height.
 */
using UnityEngine;

using System;
using System.Collections.Generic;

public class TowerPart : WorldObject
{
    /// <summary>
    /// Base value of maxDistanceFromCenter, multiplied by scale in _SetScale.
    /// </summary>
    private const float _MAX_DIAGONAL = 2.237f;
    /// <summary>
    /// isFalling is true once vertical velocity is below this, that is, moving down faster than 3
    /// units per second.
    /// </summary>
    private const float _FALLING_SPEED = -3f;
    /// <summary>
    /// isInstable is true once the speed in any direction exceeds this.
    /// </summary>
    private const float _INSTABLE_SPEED = 0.5f;

    public bool canBeZapped;
    public bool ignoreInHeightCalculations;

    protected Transform _gameWorldTransform;
    /// <summary>
    /// These flags stand in for null checks on the matching references; Update recomputes them once
    /// the game object is gone.
    /// </summary>
    protected bool _hasGameWorldTransform;
    protected bool _parentIsGameWorldTransform;
    protected GameObject _graphic;
    protected bool _ignoreInHeightCalculations;
    protected bool _hasGraphic;
    private bool _outOfScreen;

    protected Rigidbody2D _rigidBody;
    protected Rigidbody2D _parentRigidBody;
    protected bool _hasRigidBody;
    protected bool _hasParentRigidBody;
    /// <summary>
    /// Holds velocity only for parts that have neither their own rigidbody nor a parent rigidbody.
    /// </summary>
    private Vector2 _velocity;
    
    private GameObject _beamObject;
    private bool _allowCollision = true;
    protected Material _material;

    protected float _scale = 1f;
    /// <summary>
    /// Mass read from the rigidbody at init. Scaling multiplies this value rather than the current
    /// mass, so repeated scaling does not compound.
    /// </summary>
    protected float _initialMass = 1f;

    protected List<GameObject> _childGameObjects = new List<GameObject>();

    public TowerPart(GameObject startParent = null) : base(startParent)
    {
    }
    
    public event Action<TowerPart> towerPartSplash;
    public event Action<TowerPart, string> addBeam;
    public event Action<TowerPart> removeBeam;

    public Collider2D[] colliders { get; private set; }

    public float scale
    {
        get { return _scale; }
        set { _SetScale( value ); }
    }

    public float maxDistanceFromCenter { get; private set; }

    public float top
    {
        get { return _GetTop(); }
    }

    public float bottom
    {
        get { return _GetBottom(); }
    }

    public float width
    {
        get { return _GetWidth(); }
    }

    public float height
    {
        get { return _GetHeight(); }
    }

    public float x
    {
        get { return _cachedLocalPosition.x; }
    }

    public float y
    {
        get { return _cachedLocalPosition.y; }
    }

    public Vector2 velocity
    {
        get { return _GetVelocity(); }
        set { _SetVelocity( value ); }
    }

    public float mass
    {
        // Without a rigidbody, mass reads as 0 and writes are ignored.
        get { return _hasRigidBody ? _rigidBody.mass : 0f; }
        set
        {
            if ( _hasRigidBody )
            {
                _rigidBody.mass = value;
            }
        }
    }

    public Vector3 graphicLocalPosition
    {
        get { return _hasGraphic ? _graphic.transform.localPosition : Vector3.zero; }
        set
        {
            if ( _hasGraphic )
            {
                _graphic.transform.localPosition = value;
            }
        }
    }

    public Quaternion graphicLocalRotation
    {
        get
        {
            return _hasGraphic ? _graphic.transform.localRotation : Quaternion.identity;
        }
        set
        {
            if ( _hasGraphic )
            {
                _graphic.transform.localRotation = value;
            }
        }
    }

    public bool outOfScreen
    {
        get { return _outOfScreen; }
        set { _SetOutOfScreen( value ); }
    }

    public string tag
    {
        get { return hasGameObject ? _gameObject.tag : null; }
    }

    public Transform gameWorldTransform
    {
        get { return _gameWorldTransform; }
        set { _SetGameWorldTransform( value ); }
    }

    public bool isFalling
    {
        get { return _GetIsFalling(); }
    }

    public bool isInstable
    {
        get { return _GetIsInstable(); }
    }

    public bool allowCollision
    {
        get { return _allowCollision; }
        set { _SetAllowCollision( value ); }
    }

    protected override void _Init()
    {
        base._Init();
        // True when the part sits directly under the game world; in that case its local position
        // is already in game-world space.
        _parentIsGameWorldTransform = ( _hasGameWorldTransform &&
                                        _gameObject.transform.parent == gameWorldTransform );
        maxDistanceFromCenter = _MAX_DIAGONAL;
        _rigidBody = WBTools.FindComponentInParent<Rigidbody2D>( _gameObject, true );
        _hasRigidBody = _rigidBody != null;
        if ( _hasRigidBody ) { _initialMass = mass; }
        _graphic = WBTools.FindChildByName( gameObject, "Graphic" );
        
        // Because of this fallback, _hasGraphic is true after a normal init, and graphic calls
        // then act on the whole object.
        if ( _graphic == null ) { _graphic = _gameObject; }

        _hasGraphic = _graphic != null;

        // Reapplies a material that was set before the object existed.
        if ( _material != null ) { SetMaterial( _material, true ); }
        // Throws if the object has no child named "Collider".
        _UpdateColliders();
    }

    public virtual void Remove( bool countAsBrickCount )
    {
        Cleanup();
    }

    /// <summary>
    /// Removes the beam without raising removeBeam, and releases the materials registered through
    /// SetMaterial.
    /// </summary>
    public override void Cleanup()
    {
        _hasGraphic = false;
        _rigidBody = null;
        _hasRigidBody = false;
        RemoveBeam( false );
        MaterialUtil.CleanupMaterials( this );
        base.Cleanup();
    }

    public override void Update()
    {
        base.Update();
        // Destroyed Unity objects compare equal to null, so once the game object is gone these
        // flags drop to false for each reference that was destroyed.
        if ( !hasGameObject )
        {
            _hasGraphic = _graphic != null;
            _hasRigidBody = _rigidBody != null;
            _hasParentRigidBody = _parentRigidBody != null;
        }
    }

    public void SetTag( string tag )
    {
        if ( hasGameObject ) { WBTools.SetTagRecursively( _gameObject, tag ); }
    }

    /// <summary>
    /// Does nothing when the part has no graphic. With a container name, the graphic goes into a
    /// child of that name under the graphic, created once and then reused; only the new container
    /// is tracked in _childGameObjects, not the graphic placed in it.
    /// </summary>
    public void AddGraphic( GameObject go, string containerName = null )
    {
        if ( _hasGraphic )
        {
            if ( !string.IsNullOrEmpty( containerName ) )
            {
                // create container to hold graphic, this is needed for masks
                GameObject container = WBTools.FindChildByName( _graphic, containerName );
                if ( container == null )
                {
                    container = new GameObject();
                    container.name = containerName;
                    container.transform.parent = _graphic.transform;
                    container.transform.localPosition = Vector3.zero;
                    container.transform.localRotation = Quaternion.identity;
                    container.transform.localScale = Vector3.one;
                    _childGameObjects.Add(container);
                }

                go.transform.SetParent( container.transform );
            }
            else
            {
                _childGameObjects.Add(go);
                go.transform.SetParent( _graphic.transform );
            }
        }
    }

    /// <summary>
    /// Assigns the material to every renderer under the object. When instantiateMaterials is true,
    /// each renderer's material as read back is registered with MaterialUtil, so Cleanup can
    /// release it, and added to the result; otherwise the returned list is empty.
    /// </summary>
    public List<Material> SetMaterial( Material material, bool instantiateMaterials = true )
    {
        _material = material;

        List<Material> result = new List<Material>();

        List<Renderer> renderers = WBTools.GetComponentsRecursively<Renderer>( gameObject );
        foreach ( Renderer renderer in renderers )
        {
            renderer.material = material;
            if ( instantiateMaterials )
            {
                Material material2 = renderer.material;
                MaterialUtil.AddMaterial( this, material2 );
                result.Add( material2 );
            }
        }

        return result;
    }

    public GameObject AddBeam( string resourceName )
    {
        // A part holds one beam at a time: an existing beam is destroyed and removeBeam is raised
        // before the new one is created.
        if ( _beamObject != null )
        {
            RemoveBeam();
        }

        _beamObject = Singleton<ResourceManager>.instance.InstantiateByName( resourceName );
        WBTools.SetLayerRecursively( _beamObject, layer, WBTools.LayerType.ANY );

        // The beam is a separate object, kept on the part by this behaviour pointing back at it.
        FollowTowerpartBehaviour followTowerpartBehaviour = _beamObject.AddComponent<FollowTowerpartBehaviour>();
        followTowerpartBehaviour.target = this;

        _OnAddBeam( resourceName );

        return _beamObject;
    }

    public void RemoveBeam( bool dispatchEvent = true )
    {
        if ( _beamObject != null )
        {
            GameObject.Destroy( _beamObject );
            _beamObject = null;
            if ( dispatchEvent ) { _OnRemoveBeam(); }
        }
    }

    public void OnTowerPartSplash()
    {
        if(towerPartSplash != null) {
            this.towerPartSplash(this);
        }
    }

    /// <summary>
    /// Used for velocity when the part has no rigidbody of its own.
    /// </summary>
    public void AddParentRigidBody(Rigidbody2D parent)
    {
        _parentRigidBody = parent;
        _hasParentRigidBody = true;
    }

    public void RemoveParentRigidbody()
    {
        _hasParentRigidBody = false;
        _parentRigidBody = null;
    }

    protected override void _UpdatePositionObjects()
    {
        if ( hasGameObject )
        {
            // When a game world is set but is not the direct parent, the world position is
            // converted into game-world space; otherwise localPosition is used as it is.
            if ( _hasGameWorldTransform && !_parentIsGameWorldTransform )
            {
                _cachedLocalPosition = gameWorldTransform.InverseTransformPoint( _gameObject.transform.position );
            }
            else
            {
                _cachedLocalPosition = _gameObject.transform.localPosition;
            }

            _cachedGlobalPosition = _gameObject.transform.position;
        }
    }

    protected void _ClearColliders()
    {
        if (colliders != null) {
            TowerPartColliderManager.ClearColliders( colliders );
            colliders = null;
        }
    }

    /// <summary>
    /// Colliders are gathered from every active descendant of the "Collider" child and registered
    /// to this part.
    /// </summary>
    protected void _UpdateColliders()
    {
        GameObject colliderObject = WBTools.FindChildByName( gameObject, "Collider" );
        if ( colliderObject == null )
        {
            throw new Exception( "brickObject does not contain child 'Collider'." );
        }

        colliders = colliderObject.GetComponentsInChildren<Collider2D>();
        TowerPartColliderManager.RegisterTowerPart( colliders, this );
    }

    private void _OnAddBeam( string resourceName )
    {
        if(addBeam != null) {
            addBeam(this, resourceName);
        }
    }

    private void _OnRemoveBeam()
    {
        if(removeBeam != null) {
            removeBeam(this);
        }
    }

    protected override void _HandleObjectDestroyed()
    {
        base._HandleObjectDestroyed();

        _hasRigidBody = false;
        _hasGraphic = false;
        // The parent body is not part of this object, so its flag follows the stored reference
        // instead of being cleared.
        _hasParentRigidBody = _parentRigidBody != null;
    }

    private void _SetAllowCollision( bool value )
    {
        _allowCollision = value;
        // Relies on colliders having been gathered by _UpdateColliders; null entries are skipped.
        foreach (Collider2D collider in colliders) {
            if ( collider != null )
                collider.enabled = _allowCollision;
        }
    }

    /// <summary>
    /// By default top and bottom both return the cached y, and width and height are 0 until a
    /// subclass overrides them.
    /// </summary>
    protected virtual float _GetTop()
    {
        return y;
    }

    protected virtual float _GetBottom()
    {
        return y;
    }

    protected virtual float _GetWidth()
    {
        return 0;
    }

    protected virtual float _GetHeight()
    {
        return 0;
    }

    protected void _SetScale( float value )
    {
        _scale = value;
        // With an initial mass of 2 and scale 1.5, mass becomes 3; the z scale stays 1.
        mass = scale * _initialMass;
        maxDistanceFromCenter = _MAX_DIAGONAL * _scale;
        if ( hasGameObject ) { _gameObject.transform.localScale = new Vector3( value, value, 1f ); }
    }

    protected virtual void _SetGameWorldTransform( Transform value )
    {
        _gameWorldTransform = value;
        _hasGameWorldTransform = _gameWorldTransform != null;
        // Reads the current parent, so the game object must exist. The result is cached and
        // changes only when _Init runs or this is set again.
        _parentIsGameWorldTransform = ( _hasGameWorldTransform &&
                                        _gameObject.transform.parent == gameWorldTransform );
    }

    private void _SetVelocity( Vector2 value )
    {
        // Writes go to the first one present of own rigidbody, parent rigidbody or stored field;
        // _GetVelocity reads in the same order.
        if (_hasRigidBody)
        {
            _rigidBody.velocity = value;
        }
        else if (_hasParentRigidBody)
        {
            _parentRigidBody.velocity = value;
        }
        else
        {
            _velocity = value;
        }
    }

    private Vector2 _GetVelocity()
    {
        if ( _hasRigidBody )
        {
            return _rigidBody.velocity;
        }

        if ( _hasParentRigidBody )
        {
            return _parentRigidBody.velocity;
        }

        return _velocity;
    }

    private bool _GetIsFalling()
    {
        return velocity.y < _FALLING_SPEED;
    }

    private bool _GetIsInstable()
    {
        return velocity.magnitude > _INSTABLE_SPEED;
    }

    private void _SetOutOfScreen( bool value )
    {
        // Only a change of value toggles the graphic, which stays hidden while the part is out of
        // screen.
        if ( _outOfScreen != value )
        {
            _outOfScreen = value;

            if ( _hasGraphic )
            {
                _graphic.SetActive( !_outOfScreen );
            }
        }
    }
}
