/*
 * Builds the leaderboard screens. LeaderboardView owns one panel: Enable shows a spinner and
 * builds the "Best" row for the current user. On its first call it also asks the Leaderboard for
 * up to ten friend or global scores plus the player's own score. Load handlers store the results,
 * and _UpdateView rebuilds the rows under "EntryContainer", each filled by a
 * LeaderboardEntryRenderer that sets name, score, rank and avatar and follows name changes.
 * LeaderboardModeItemRenderer is a list button whose "Selected" child follows its selection.
 * Owners drive avatar loading through Update and must call Cleanup to detach handlers.
 */
using System;
using UnityEngine;

/// <summary>
/// Fills one row skin from an entry and keeps the name in step with entry.change until Cleanup.
/// </summary>
public class LeaderboardEntryRenderer : IUpdatable {
	private const int _NO_AVATAR_MARGIN = 125;
	private const int _AVATAR_MARGIN = 165;
	/// <summary>
	/// Ranks above this show as "9999+".
	/// </summary>
	private const int _MAX_SHOWN_RANK = 9999;
	
	private AvatarComponent _avatarComponent;
	private Steamworks.Callback<Steamworks.PersonaStateChange_t> _receivedUserInfo;
	private TMPro.TextMeshProUGUI _nameText;
	private ILeaderboardEntry _entry = null;
	
	public LeaderboardEntryRenderer(GameObject skin, ILeaderboardEntry entry, bool isSelf = false) {
		_entry = entry;
		_entry.change += _HandleEntryChanged;
		GameObject name = WBTools.FindChildByName(skin, "Name");
		_nameText = name.GetComponent<TMPro.TextMeshProUGUI>();
		_nameText.text = _entry.name;
		RectTransform rect = name.GetComponent<RectTransform>();
		rect.offsetMin = new Vector2(_AVATAR_MARGIN, 0);
		GameObject score = WBTools.FindChildByName(skin, "Score");
		score.GetComponent<TMPro.TextMeshProUGUI>().text = entry.score.ToString();
		
		GameObject rank = WBTools.FindChildByName(skin, "Rank");
		// The three icon children stand for the top three ranks; all are hidden first and at most
		// one is shown again.
		GameObject[] customRanks = new GameObject[] {
			WBTools.FindChildByName(rank, "Rank01"),
			WBTools.FindChildByName(rank, "Rank02"),
			WBTools.FindChildByName(rank, "Rank03"),
		};
		foreach(GameObject rankIcon in customRanks) {
			rankIcon.SetActive(false);
		}
		// Trace: rank 0 shows "-", rank 12000 shows "9999+", rank 57 shows "57", and rank 2 clears
		// the text and activates only Rank02 (index 1).
		if(entry.rank == 0) {
			rank.GetComponent<TMPro.TextMeshProUGUI>().text = "-";
		} else if(entry.rank > _MAX_SHOWN_RANK) {
			rank.GetComponent<TMPro.TextMeshProUGUI>().text = _MAX_SHOWN_RANK + "+";
		} else if(entry.rank > 3) {
			rank.GetComponent<TMPro.TextMeshProUGUI>().text = entry.rank.ToString();
		} else {
			rank.GetComponent<TMPro.TextMeshProUGUI>().text = String.Empty;
			for(int i = 0; i < customRanks.Length; i++) {
				GameObject rankIcon = customRanks[i];
				rankIcon.SetActive(i == entry.rank - 1);
			}
		}
		
		GameObject avatar = WBTools.FindChildByName(skin, "Avatar");
		_avatarComponent = AvatarComponentFactory.CreateAvatar(avatar);
		// Entries with a Steam ID load that avatar. Other entries load the signed-in Steam user
		// only when isSelf; otherwise the component is created but nothing is loaded.
		if(entry is SteamLeaderboardEntry) {
			_avatarComponent.LoadAvatar((entry as SteamLeaderboardEntry).steamId);
		} else if(isSelf) {
			_avatarComponent.LoadAvatar(Steamworks.SteamUser.GetSteamID());
		}
	}

	public void Cleanup() {
		if(_avatarComponent != null) {
			_avatarComponent.Cleanup();
		}
		if(_entry != null) {
			_entry.change -= _HandleEntryChanged;
		}
	}
	
	public void Update() {
		if(_avatarComponent != null) {
			_avatarComponent.Update();
		}
	}

