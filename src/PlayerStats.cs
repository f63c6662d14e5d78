/*
 * Holds one player's preferences and per-mode statistics and converts them to and from a Hashtable
 * of short string keys for saving. The constructor fills defaults, builds nine GamePlayStats
 * entries (one per game mode and difficulty) and the default key bindings, then pushes quality and
 * audio values to the live singleton managers. Deserialize overwrites only the fields whose keys
 * are present, then re-applies quality, vSync, language, explanations and audio settings, so a
 * load takes effect at once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerStats : AbstractSaveModel
{
	/// <summary>
	/// Key of the player stats in the save data.
	/// </summary>
	public const string KEY = "PS";
	/// <summary>
	/// Short keys under which each field is stored; renaming one makes existing saves lose that
	/// value, since Deserialize then finds no matching key and keeps the default.
	/// </summary>
	private const string _WIZARD_ID = "WID";
	private const string _BRICKPACK_ID = "BID";
	private const string _MUSIC_ON = "MSC";
	private const string _SFX_ON = "SFX";
	private const string _EXPLANATIONS_ENABLED = "EXD";
	private const string _TIME_PLAYED = "TMP";
	private const string _PS4_SFX_ON = "PS4SFX";
	private const string _EXPERIENCE = "EXP";
	private const string _LEADERBOARD_GAMES_PLAYED = "LBGP";
	private const string _ANALYTICS_SEND_TYPE = "AST";
	private const string _ONLINE_MODE_SELECT = "OMS";
	private const string _FRIENDS_MODE_SELECT = "FMS";
	private const string _LOCAL_MODE_SELECT = "LMS";
	private const string _CUP_PLAY_STATS = "CPS";
	private const string _GUID = "GUID";
	private const string _QUALITY_PROFILE = "QP";
	private const string _V_SYNC_COUNT = "VSC";
	
	private const string _LANGUAGE = "L";
	private const string _LOCALE = "LC";
	
	public DataModelInt chosenWizardId;
	public float musicVolume;
	public float sfxVolume;
	public DataModelString chosenBrickPackId;
	public bool ps4sfxOn;
	public bool explanationsEnabled;
	public float timePlayed;
	public int leaderboardGamesPlayed;
	public int experience;
	public ModeSelectStats onlineModeSelect = new ModeSelectStats();
	public ModeSelectStats friendsModeSelect = new ModeSelectStats();
	public ModeSelectStats localModeSelect = new ModeSelectStats();
	public AnalyticsSendType analyticsSendType;
	public GamePlayStats cupPlayStats;
	public DataModelString guid;
	public string qualityProfile;
	public int vSyncCount;
	public string language;
	public string locale;
	/// <summary>
	/// Filled with ten default bindings by the constructor; each binding's id is used directly as a
	/// top-level key in the serialized table.
	/// </summary>
	public List<KeybindingItemSelectModel> keyMapping;
	
	/// <summary>
	/// Keyed by _GetGamePlayStatsID and filled only in the constructor with all nine
	/// mode/difficulty combinations, so Serialize and Deserialize can index it without checks.
	/// </summary>
	private Dictionary<string, GamePlayStats> _gameStatsByType;

	/// <summary>
	/// Only the first letter of each mode and difficulty goes into the stats id, so first letters
	/// must stay distinct within each array, or the constructor's Dictionary.Add throws on the
	/// repeated id.
	/// </summary>
	public static string[] gameModes = new string[] {
		"RACE",
		"PUZZLE",
		"SURVIVAL"
	};

	public static string[] difficulties = new string[] {
		"EASY",
		"NORMAL",
		"PRO"
	};

	public enum AnalyticsSendType
	{
		NOT_SET = 0,
		SEND = 1,
		DONT_SEND = 2,
	}

	public PlayerStats()
	{
		onlineModeSelect.selectedMode = 3;
		onlineModeSelect.selectedDifficulty = 3;
		onlineModeSelect.selectedCup = 0;

		friendsModeSelect.selectedMode = 3;
		friendsModeSelect.selectedDifficulty = 1;
		friendsModeSelect.selectedCup = 0;
		
		localModeSelect.selectedMode = 0;
		localModeSelect.selectedDifficulty = 1;
		localModeSelect.selectedCup = 0;
		
		timePlayed = 0.0f;
		
		chosenWizardId = new DataModelInt (true);
		chosenWizardId.value = -1;
		
		musicVolume = 1f;
		sfxVolume = 1f;
		
		chosenBrickPackId = new DataModelString (true);
		
		ps4sfxOn = true;
		explanationsEnabled = true;
		
		_gameStatsByType = new Dictionary<string, GamePlayStats> ();
		guid = new DataModelString(false);
		guid.value = string.Empty;
		experience = 0;
		
		analyticsSendType = AnalyticsSendType.NOT_SET;

		qualityProfile = "HIGH";
		vSyncCount = 0;
		
		// Builds the ids GP_RE, GP_RN, GP_RP, GP_PE through GP_SP, each with a fresh
		// GamePlayStats.
		foreach (string gameMode in gameModes) {
			foreach(string difficulty in difficulties) {
				_gameStatsByType.Add(_GetGamePlayStatsID(gameMode, difficulty), new GamePlayStats());
 			}
		}

		_SetUpDefaultKeybinding();
		// Construction itself pushes the default quality profile and, below, the default audio
		// levels into the singletons, so even Clone() changes live settings.
		_UpdateQualitySettings();

		cupPlayStats = new GamePlayStats();

		_UpdateAudio();
	}

	/// <summary>
	/// Returns the stored instance itself, so callers update the saved stats directly; only first
	/// letters count, e.g. ("ROUND", "EXTRA") maps to GP_RE and returns the RACE/EASY stats, while
	/// any unmatched pair yields null.
	/// </summary>
	public GamePlayStats GetGamePlayStats(string gameMode, string difficulty) {
		
		string gamePlayStatsId = _GetGamePlayStatsID(gameMode, difficulty);

		if (_gameStatsByType.ContainsKey (gamePlayStatsId)) {
			return _gameStatsByType[gamePlayStatsId];
		}

		return null;
	}
	
    /// <summary>
    /// Every entry goes through Hashtable.Add, which throws on a repeated key, so a key binding id
    /// equal to another key here (such as TMP or GP_RE) would make saving fail.
    /// </summary>
    public override Hashtable Serialize ()
    {
		Hashtable data = new Hashtable();

		data.Add(_WIZARD_ID, chosenWizardId.value);
		data.Add(_MUSIC_ON, musicVolume);
		data.Add(_SFX_ON, sfxVolume);
		data.Add(_BRICKPACK_ID, chosenBrickPackId.value);
		data.Add(_PS4_SFX_ON, ps4sfxOn);
		data.Add(_EXPLANATIONS_ENABLED, explanationsEnabled);
		data.Add(_TIME_PLAYED, timePlayed);
		data.Add(_LEADERBOARD_GAMES_PLAYED, leaderboardGamesPlayed);
		data.Add(_EXPERIENCE, experience);
		data.Add(_ANALYTICS_SEND_TYPE, (int)analyticsSendType);
		data.Add(_GUID, guid.value);
		data.Add(_LOCAL_MODE_SELECT, localModeSelect.Serialize());
		data.Add(_FRIENDS_MODE_SELECT, friendsModeSelect.Serialize());
		data.Add(_QUALITY_PROFILE, qualityProfile);
		data.Add(_V_SYNC_COUNT, vSyncCount);
		data.Add(_CUP_PLAY_STATS, cupPlayStats.Serialize());

		if (language != null) {
			data.Add(_LANGUAGE, language);
		}

		if (locale != null) {
			data.Add(_LOCALE, locale);
		}

		foreach (string gameMode in gameModes) {
			foreach(string difficulty in difficulties) {
				string gamePlayStatsId = _GetGamePlayStatsID(gameMode, difficulty);
				GamePlayStats gameStats = _gameStatsByType[gamePlayStatsId];
				data.Add(gamePlayStatsId, gameStats.Serialize());
			}
		}

		foreach (KeybindingItemSelectModel item in keyMapping) {
			// Bindings are stored by KeyCode name, e.g. MOVE_LEFT as "LeftArrow", which is the
			// form Enum.Parse in Deserialize expects.
			data.Add(item.id, item.inputId.ToString());
		}
		
		return data;
	}

	/// <summary>
	/// Each field is overwritten only if its key exists, so a save lacking some keys keeps
	/// constructor defaults for those fields; Convert calls throw if a stored value cannot be
	/// converted.
	/// </summary>
	public override void Deserialize(Hashtable data)
	{
		if (data.ContainsKey(_WIZARD_ID)) {
			chosenWizardId.value = System.Convert.ToInt32(data[_WIZARD_ID]);
		}

		if (data.ContainsKey(_BRICKPACK_ID)) {
			chosenBrickPackId.value = System.Convert.ToString(data[_BRICKPACK_ID]);
		}

		if (data.ContainsKey(_MUSIC_ON)) {
			musicVolume = System.Convert.ToSingle(data[_MUSIC_ON]);
		}

		if (data.ContainsKey(_SFX_ON)) {
			sfxVolume = System.Convert.ToSingle(data[_SFX_ON]);
		}

		if (data.ContainsKey(_PS4_SFX_ON)) {
			ps4sfxOn = System.Convert.ToBoolean(data[_PS4_SFX_ON]);
		}

		if (data.ContainsKey(_EXPLANATIONS_ENABLED)) {
			explanationsEnabled = System.Convert.ToBoolean(data[_EXPLANATIONS_ENABLED]);
		}

		if (data.ContainsKey(_TIME_PLAYED)) {
			timePlayed = System.Convert.ToSingle(data[_TIME_PLAYED]);
		}
		
		if (data.ContainsKey (_LEADERBOARD_GAMES_PLAYED)) {
			leaderboardGamesPlayed = System.Convert.ToInt32(data[_LEADERBOARD_GAMES_PLAYED]);
		}
		
		if (data.ContainsKey (_EXPERIENCE)) {
			experience = System.Convert.ToInt32(data[_EXPERIENCE]);
		}
		
		if (data.ContainsKey(_ANALYTICS_SEND_TYPE)) {
			analyticsSendType = (AnalyticsSendType)System.Convert.ToInt32(data[_ANALYTICS_SEND_TYPE]);
		}
		
		if (data.ContainsKey(_LOCAL_MODE_SELECT)) {
			localModeSelect.Deserialize(((Hashtable)data[_LOCAL_MODE_SELECT]));
		}
		
		if (data.ContainsKey(_FRIENDS_MODE_SELECT)) {
			friendsModeSelect.Deserialize(((Hashtable)data[_FRIENDS_MODE_SELECT]));
		}
		
		if (data.ContainsKey(_CUP_PLAY_STATS)) {
			cupPlayStats.Deserialize(((Hashtable)data[_CUP_PLAY_STATS]));
		}
		
		if (data.ContainsKey(_GUID)) {
			guid.value = System.Convert.ToString(data[_GUID]);
		}

		if (data.ContainsKey(_QUALITY_PROFILE)) {
			qualityProfile = System.Convert.ToString(data[_QUALITY_PROFILE]);
		}

		// Runs even when no profile key was stored; vSync is written after it, so the stored vSync
		// count is the later of the two writes.
		_UpdateQualitySettings();

		if (data.ContainsKey(_V_SYNC_COUNT)) {
			vSyncCount = System.Convert.ToInt32(data[_V_SYNC_COUNT]);
		}

		_UpdateVSyncSettings();

		if (data.ContainsKey(_LANGUAGE)) {
			language = System.Convert.ToString(data[_LANGUAGE]);
		}

		if (data.ContainsKey(_LOCALE)) {
			locale = System.Convert.ToString(data[_LOCALE]);
		}

		_UpdateLanguage();
		
		foreach (string gameMode in gameModes) {
			foreach(string difficulty in difficulties) {
				string gamePlayStatsId = _GetGamePlayStatsID(gameMode, difficulty);
				GamePlayStats gameStats = _gameStatsByType[gamePlayStatsId];
				// Missing or null entries keep their current stats; the dictionary lookup cannot
				// fail because all nine ids exist from construction.
				if(data.ContainsKey(gamePlayStatsId) && data[gamePlayStatsId] != null) {
					gameStats.Deserialize((Hashtable) data[gamePlayStatsId]);
				}
			}
		}

		foreach (KeybindingItemSelectModel item in keyMapping) {
			if(data.ContainsKey(item.id)) {
				// Enum.Parse throws ArgumentException for a name that is not a KeyCode member,
				// which aborts the rest of the load, including the explanations and audio updates
				// below.
				item.inputId = (UnityEngine.KeyCode) System.Enum.Parse(typeof(UnityEngine.KeyCode), System.Convert.ToString(data[item.id]));
			}
		}

		Singleton<ExplanationManager>.instance.explanationsEnabled = explanationsEnabled;
		
		_UpdateAudio();
	}
	
	/// <summary>
	/// Returns a fresh default instance rather than a copy of this one's values.
	/// </summary>
	public override AbstractSaveModel Clone ()
	{
		return new PlayerStats();
	}

	// apply loaded quality setting
	private void _UpdateQualitySettings() {
		Singleton<QualitySettingsManager>.instance.SetQualityProfile(qualityProfile);
	}

	// apply loaded vSync setting
	private void _UpdateVSyncSettings() {
		UnityEngine.QualitySettings.vSyncCount = vSyncCount;
	}

	// apply language
	private void _UpdateLanguage()
	{
		// Applied only when both values are present; with just one set, nothing changes.
		if(language != null && locale != null) {
			LanguageUtil.SetLanguageAndLocale(language, locale);
		}
	}
	
	private void _UpdateAudio()
	{
		//Apply VolumeSettings
		MonoBehaviourSingleton<AudioManager>.instance.sfxUserVolume = sfxVolume;
		// Ambient volume follows the sfx volume; no separate ambient value is saved.
		MonoBehaviourSingleton<AudioManager>.instance.ambientUserVolume = sfxVolume;
		MonoBehaviourSingleton<AudioManager>.instance.musicUserVolume = musicVolume;
		MonoBehaviourSingleton<AudioManager>.instance.ps4SfxMuted = ps4sfxOn ? false : true;
		MonoBehaviourSingleton<AudioManager>.instance.ps4SfxMuted = true;
	}
	
	/// <summary>
	/// Builds "GP_" plus the first letter of each argument, e.g. ("SURVIVAL", "PRO") gives "GP_SP";
	/// an empty argument makes Substring throw.
	/// </summary>
	private string _GetGamePlayStatsID(string world, string difficulty) {
		return "GP_" + world.Substring(0,1) + difficulty.Substring(0,1);
	}

	private void _SetUpDefaultKeybinding() {
		string inputMethodName = "KeyInputMethod";

		keyMapping = new List<KeybindingItemSelectModel>();
		
		keyMapping.Add(new KeybindingItemSelectModel(inputMethodName, "MOVE_LEFT", "MOVE_LEFT", KeyCode.LeftArrow));
		keyMapping.Add(new KeybindingItemSelectModel(inputMethodName, "MOVE_RIGHT", "MOVE_RIGHT", KeyCode.RightArrow));
		keyMapping.Add(new KeybindingItemSelectModel(inputMethodName, "DROP_DOWN", "DROP_DOWN", KeyCode.DownArrow));
		keyMapping.Add(new KeybindingItemSelectModel(inputMethodName, "ROTATE_LEFT", "ROTATE_LEFT", KeyCode.Space));
		keyMapping.Add(new KeybindingItemSelectModel(inputMethodName, "ROTATE_RIGHT", "ROTATE_RIGHT", KeyCode.UpArrow));
		keyMapping.Add(new KeybindingItemSelectModel(inputMethodName, "NUDGE_LEFT", "NUDGE_LEFT", KeyCode.U));
		keyMapping.Add(new KeybindingItemSelectModel(inputMethodName, "NUDGE_RIGHT", "NUDGE_RIGHT", KeyCode.I));
		keyMapping.Add(new KeybindingItemSelectModel(inputMethodName, "ACTIVATE_SPELL", "ACTIVATE_SPELL", KeyCode.J));
		keyMapping.Add(new KeybindingItemSelectModel(inputMethodName, "ACTIVATE_SPELL_DARK", "ACTIVATE_SPELL_DARK", KeyCode.K));
		keyMapping.Add(new KeybindingItemSelectModel(inputMethodName, "PLAYER_OVERVIEW", "PLAYER_OVERVIEW", KeyCode.Tab));
	}
}
