/*
 * Shows a Steam user's avatar. LoadAvatar accepts only a CSteamID; it registers a persona-state
 * callback and asks Steam for that user's information. A false return means no reply is pending,
 * so the avatar is shown at once. Otherwise the callback waits for a change on the same user,
 * unregisters itself and shows the avatar. Showing activates the container, loads the sprite into
 * its Image and hides the spinner.
 */
using UnityEngine;

using UnityEngine.UI;

public class SteamAvatarComponent : AvatarComponent
{
	// Callback
	private Steamworks.Callback<Steamworks.PersonaStateChange_t> _receivedUserInfo;

	//Steam
	private Steamworks.CSteamID _steamId;

	//Skin
	private GameObject _spinner;
	private GameObject _container;

	//--------------------------------------------------------------------------------
	public SteamAvatarComponent(GameObject skin):base(skin)
	{
		_spinner   = WBTools.FindChildByName(_skin, "Spinner");
		_container = WBTools.FindChildByName(_skin, "Container");

		Vector3 scale = _container.transform.localScale;
		// The container is flipped vertically and kept hidden until an avatar is ready.
		scale.y = -1;

		_container.SetActive(false);
		_container.transform.localScale = scale;
	}
	//--------------------------------------------------------------------------------
	public override void Cleanup()
	{
		_CleanupListeners();
	}

	//--------------------------------------------------------------------------------	
	private void _CleanupListeners()
	{
		// Clearing the field makes a second call do nothing.
		if(_receivedUserInfo != null)
		{
			_receivedUserInfo.Unregister ();
			_receivedUserInfo = null;
		}
	}
	//--------------------------------------------------------------------------------
	public override void LoadAvatar(object data)
	{
		// Data of any other type is ignored, and nothing is shown.
		if(data is Steamworks.CSteamID)
		{
			_steamId = (Steamworks.CSteamID) data;
			_PlaceAvatar();
		}	
	}
	//--------------------------------------------------------------------------------
	private void _PlaceAvatar()
	{
		// The callback is created before the request so a reply arriving during it is caught.
		_receivedUserInfo = Steamworks.Callback<Steamworks.PersonaStateChange_t>.Create (_HandleReceivedUserInfo);

		if (Steamworks.SteamFriends.RequestUserInformation (_steamId, false) == false)
		{
			_ShowAvatar ();
		} 
	}

	private void _ShowAvatar()
	{
		_container.SetActive (true);

		Image image = _container.GetComponent<Image> ();
		image.sprite =  LoadSteamAvatarUtil.LoadAvatar(_steamId);

		if (_spinner != null)
		{
			_spinner.SetActive (false);
		}
	}

	//--------------------------------------------------------------------------------
	private void _HandleReceivedUserInfo(Steamworks.PersonaStateChange_t param)
	{
		// Persona changes arrive for any user, so only the requested id ends the wait.
		if (param.m_ulSteamID == _steamId.m_SteamID)
		{
			_CleanupListeners ();
			_ShowAvatar ();
		}
	}
	//--------------------------------------------------------------------------------
}
