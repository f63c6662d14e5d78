using System;
using System.Collections.Generic;
using Steamworks;

/// <summary>
/// Downloadable content on Steam: a pack is owned when Steam says its mapped app id is installed.
/// The store opens in the Steam overlay; closing the overlay is the return from the store.
/// </summary>
public class SteamDLCManager : IDLCManager
{
	private Dictionary<string, object> _mappings = new Dictionary<string, object>();
	private Callback<GameOverlayActivated_t> _overlayActivated;
	private bool _storeOpen;

	public event Action returnFromStore;

	public void Init()
	{
		_overlayActivated = Callback<GameOverlayActivated_t>.Create(_HandleOverlayActivated);
	}

	public void Cleanup()
	{
		if (_overlayActivated != null)
		{
			_overlayActivated.Unregister();
			_overlayActivated = null;
		}
	}

	/// <summary>
	/// The names of the mapped packs that are owned. An id that is not a Steam app number names no
	/// pack Steam can own.
	/// </summary>
	public List<string> CheckDLC()
	{
		List<string> owned = new List<string>();
		foreach (KeyValuePair<string, object> mapping in _mappings)
		{
			uint appId;
			if (uint.TryParse(Convert.ToString(mapping.Value), out appId) && SteamApps.BIsDlcInstalled(new AppId_t(appId)))
			{
				owned.Add(mapping.Key);
			}
		}
		return owned;
	}

	public void AddDLCMapping(string name, object id)
	{
		_mappings[name] = id;
	}

	/// <summary>
	/// Shows the game's store page in Steam's overlay; its closing is the return from the store.
	/// </summary>
	public void OpenStore()
	{
		_storeOpen = true;
		SteamFriends.ActivateGameOverlayToStore(SteamUtils.GetAppID(), EOverlayToStoreFlag.k_EOverlayToStoreFlag_None);
	}

	private void _HandleOverlayActivated(GameOverlayActivated_t param)
	{
		if (_storeOpen && param.m_bActive == 0)
		{
			_storeOpen = false;
			if (returnFromStore != null)
			{
				returnFromStore();
			}
		}
	}
}
