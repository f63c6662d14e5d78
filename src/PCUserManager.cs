/*
 * User manager for PC. Init creates the Steam user as the current user and fills four slots: slot
 * 0 with that user and slots 1 to 3 with dummies built from it, raising userAdded for each and
 * then initialize. A controller maps to the slot matching its position in the used-controller
 * list. The other queries return fixed answers: connected, online, slot 0, and the current user
 * for any id.
 */
#region

using System;
using Steamworks;
using UnityEngine;

#endregion

public class PCUserManager : IUserManager
{
    #region Data

    public event Action initialize;
    public event Action<IUser> userAdded;
    public event Action<IUser> userRemoved;
    public event Action controllerDisconnect;
    public event Action returnToOS;

    private IUser _currentUser;
    private DataModelString _currentUserIdModel;

    private IUser[] _users;

    public IUser currentUser
    {
        get
        {
            return _currentUser;
        }
    }
    public DataModelString currentUserIdModel
    {
        get
        {
            return _currentUserIdModel;
        }
    }

    public bool isSignedIn
    {
        get
        {
            // Asked from Steam on every read rather than stored.
            return SteamUser.BLoggedOn();
        }
    }
    public bool isOnline
    {
        get
        {
            return true;
        }
    }

    #endregion

    #region Implemented Functions

    public void Init()
    {
        _currentUser = new PCSteamUser();
        _currentUserIdModel = new DataModelString(false);
        // Filled from the new user, so a start without Steam gives the model a null id.
        _currentUserIdModel.value = _currentUser.id;

        // Four slots, so GetUserByControllerId answers only for list positions 0 to 3.
        _users = new IUser[4];

        _users[0] = _currentUser;
        // Events fire during Init itself, so listeners must be attached beforehand to see these
        // and the closing initialize.
        _OnUserAdded(_currentUser);

        for (int i = 1; i < _users.Length; i++)
        {
            // The dummies copy the main user's id and Steam id, and save under a key of their own.
            _users[i] = new PCSteamDummyUser(_currentUser as PCSteamUser);
            _OnUserAdded(_users[i]);
        }

        _OnInitialize();
    }

    public void Cleanup()
    {
    }

    public bool IsControllerConnected(string controllerId)
    {
        return true;
    }

    public IUser GetUserByControllerId(string controllerId)
    {
        // With no used-controller list, every controller maps to the current user.
        var controllers = MonoBehaviourSingleton<ControllerManager>.instance.usedControllers;
        if (controllers == null)
        {
            return _currentUser;
        }
        // The list position picks the slot. For example, the third listed controller gets
        // _users[2], while an unlisted id or a fifth controller gets null.
        var idx = controllers.IndexOf(controllerId);
        if (idx >= 0 && idx < _users.Length)
        {
            return _users[idx];
        }
        return null;
    }
    public int GetControllerSlotByUser(IUser user)
    {
        return 0;
    }
    public IUser GetUserByUserID(string id)
    {
        return _currentUser;
    }

    public void Update()
    {
    }

    public bool HaveInternetConnection()
    {
        return true;
    }

    public bool CheckUserOnline(IUser user)
    {
        return true;
    }

    public bool CheckAllUsersOnline()
    {
        return true;
    }

    #endregion

    #region Private Functions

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

    #endregion
}
