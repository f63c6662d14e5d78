/*
 * Manages users: exposes the current user and its id model, finds users by controller or user id,
 * maps users to controller slots, reports sign-in and connectivity, and raises events for
 * initialisation, users added or removed, disconnects and returning to the OS.
 */
using System;

public interface IUserManager : ICleanup
{
	event Action initialize;
	event Action<IUser> userAdded;
	event Action<IUser> userRemoved;
	event Action controllerDisconnect;
	event Action returnToOS;

	IUser currentUser { get; }
	DataModelString currentUserIdModel { get; }
	bool isSignedIn { get; }
	bool isOnline { get; }
	void Init();
	IUser GetUserByControllerId(string controllerId);
	int GetControllerSlotByUser(IUser user);
    bool IsControllerConnected(string controllerId);
	bool HaveInternetConnection();
	IUser GetUserByUserID(string id);
	bool CheckUserOnline(IUser user);
	bool CheckAllUsersOnline();
	void Update();
}