	/// <summary>
	/// Only the name follows changes; score and rank keep their values from construction.
	/// </summary>
	private void _HandleEntryChanged() {
		if(_nameText != null && _entry != null) {
			_nameText.text = _entry.name;
		}
	}
}

public class LeaderboardModeItemRenderer : ListSelectElementComponent {

	private GameObject _selectedGraphic;

	public LeaderboardModeItemRenderer(SelectModel dataIn) : base(dataIn, null) {
		WorldModel worldModel = (WorldModel) dataIn;
		// The button resource is chosen by the world's first game mode id, so the world needs at
		// least one mode.
		resourceName = "LEADERBOARD_MODE_BUTTON_" + worldModel.gameModes[0].id;
	}

	public override void SetSkin (GameObject skinIn) {
		base.SetSkin (skinIn);
		_selectedGraphic = WBTools.FindChildByName(skin, "Selected");
		_UpdateView();
	}
	
	public override void Update () {
		// Refreshing before the base update every tick keeps the "Selected" graphic matching the
		// current selection.
		_UpdateView ();
		base.Update ();
	}
	
	override protected void _UpdateView() {
		if(selected) {
			_Select();
		} else {
			_Deselect();
		}
	}
	
	private void _Select() {
		if(_selectedGraphic != null) {
			_selectedGraphic.SetActive(true);
		}
	}
	
	private void _Deselect() {
		if(_selectedGraphic != null) {
			_selectedGraphic.SetActive(false);
		}
	}
}

public class LeaderboardView : ICleanup, IUpdatable {
	private const int _ENTRY_COUNT = 10;
	private LeaderboardType _type;
	private string _title;
	
	/// <summary>
	/// Together with _notLoggedIn, this is set only by the error handlers and is not cleared in
	/// this class, so the error text stays for this view's lifetime.
	/// </summary>
	private bool _failed;
	private bool _enabled;
	/// <summary>
	/// Scores are requested and the load handlers attached on the first Enable, and the loaded
	/// entries are kept for later Enables.
	/// </summary>
	private bool _firstEnable = true;
	
	private ILeaderboardEntry[] _entries;
	private Leaderboard _leaderboard;
	private GameObject _leaderboardObject;
	private bool _notLoggedIn;

	private GameObject _spinner;
	
	private LeaderboardEntryRenderer _ownEntryRenderer;
	
	private System.Collections.Generic.List<LeaderboardEntryRenderer> _entryRenderers;

	
	
	/// <summary>
	/// Only stores its arguments; nothing is requested until Enable.
	/// </summary>
	public LeaderboardView(GameObject leaderboardObject, Leaderboard leaderboard, LeaderboardType type, string title) {
		_type = type;
		_title = title;
		_failed = false;
		_notLoggedIn = false;
		_entries = null;
		
		this._title = title;
		this._type = type;
		this._leaderboard = leaderboard;
		this._leaderboardObject = leaderboardObject;
	}

	public void Cleanup() {
		_CleanupLeaderboard();
		_CleanupEntryRenderers();
		_CleanupOwnEntryRenderer();
		if(_spinner != null) {
			GameObject.Destroy(_spinner);
		}
		if(MonoBehaviourSingleton<UserManager>.exists) {
			MonoBehaviourSingleton<UserManager>.instance.currentUser.change -= _HandleUserDetailsChanged;
		}
	}

	private void _CleanupOwnEntryRenderer() {
		if(_ownEntryRenderer != null) {
			_ownEntryRenderer.Cleanup();
			_ownEntryRenderer = null;
		}
		
	}

	/// <summary>
	/// Also replaces the list with an empty one, so rows can be added right away. The row
	/// GameObjects themselves are destroyed by _UpdateView.
	/// </summary>
	private void _CleanupEntryRenderers() {
		if(_entryRenderers != null) {
			foreach(LeaderboardEntryRenderer r in _entryRenderers) {
				r.Cleanup();
			}
		}
		_entryRenderers = new System.Collections.Generic.List<LeaderboardEntryRenderer>();
	}

	private void _CleanupLeaderboard() {
		if(_leaderboard != null) {
			_leaderboard.scoresLoadError -= _HandleScoresLoadError;
			_leaderboard.ownScoreLoadError -= _HandleOwnScoreLoadError;
			_leaderboard.ownScoreLoaded -= _HandleOwnScoreLoaded;
			_leaderboard.friendScoresLoaded -= _HandleScoresLoaded;
			_leaderboard.globalScoresLoaded -= _HandleScoresLoaded;
		}
	}

