/*
 * Wraps a Unity GameObject that can be swapped or destroyed and caches its local and global
 * positions. SetGameObject installs a new object, destroying any old one after copying its
 * position, scale, rotation and tag onto the replacement, then hooks an ObjectDestroyedChecker so
 * outside destruction clears hasGameObject. Transform accessors act only while an object is
 * attached and fall back to neutral values otherwise. Cleanup destroys the object and raises
 * remove; init is raised for the first SetGameObject only.
 */
using System;
using UnityEngine;

public class WorldObject : ICleanup, IUpdatable, IFixedUpdatable
{
    protected GameObject _gameObject;
    /// <summary>
    /// Applied by _Init on every SetGameObject, so each replacement object is reparented to it.
    /// </summary>
    private GameObject _startParent;
    private ObjectDestroyedChecker _objectDestroyedChecker;
    /// <summary>
    /// True after the first SetGameObject; it gates the init event and is separate from the
    /// initialized property.
    /// </summary>
    protected bool _initialized;

    /// <summary>
    /// Position reads return these caches, refreshed by Update and SetGameObject, so moves made
    /// directly on the transform show up only after the next refresh.
    /// </summary>
    protected Vector3 _cachedLocalPosition = Vector3.zero;
    protected Vector3 _cachedGlobalPosition = Vector3.zero;

    public WorldObject(GameObject startParent = null)
    {
        _startParent = startParent;
    }

    public event Action<WorldObject> remove;
    public event Action<WorldObject> init;
    public event Action<WorldObject, string> showEffect;

    public GameObject gameObject
    {
        get
        {
            return _gameObject;
        }
    }

    public bool hasGameObject
    {
        get;
        protected set;
    }

    public int layer
    {
        get
        {
            // -1 stands for no attached object.
            return hasGameObject ? _gameObject.layer : -1;
        }
        set
        {
            _SetLayer(value);
        }
    }

    public Vector3 localPosition
    {
        get
        {
            return _cachedLocalPosition;
        }
        set
        {
            _SetLocalPosition(value);
        }
    }

    public Vector3 globalPosition
    {
        get
        {
            return _cachedGlobalPosition;
        }
        set
        {
            _SetGlobalPosition(value);
        }
    }

    public Vector3 localScale
    {
        get
        {
            return hasGameObject ? _gameObject.transform.localScale : Vector3.zero;
        }
        set
        {
            if (hasGameObject)
            {
                _gameObject.transform.localScale = value;
            }
        }
    }

    public Quaternion rotation
    {
        get
        {
            return hasGameObject ? _gameObject.transform.rotation : Quaternion.identity;
        }
        set
        {
            if (hasGameObject)
            {
                _gameObject.transform.rotation = value;
            }
        }
    }

    public Quaternion localRotation
    {
        get
        {
            return hasGameObject ? _gameObject.transform.localRotation : Quaternion.identity;
        }
        set
        {
            if (hasGameObject)
            {
                _gameObject.transform.localRotation = value;
            }
        }
    }

    public Transform parent
    {
        get
        {
            return hasGameObject ? _gameObject.transform.parent : null;
        }
    }

    /// <summary>
    /// Reports hasGameObject rather than _initialized, so it turns false after Cleanup or outside
    /// destruction.
    /// </summary>
    public bool initialized
    {
        get
        {
            return hasGameObject;
        }
    }

    protected virtual void _Init()
    {
        if (_startParent != null)
        {
            _gameObject.transform.SetParent(_startParent.transform);
        }
    }

    public virtual void Cleanup()
    {
        if (_gameObject != null)
        {
            // The checker is unhooked before Destroy so this object's own destruction doesn't run
            // _HandleObjectDestroyed.
            if (_objectDestroyedChecker != null)
            {
                _objectDestroyedChecker.objectDestroyed -= _HandleObjectDestroyed;
            }

            // Deactivating hides the object at once, since Destroy takes effect later in the
            // frame.
            _gameObject.SetActive(false);
            UnityEngine.Object.Destroy(_gameObject);
            _gameObject = null;

            hasGameObject = false;
        }

        // remove is raised even when no object was attached.
        _OnRemove();
    }

