/*
 * Entry state for an online invite: it shows a loading message, checks that a connection exists
 * and online play is allowed, then builds a GameSetupData for the online game type and moves to
 * ONLINE_PLAYER_SELECT. A string[] passed to Enable means this player is sending invites to those
 * ids; no data means an invite is being accepted. Any failed check returns to MAIN_MENU. When
 * ConnectionUtil needs an asynchronous online check, _HandleOnlineChecked finishes the flow
 * instead of _OnStateLoaded.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using InControl;

public class AcceptOnlineInviteStateController : AbstractBricksStateController
{
	private string[] _inviteIds;

	public AcceptOnlineInviteStateController()
	{
		_sceneName = "AcceptOnlineInvite";
	}

	public override void Enable(string prevStateName, object data = null)
	{
		base.Enable(prevStateName, data);

		if (data != null && data is string[])
		{
			_inviteIds = (string[])data;
		}
		else
		{
			_inviteIds = null;
		}

		// Clears objects from any earlier network session and disconnects before a new lobby is
		// set up.
		MonoBehaviourSingleton<NetManager>.instance.CleanupObjects();
		MonoBehaviourSingleton<NetManager>.instance.Disconnect();
	}

	protected override void _OnStateLoaded()
	{
		base._OnStateLoaded();

		GameObject g = GameObject.Find("UI Root/LoadingText");
		g.GetComponent<TextMeshProUGUI>().text = LanguageManager.Gets(_inviteIds == null ? "ACCEPTING_INVITE" : "PLAY_TOGETHER");

		if (!ConnectionUtil.CheckConnectionAvailable())
		{
			Singleton<StateManager>.instance.ChangeState("MAIN_MENU");
			return;
		}

		bool onlineCheckNeeded = ConnectionUtil.OnlineCheckNeeded();
		if (onlineCheckNeeded)
		{
			// Subscribed before CheckOnlineAllowed runs; if that call refuses online play, the
			// subscription is removed again at once so the handler cannot later change state a
			// second time.
			ConnectionUtil.onlineChecked += _HandleOnlineChecked;
		}

		bool onlineAllowed = ConnectionUtil.CheckOnlineAllowed();
		if (!onlineAllowed)
		{
			ConnectionUtil.onlineChecked -= _HandleOnlineChecked;

			MessagePopup mp = new MessagePopup(LanguageManager.Gets("POPUP_CONNECTION_PROBLEM_TITLE"), LanguageManager.Gets("POPUP_CONNECTION_PROBLEM_MESSAGE"), false, true);
			mp.Open();

			Singleton<StateManager>.instance.ChangeState("MAIN_MENU");
			return;
		}

		// With a pending check nothing more happens here; _HandleOnlineChecked continues once the
		// result arrives.
		if(!onlineCheckNeeded)
		{
			_GoToLobby();
		}
	}

	private void _GoToLobby()
	{
		GameSetupData data = new GameSetupData();
		data.gameType = Singleton<GameTypeAndModeManager>.instance.GetSelectModelById<GameTypeModel>("om");
		List <GameModeModel> gameModes = new List<GameModeModel>();
		// Collects every world's modes of type ANY; the first becomes the default game mode, so at
		// least one must exist.
		foreach(WorldModel wm in data.gameType.worlds)
		{
			gameModes.AddRange(wm.GetGameModesByType("ANY"));
		}
		data.gameModes = gameModes;
		data.gameMode = data.gameModes[0];

        // Input choice: keyboard when there are no devices; otherwise the slot whose device is
        // InControl's active device, then the first known attached device, then keyboard.
        // Whichever controller slot is chosen gets locked.
        if (MonoBehaviourSingleton<ControllerManager>.instance.deviceCount == 0)
        {
            data.inputs = new string[] { "KEYBOARD" };
        }
        else
        {
            bool foundDevice = false;
            foreach (string controllerName in ControllerManager.controllerNames)
            {
                InputDevice device = MonoBehaviourSingleton<ControllerManager>.instance.GetDeviceForControllerId(controllerName);
                if (device != null && device == InControl.InputManager.ActiveDevice)
                {
                    foundDevice = true;
                    data.inputs = new string[] { controllerName };
                    MonoBehaviourSingleton<ControllerManager>.instance.LockControllerSlotById(controllerName);
                    break;
                }
            }

            if (!foundDevice)
            {
                foreach (string controllerName in ControllerManager.controllerNames)
                {
                    InputDevice device = MonoBehaviourSingleton<ControllerManager>.instance.GetDeviceForControllerId(controllerName);
                    if (device != null && device.IsKnown && device.IsAttached)
                    {
                        foundDevice = true;
                        data.inputs = new string[] { controllerName };
                        MonoBehaviourSingleton<ControllerManager>.instance.LockControllerSlotById(controllerName);
                        break;
                    }
                }
            }
            
            if (!foundDevice)
            {
                data.inputs = new string[] { "KEYBOARD" };
            }
        }

		if (_inviteIds != null)
		{
			data.inviteMode = GameSetupData.InviteMode.INVITER;
			data.inviteIds = _inviteIds;
		}
		else
		{
			data.inviteMode = GameSetupData.InviteMode.INVITEE;
		}


		Singleton<StateManager>.instance.ChangeState("ONLINE_PLAYER_SELECT", data);
	}

	private void _HandleOnlineChecked(bool allowed)
	{
		// Unsubscribed first so each check result is handled once.
		ConnectionUtil.onlineChecked -= _HandleOnlineChecked;
		if (allowed)
		{
			_GoToLobby();
		}
		else
		{
			Singleton<StateManager>.instance.ChangeState("MAIN_MENU");
		}
	}
}