	public void Enable() {
		// Must come before _ChangeUserDetails, which does nothing while disabled. The own row
		// first uses the leaderboard's current score and rank, until _HandleOwnScoreLoaded
		// replaces it.
		_enabled = true;
		IUser user = MonoBehaviourSingleton<UserManager>.instance.currentUser;
		user.change += _HandleUserDetailsChanged;
		this._ChangeUserDetails(user);
		// A new spinner is created on each Enable, and its offsets stretch it over the panel.
		_spinner = Singleton<ResourceManager>.instance.InstantiateByName("LEADERBOARD_SPINNER", Vector3.zero, _leaderboardObject );    
		RectTransform rect = _spinner.GetComponent<RectTransform>();
		rect.offsetMin = Vector3.zero;
		rect.offsetMax = Vector3.one;
		// Disable removes only the two error handlers, so every Enable adds them again; the load
		// handlers and requests come with the first Enable only.
		_leaderboard.scoresLoadError += _HandleScoresLoadError;
		_leaderboard.ownScoreLoadError += _HandleOwnScoreLoadError;
		if(_firstEnable) {
			_firstEnable = false;
			_leaderboard.ownScoreLoaded += _HandleOwnScoreLoaded;
			if(_type == LeaderboardType.FRIENDS) {
				_leaderboard.friendScoresLoaded += _HandleScoresLoaded;
				_leaderboard.GetFriendScores(user, _ENTRY_COUNT);
			} else {
				_leaderboard.globalScoresLoaded += _HandleScoresLoaded;
				_leaderboard.GetScores(user, _ENTRY_COUNT, _type);
			}
			_leaderboard.GetOwnScore(user);
		}
		// Entries loaded during an earlier Enable are drawn again at once.
		_UpdateView();
	}
	
	/// <summary>
	/// The load handlers stay attached, so results arriving while disabled are stored but not drawn
	/// until the next Enable.
	/// </summary>
	public void Disable() {
		_enabled = false;
		_CleanupEntryRenderers();
		_CleanupOwnEntryRenderer();
		_leaderboard.scoresLoadError -= _HandleScoresLoadError;
		_leaderboard.ownScoreLoadError -= _HandleOwnScoreLoadError;
		if(_spinner != null) {
			GameObject.Destroy(_spinner);
		}
		if(MonoBehaviourSingleton<UserManager>.exists) {
			MonoBehaviourSingleton<UserManager>.instance.currentUser.change -= _HandleUserDetailsChanged;
		}
	}
	
	public void Update() {
		if(_ownEntryRenderer != null) {
			_ownEntryRenderer.Update();
		}
		if(_entryRenderers != null) {
			foreach(LeaderboardEntryRenderer r in _entryRenderers) {
				r.Update ();
			}
		}
	}
	

