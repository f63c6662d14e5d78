/*
 * Singleton that lasts across scenes and fronts a platform user manager. SetImplementation stores
 * that manager and subscribes to its five events, which this class re-raises as its own; every
 * query is forwarded to it. With no implementation set, calls log a warning and return null, false
 * or -1, and Init raises initialize itself so listeners still continue. The needed order is
 * SetImplementation, then Init. Update forwards only after an implementation is set.
 */
#region

using System;
using UnityEngine;

#endregion

public class UserManager : MonoBehaviourSingleton<UserManager>, IUserManager
{
    #region Data

    /// <summary>
    /// The platform manager that every call goes to; null until SetImplementation.
    /// </summary>
    private IUserManager _implementation;
    /// <summary>
    /// Set by SetImplementation and checked by Update.
    /// </summary>
    private bool _updating;

    /// <summary>
    /// These events mirror the implementation's, so listeners can subscribe here before any
    /// implementation exists.
    /// </summary>
    public event Action initialize;
    public event Action<IUser> userAdded;
    public event Action<IUser> userRemoved;
    public event Action controllerDisconnect;
    public event Action returnToOS;

    public IUser currentUser
    {
        get
        {
            return _GetCurrentUser();
        }
    }
    public DataModelString currentUserIdModel
    {
        get
        {
            return _GetCurrentUserIdModel();
        }
    }

    public bool isSignedIn
    {
        get
        {
            return _GetIsSignedIn();
        }
    }
    public bool isOnline
    {
        get
        {
            return _GetIsOnline();
        }
    }

    #endregion

    #region Monobehaviours Functions

    private void Start()
    {
        // Keeps this object across scene loads, so the same instance serves every state.
        GameObject.DontDestroyOnLoad(gameObject);
    }

    #endregion

    #region Implemented Functions

    public void Init()
    {
        if (_implementation != null)
        {
            // The implementation raises initialize, and it comes back out through
            // _HandleInitialized.
            _implementation.Init();
        }
        else
        {
            Debug.LogWarning("No implementation of UserManager set.");
            // Raised directly so anything waiting on initialize is not left waiting.
            _OnInitialize();
        }
    }

    public override void Cleanup()
    {
        if (_implementation != null)
        {
            // Unhooks the same five handlers that SetImplementation attached, then cleans up the
            // implementation.
            _implementation.initialize -= _HandleInitialized;
            _implementation.userAdded -= _HandleUserAdded;
            _implementation.userRemoved -= _HandleUserRemoved;
            _implementation.controllerDisconnect -= _HandleControllerDisconnected;
            _implementation.returnToOS -= _HandleReturnToOS;

            _implementation.Cleanup();
        }
        else
        {
            Debug.LogWarning("No implementation of UserManager set.");
        }
    }

    /// <summary>
    /// Handlers on an earlier implementation are not removed here; only Cleanup removes them.
    /// </summary>
    public void SetImplementation(IUserManager userManager)
    {
        _implementation = userManager;
        _implementation.initialize += _HandleInitialized;
        _implementation.userAdded += _HandleUserAdded;
        _implementation.userRemoved += _HandleUserRemoved;
        _implementation.controllerDisconnect += _HandleControllerDisconnected;
        _implementation.returnToOS += _HandleReturnToOS;
        _updating = true;
    }

    public bool IsControllerConnected(string controllerId)
    {
        if (_implementation != null)
        {
            return _implementation.IsControllerConnected(controllerId);
        }
        else
        {
            Debug.LogWarning("No implementation of user manager set");
            // With no implementation, every controller counts as disconnected.
            return false;
        }
    }

    public IUser GetUserByControllerId(string controllerId)
    {
        if (_implementation != null)
        {
            return _implementation.GetUserByControllerId(controllerId);
        }
        else
        {
            Debug.LogWarning("No implementation of UserManager set.");
            return null;
        }
    }
    public int GetControllerSlotByUser(IUser user)
    {
        if (_implementation != null)
        {
            return _implementation.GetControllerSlotByUser(user);
        }
        else
        {
            Debug.LogWarning("No implementation of UserManager set.");
            // -1 means no slot, unlike any slot number an implementation returns.
            return -1;
        }
    }
    public IUser GetUserByUserID(string id)
    {
        if (_implementation != null)
        {
            return _implementation.GetUserByUserID(id);
        }
        else
        {
            Debug.LogWarning("No implementation of UserManager set.");
            return null;
        }
    }
    public void Update()
    {
        // Unity calls this each frame; it does nothing until an implementation has been set.
        if (_updating && _implementation != null)
        {
            _implementation.Update();
        }
    }

    public bool HaveInternetConnection()
    {
        if (_implementation != null)
        {
            return _implementation.HaveInternetConnection();
        }
        else
        {
            Debug.LogWarning("No implementation of UserManager set.");
            return false;
        }
    }

    public bool CheckUserOnline(IUser user)
    {
        if (_implementation != null)
        {
            return _implementation.CheckUserOnline(user);
        }
        else
        {
            Debug.LogWarning("No implementation of UserManager set.");
            return false;
        }
    }

    public bool CheckAllUsersOnline()
    {
        if (_implementation != null)
        {
            return _implementation.CheckAllUsersOnline();
        }
        else
        {
            Debug.LogWarning("No implementation of UserManager set.");
            return false;
        }
    }

    #endregion

    #region Private Functions

    /// <summary>
    /// Each raiser checks for subscribers first, so raising with no listeners does nothing.
    /// </summary>
    private void _OnInitialize()
    {
        if (initialize != null)
        {
            initialize();
        }
    }

    private void _OnUserAdded(IUser user)
    {
        if (userAdded != null)
        {
            userAdded(user);
        }
    }

    private void _OnUserRemoved(IUser user)
    {
        if (userRemoved != null)
        {
            userRemoved(user);
        }
    }

    private void _OnControllerDisconnect()
    {
        if (controllerDisconnect != null)
        {
            controllerDisconnect();
        }
    }

    private void _OnReturnToOS()
    {
        if (returnToOS != null)
        {
            returnToOS();
        }
    }

    // Handlers
    private void _HandleInitialized()
    {
        _OnInitialize();
    }

    /// <summary>
    /// Handlers pass implementation events on unchanged, with the same user argument.
    /// </summary>
    private void _HandleUserAdded(IUser user)
    {
        _OnUserAdded(user);
    }

    private void _HandleUserRemoved(IUser user)
    {
        _OnUserRemoved(user);
    }

    private void _HandleControllerDisconnected()
    {
        _OnControllerDisconnect();
    }

    private void _HandleReturnToOS()
    {
        _OnReturnToOS();
    }

    // Getters

    private IUser _GetCurrentUser()
    {
        // The property getters share the same fallback as the methods: a warning, then null or
        // false.
        if (_implementation != null)
        {
            return _implementation.currentUser;
        }
        else
        {
            Debug.LogWarning("No implementation of UserManager set.");
            return null;
        }
    }

    private DataModelString _GetCurrentUserIdModel()
    {
        if (_implementation != null)
        {
            return _implementation.currentUserIdModel;
        }
        else
        {
            Debug.LogWarning("No implementation of UserManager set");
            return null;
        }
    }

    private bool _GetIsSignedIn()
    {
        if (_implementation != null)
        {
            return _implementation.isSignedIn;
        }
        else
        {
            Debug.LogWarning("No implementation of UserManager set");
            return false;
        }
    }

    private bool _GetIsOnline()
    {
        if (_implementation != null)
        {
            return _implementation.isOnline;
        }
        else
        {
            Debug.LogWarning("No implementation of UserManager set");
            return false;
        }
    }
    #endregion
}