    public void SetGameObject(GameObject gameObject)
    {
        if (_gameObject != null)
        {
            if (_objectDestroyedChecker != null)
            {
                _objectDestroyedChecker.objectDestroyed -= _HandleObjectDestroyed;
            }

            // Captures the old object's world position, local scale, local rotation and tag so the
            // replacement takes its place.
            Vector3 globalPosition = _gameObject.transform.position;
            Vector3 localScale = _gameObject.transform.localScale;
            Quaternion localRotation = _gameObject.transform.localRotation;
            string tag = _gameObject.tag;

            _gameObject.SetActive(false);
            // Objects carrying a NetworkObject are destroyed through it rather than
            // Object.Destroy.
            if (_gameObject.GetComponent<NetworkObject>() != null)
            {
                _gameObject.GetComponent<NetworkObject>().Destroy();
            }
            else
            {
                UnityEngine.Object.Destroy(_gameObject);
            }

            // Copying happens only for a non-null replacement; passing null just destroys the old
            // object and detaches.
            if (gameObject != null)
            {
                gameObject.transform.position = globalPosition;
                gameObject.transform.localScale = localScale;
                gameObject.transform.localRotation = localRotation;
                WBTools.SetTagRecursively(gameObject, tag);
            }
        }

        _gameObject = gameObject;
        hasGameObject = _gameObject != null;

        if (hasGameObject)
        {
            // Reuses an existing checker or adds one, then subscribes so outside destruction
            // reaches _HandleObjectDestroyed.
            _objectDestroyedChecker = _gameObject.GetComponent<ObjectDestroyedChecker>();
            if (_objectDestroyedChecker == null)
            {
                _objectDestroyedChecker = _gameObject.AddComponent<ObjectDestroyedChecker>();
            }

            _objectDestroyedChecker.objectDestroyed += _HandleObjectDestroyed;
        }

        // Reparents to the start parent before the caches are read, so the cached local position
        // is relative to that parent.
        _Init();
        _UpdatePositionObjects();

        // init fires for the first object only; later swaps raise nothing.
        if (_initialized == false)
        {
            _OnInit();
        }

        _initialized = true;
    }

    public void ShowEffect(string resourceName, bool privateEffect = false)
    {
        GameObject parent = null;
        if (_gameObject.transform.parent != null)
        {
            parent = _gameObject.transform.parent.gameObject;
        }
        // The effect is placed at the object's local position under the object's parent, so it
        // lands on the object's spot in that parent's space; an attached object is required.
        GameObject effectInstance = Singleton<ResourceManager>.instance.InstantiateByName(resourceName, _gameObject.transform.localPosition, parent);
        WBTools.SetLayerRecursively(effectInstance, layer, WBTools.LayerType.ANY);
        // A private effect is spawned without raising showEffect.
        if (privateEffect == false)
        {
            _OnShowEffect(resourceName);
        }
    }

    public void SetParent(Transform transform, bool worldPositionStays = false)
    {
        if (hasGameObject)
        {
            _gameObject.transform.SetParent(transform, worldPositionStays);
        }
    }

    public virtual void Update()
    {
        _UpdatePositionObjects();
    }

    public virtual void FixedUpdate()
    {

    }

    protected virtual void _UpdatePositionObjects()
    {
        if (hasGameObject == true)
        {
            _cachedLocalPosition = _gameObject.transform.localPosition;
            _cachedGlobalPosition = _gameObject.transform.position;
        }
    }

    private void _OnRemove()
    {
        if (remove != null)
        {
            remove(this);
        }
    }

    private void _OnInit()
    {
        if (init != null)
        {
            init(this);
        }
    }

    private void _OnShowEffect(string resourceName)
    {
        if (showEffect != null)
        {
            showEffect(this, resourceName);
        }
    }

    /// <summary>
    /// Keeps the _gameObject reference but clears hasGameObject, so the transform accessors stop
    /// touching the object.
    /// </summary>
    protected virtual void _HandleObjectDestroyed()
    {
        _objectDestroyedChecker.objectDestroyed -= _HandleObjectDestroyed;
        hasGameObject = false;
    }

    private void _SetLayer(int value)
    {
        if (hasGameObject)
        {
            WBTools.SetLayerRecursively(_gameObject, value, WBTools.LayerType.ANY);
        }
    }

    private void _SetLocalPosition(Vector3 value)
    {
        if (hasGameObject)
        {
            _gameObject.transform.localPosition = value;
        }

        // The cache is updated even with no object attached, so localPosition returns the value
        // just set, while the globalPosition cache waits for the next refresh.
        _cachedLocalPosition = value;
    }

    private void _SetGlobalPosition(Vector3 value)
    {
        if (hasGameObject)
        {
            _gameObject.transform.position = value;
        }

        _cachedGlobalPosition = value;
    }
}