	/// <summary>
	/// Every call first empties the entry container. The not-logged-in message wins over the
	/// general failure, and only then are entries drawn or the spinner shown.
	/// </summary>
	private void _UpdateView() {
		if(!_enabled) {
			return;
		}
		_spinner.SetActive(false);
		TMPro.TextMeshProUGUI titleText = WBTools.FindChildByName(_leaderboardObject, "Title").GetComponent<TMPro.TextMeshProUGUI>();
		TMPro.TextMeshProUGUI errorsText = WBTools.FindChildByName(_leaderboardObject, "Errors").GetComponent<TMPro.TextMeshProUGUI>();
		titleText.text = _title;
		errorsText.text = String.Empty;
		GameObject entryContainerGo = WBTools.FindChildByName(_leaderboardObject, "EntryContainer");
		System.Collections.Generic.List<GameObject> toBeDeleted = new System.Collections.Generic.List<GameObject>(); 
		for(int i = 0; i < entryContainerGo.transform.childCount; i++) {
			toBeDeleted.Add(entryContainerGo.transform.GetChild(i).gameObject);
		}
		foreach(GameObject go in toBeDeleted) {
			GameObject.Destroy(go);
		}

		if(_notLoggedIn) {
			errorsText.text = LanguageManager.Gets("POPUP_CONNECTION_PROBLEM_MESSAGE");
			return;
		} else if(_failed) {
			errorsText.text = LanguageManager.Gets("LEADERBOARD_ERROR_GENERAL_PSN");
			return;
		}
		IUser user = MonoBehaviourSingleton<UserManager>.instance.currentUser;
		if(_entries != null) {
			// An empty array shows the no-entries text; null means still loading, so the spinner
			// is shown instead.
			if(_entries.Length == 0) {
				errorsText.text = LanguageManager.Gets("LEADERBOARD_NO_ENTRIES");
			}
			_CleanupEntryRenderers();
			for(int i = 0; i < _entries.Length; i++) {
				ILeaderboardEntry entry = _entries[i];
				GameObject entryGo = null;
				// The self row style is chosen by comparing the user's username with the entry
				// name.
				if(user.username == entry.name) {
					entryGo = Singleton<ResourceManager>.instance.InstantiateByName("LEADERBOARD_ENTRY_SELF", Vector3.zero, entryContainerGo);
				} else {
					entryGo = Singleton<ResourceManager>.instance.InstantiateByName("LEADERBOARD_ENTRY", Vector3.zero, entryContainerGo);
				}
				// Rows stack 50 units downward, so the fourth row (i = 3) sits at y = -150.
				entryGo.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -i * 50);
				_entryRenderers.Add(new LeaderboardEntryRenderer(entryGo, entry));
			}
		} else {
			_spinner.SetActive(true);
		}
	}

	/// <summary>
	/// Only the string "NOT_LOGGED_IN" counts; it sets the flag, redraws and returns true. Any
	/// other error returns false.
	/// </summary>
	private bool _CheckError(object error) {
		if(error is string) {
			if(error.ToString() == "NOT_LOGGED_IN") {
				_notLoggedIn = true;
				_UpdateView();
				return true;
			}
		}
		return false;
	}
	
	private void _ChangeUserDetails(IUser user) {
		if(!_enabled) {
			return;
		}
		GameObject go = WBTools.FindChildByName(_leaderboardObject, "Best");
		_CleanupOwnEntryRenderer();
		// Falls back to the display name when no username is set; the same string serves as id and
		// name.
		string username = !String.IsNullOrEmpty(user.username) ? user.username : user.name;
		_ownEntryRenderer = new LeaderboardEntryRenderer(go, new LeaderboardEntry(username, username, _leaderboard.score, 0, _leaderboard.rank), true);
	}
		
	private void _HandleScoresLoaded(ILeaderboardEntry[] entries) {
		_entries = entries;
		_UpdateView();
	}
	
	private void _HandleScoresLoadError(object error) {
		if(_CheckError(error)) {
			return;
		}
		// Any scores error other than not-logged-in shows the general failure text.
		_failed = true;
		_UpdateView();
	}

	private void _HandleOwnScoreLoaded(ILeaderboardEntry entry) {
		if(!_enabled) {
			return;
		}
		// Finds "Best" only under this panel, as _ChangeUserDetails does.
		GameObject go = WBTools.FindChildByName(_leaderboardObject, "Best");
		string id = null;
		string username = null;
		
		_CleanupOwnEntryRenderer();
		// A loaded entry is shown as a Steam entry with its ID, while score and rank come from the
		// leaderboard. A null entry falls back to the local user's name, like _ChangeUserDetails.
		if(entry != null) {
			id = entry.userId;
			username = entry.name;
			_ownEntryRenderer = new LeaderboardEntryRenderer(go, new SteamLeaderboardEntry((entry as SteamLeaderboardEntry).steamId, _leaderboard.score, _leaderboard.rank), true);
		} else {
			IUser user = MonoBehaviourSingleton<UserManager>.instance.currentUser;
			username = !String.IsNullOrEmpty(user.username) ? user.username : user.name;
			id = username;
			_ownEntryRenderer = new LeaderboardEntryRenderer(go, new LeaderboardEntry(id, username, _leaderboard.score, 0, _leaderboard.rank), true);
		}
	}
	
	/// <summary>
	/// Own-score errors only matter when not logged in; other errors are ignored.
	/// </summary>
	private void _HandleOwnScoreLoadError(object error) {
		_CheckError(error);
	}

	private void _HandleUserDetailsChanged(IUser user) {
		_ChangeUserDetails(user);
	}
}
