/// <summary>
/// NOTE: this class has been generated based on a DataTable in a
/// spreadsheet, do not change its content manually!
/// 
/// <p>A list of available languages.</p>
/// 
/// </summary>
public class LanguageId
{
	/// <summary>
	/// Ends in an underscore: MODE_ followed by RACE, SURVIVAL or PUZZLE gives the three mode name
	/// keys declared further down.
	/// </summary>
	public const string MODE_ = "MODE_";
	/// <summary>
	/// Likewise, DIFFICULTY_ plus GameModeType's EASY, NORMAL or PRO gives DIFFICULTY_EASY,
	/// DIFFICULTY_NORMAL or DIFFICULTY_PRO; ANY has no matching key here.
	/// </summary>
	public const string DIFFICULTY_ = "DIFFICULTY_";
	/// <summary>
	/// CUP_ is also the start of CUP_EXPERIENCE_BONUS and CUP_TARGET, so keys built from this
	/// prefix can reach those two as well.
	/// </summary>
	public const string CUP_ = "CUP_";
	/// <summary>
	/// Four leaderboard title keys follow, one per listing: global, friends, weekly and monthly.
	/// </summary>
	public const string LEADERBOARD_GLOBAL_TITLE = "LEADERBOARD_GLOBAL_TITLE";
	public const string LEADERBOARD_FRIENDS_TITLE = "LEADERBOARD_FRIENDS_TITLE";
	public const string LEADERBOARD_WEEKLY_TITLE = "LEADERBOARD_WEEKLY_TITLE";
	public const string LEADERBOARD_MONTHLY_TITLE = "LEADERBOARD_MONTHLY_TITLE";
	
	/// <summary>
	/// <p>Leaderboard error message</p>
	/// 
	/// </summary>
	public const string LEADERBOARD_ERROR_NOT_LOGGED_INTO_PSN = "LEADERBOARD_ERROR_NOT_LOGGED_INTO_PSN";
	/// <summary>
	/// The summary above documents only LEADERBOARD_ERROR_NOT_LOGGED_INTO_PSN, because C# attaches
	/// an XML doc comment only to the member directly after it.
	/// </summary>
	public const string LEADERBOARD_ERROR_GENERAL_PSN = "LEADERBOARD_ERROR_GENERAL_PSN";
	public const string LEADERBOARD_NO_ENTRIES = "LEADERBOARD_NO_ENTRIES";
	
	/// <summary>
	/// <p>Used by multiple screens</p>
	/// 
	/// </summary>
	public const string NAVIGATION_START_GAME = "NAVIGATION_START_GAME";
	/// <summary>
	/// Each value repeats its identifier exactly, so a key read from data matches a constant only
	/// with the same spelling and case.
	/// </summary>
	public const string NAVIGATION_NEXT = "NAVIGATION_NEXT";
	public const string NAVIGATION_CONTINUE = "NAVIGATION_CONTINUE";
	/// <summary>
	/// NAVIGATION_CONTINUE and its _LOBBY and _PLAYER_SELECT variants are three separate keys; a
	/// variant does not fall back to the base text through this class.
	/// </summary>
	public const string NAVIGATION_CONTINUE_LOBBY = "NAVIGATION_CONTINUE_LOBBY";
	public const string NAVIGATION_INVITE_FRIEND = "NAVIGATION_INVITE_FRIEND";
	public const string NAVIGATION_CONTINUE_PLAYER_SELECT = "NAVIGATION_CONTINUE_PLAYER_SELECT";
	public const string NAVIGATION_BACK = "NAVIGATION_BACK";
	
	/// <summary>
	/// <p>Menu navigation</p>
	/// 
	/// </summary>
	public const string NAVIGATION_SELECT = "NAVIGATION_SELECT";
	public const string NAVIGATION_MORE_WIZARDS = "NAVIGATION_MORE_WIZARDS";
	/// <summary>
	/// PLAYER_SELECT_ and PLAYER_SLOT_ are different prefixes, so the two groups do not overlap
	/// when keys are matched by prefix.
	/// </summary>
	public const string PLAYER_SELECT_DEFAULT_PLAYER_NAME = "PLAYER_SELECT_DEFAULT_PLAYER_NAME";
	public const string PLAYER_SELECT_CONNECT_CONTROLLER = "PLAYER_SELECT_CONNECT_CONTROLLER";
	public const string PLAYER_SLOT_SIGN_IN = "PLAYER_SLOT_SIGN_IN";
	
	/// <summary>
	/// <p>Used by the settings menu</p>
	/// 
	/// </summary>
	public const string SETTING_APPLY = "SETTING_APPLY";
	/// <summary>
	/// Setting keys mix SETTING_ and SETTINGS_ prefixes, as in SETTING_APPLY and
	/// SETTINGS_FULLSCREEN; a search by one prefix misses the other group.
	/// </summary>
	public const string SETTINGS_FULLSCREEN = "SETTINGS_FULLSCREEN";
	public const string SETTING_LANGUAGE = "SETTING_LANGUAGE";
	public const string SETTINGS_QUALITY = "SETTINGS_QUALITY";
	public const string SETTINGS_RESOLUTION = "SETTINGS_RESOLUTION";
	public const string SETTINGS_VSYNC = "SETTINGS_VSYNC";
	public const string SETTING_SFX = "SETTING_SFX";
	public const string SETTING_CONTROLLER_SFX = "SETTING_CONTROLLER_SFX";
	public const string SETTING_MUSIC = "SETTING_MUSIC";
	public const string SETTINGS_STATS = "SETTINGS_STATS";
	public const string SETTING_CREDITS = "SETTING_CREDITS";
	public const string SETTING_KEYBINDING = "SETTING_KEYBINDING";
	/// <summary>
	/// SETTINGS_CONTROLLER_CONFIG is distinct from the CONTROLLER_CONFIG_ keys for the three
	/// controller layouts declared later.
	/// </summary>
	public const string SETTINGS_CONTROLLER_CONFIG = "SETTINGS_CONTROLLER_CONFIG";
	public const string SETTING_EXPLANATIONS = "SETTING_EXPLANATIONS";
	
	/// <summary>
	/// <p>Used by the pause screen</p>
	/// 
	/// </summary>
	public const string PAUSE_ITEM_RESUME = "PAUSE_ITEM_RESUME";
	public const string PAUSE_ITEM_RETRY = "PAUSE_ITEM_RETRY";
	/// <summary>
	/// Two quit keys exist, PAUSE_ITEM_QUIT and PAUSE_ITEM_QUIT_TO_DESKTOP, each with its own text.
	/// </summary>
	public const string PAUSE_ITEM_QUIT = "PAUSE_ITEM_QUIT";
	public const string PAUSE_ITEM_QUIT_TO_DESKTOP = "PAUSE_ITEM_QUIT_TO_DESKTOP";
	
	/// <summary>
	/// <p>Used in the:
	/// <ul>
	/// <li>Explanation screens</li>
	/// 
	/// </ul></p>
	/// 
	/// </summary>
	public const string EXPLANATION_TITLE_MULTIPLAYER_RACE = "EXPLANATION_TITLE_MULTIPLAYER_RACE";
	/// <summary>
	/// Explanation titles come in six, multiplayer and single player for race, survival and puzzle,
	/// and match the body keys below one to one.
	/// </summary>
	public const string EXPLANATION_TITLE_MULTIPLAYER_SURVIVAL = "EXPLANATION_TITLE_MULTIPLAYER_SURVIVAL";
	public const string EXPLANATION_TITLE_MULTIPLAYER_PUZZLE = "EXPLANATION_TITLE_MULTIPLAYER_PUZZLE";
	public const string EXPLANATION_TITLE_SINGLE_PLAYER_RACE = "EXPLANATION_TITLE_SINGLE_PLAYER_RACE";
	public const string EXPLANATION_TITLE_SINGLE_PLAYER_SURVIVAL = "EXPLANATION_TITLE_SINGLE_PLAYER_SURVIVAL";
	public const string EXPLANATION_TITLE_SINGLE_PLAYER_PUZZLE = "EXPLANATION_TITLE_SINGLE_PLAYER_PUZZLE";
	
	/// <summary>
	/// <p>Used in the:
	/// <ul>
	/// <li>Explanation screens</li>
	/// 
	/// </ul></p>
	/// 
	/// </summary>
	public const string EXPLANATION_MULTIPLAYER_RACE = "EXPLANATION_MULTIPLAYER_RACE";
	/// <summary>
	/// Each body key is its title key with TITLE_ removed, so
	/// EXPLANATION_TITLE_SINGLE_PLAYER_PUZZLE becomes EXPLANATION_SINGLE_PLAYER_PUZZLE.
	/// </summary>
	public const string EXPLANATION_MULTIPLAYER_SURVIVAL = "EXPLANATION_MULTIPLAYER_SURVIVAL";
	public const string EXPLANATION_MULTIPLAYER_PUZZLE = "EXPLANATION_MULTIPLAYER_PUZZLE";
	public const string EXPLANATION_SINGLE_PLAYER_RACE = "EXPLANATION_SINGLE_PLAYER_RACE";
	public const string EXPLANATION_SINGLE_PLAYER_SURVIVAL = "EXPLANATION_SINGLE_PLAYER_SURVIVAL";
	public const string EXPLANATION_SINGLE_PLAYER_PUZZLE = "EXPLANATION_SINGLE_PLAYER_PUZZLE";
	
	/// <summary>
	/// <p>Used in the:
	/// <ul>
	/// <li>Explanation screens</li>
	/// 
	/// </ul></p>
	/// 
	/// </summary>
	public const string EXPLANATION_MULTIPLAYER_RACE_PRO_SUBTITLE = "EXPLANATION_MULTIPLAYER_RACE_PRO_SUBTITLE";
	/// <summary>
	/// Only the three multiplayer modes have a _PRO_SUBTITLE key; single player explanations have
	/// none in this class.
	/// </summary>
	public const string EXPLANATION_MULTIPLAYER_SURVIVAL_PRO_SUBTITLE = "EXPLANATION_MULTIPLAYER_SURVIVAL_PRO_SUBTITLE";
	public const string EXPLANATION_MULTIPLAYER_PUZZLE_PRO_SUBTITLE = "EXPLANATION_MULTIPLAYER_PUZZLE_PRO_SUBTITLE";
	
	/// <summary>
	/// <p>Used in the:
	/// <ul>
	/// <li>Single player custom target screens</li>
	/// 
	/// </ul></p>
	/// 
	/// </summary>
	public const string SINGLE_PLAYER_LEVEL_UNLOCK_TARGET = "SINGLE_PLAYER_LEVEL_UNLOCK_TARGET";
	
	/// <summary>
	/// <p>Used by end game popup</p>
	/// 
	/// </summary>
	public const string END_GAME_POPUP_NEXT = "END_GAME_POPUP_NEXT";
	/// <summary>
	/// Next and quit keys are split by context: END_GAME_POPUP_NEXT has a _LOCAL_MULTIPLAYER
	/// variant, and quit has three, for local multiplayer, single player and leaderboard, with no
	/// plain quit key.
	/// </summary>
	public const string END_GAME_POPUP_NEXT_LOCAL_MULTIPLAYER = "END_GAME_POPUP_NEXT_LOCAL_MULTIPLAYER";
	public const string END_GAME_POPUP_RETRY = "END_GAME_POPUP_RETRY";
	public const string END_GAME_POPUP_REMATCH = "END_GAME_POPUP_REMATCH";
	public const string END_GAME_POPUP_MODE_SELECT = "END_GAME_POPUP_MODE_SELECT";
	public const string END_GAME_POPUP_QUIT_LOCAL_MULTIPLAYER = "END_GAME_POPUP_QUIT_LOCAL_MULTIPLAYER";
	public const string END_GAME_POPUP_QUIT_SINGLE_PLAYER = "END_GAME_POPUP_QUIT_SINGLE_PLAYER";
	public const string END_GAME_POPUP_QUIT_LEADERBOARD = "END_GAME_POPUP_QUIT_LEADERBOARD";
	
	/// <summary>
	/// <p>Used in the lobby</p>
	/// 
	/// </summary>
	public const string PLAYER_SLOT_JOIN = "PLAYER_SLOT_JOIN";
	/// <summary>
	/// The lobby summary above belongs to PLAYER_SLOT_JOIN alone; the POPUP_ERROR_ keys from here
	/// on come as title and message pairs.
	/// </summary>
	public const string POPUP_ERROR_LOAD_GAME_TITLE = "POPUP_ERROR_LOAD_GAME_TITLE";
	public const string POPUP_ERROR_LOAD_GAME_MESSAGE = "POPUP_ERROR_LOAD_GAME_MESSAGE";
	/// <summary>
	/// Each error popup has both a _TITLE and a _MESSAGE key with the same stem, so a stem plus
	/// either suffix gives a declared key.
	/// </summary>
	public const string POPUP_ERROR_SAVE_GAME_TITLE = "POPUP_ERROR_SAVE_GAME_TITLE";
	public const string POPUP_ERROR_SAVE_GAME_MESSAGE = "POPUP_ERROR_SAVE_GAME_MESSAGE";
	public const string POPUP_ERROR_CONTROLLER_DISCONNECTED_TITLE = "POPUP_ERROR_CONTROLLER_DISCONNECTED_TITLE";
	public const string POPUP_ERROR_CONTROLLER_DISCONNECTED_MESSAGE = "POPUP_ERROR_CONTROLLER_DISCONNECTED_MESSAGE";
	public const string POPUP_ERROR_STEAM_OVERLAY_AVAILABLE_TITLE = "POPUP_ERROR_STEAM_OVERLAY_AVAILABLE_TITLE";
	public const string POPUP_ERROR_STEAM_OVERLAY_AVAILABLE_MESSAGE = "POPUP_ERROR_STEAM_OVERLAY_AVAILABLE_MESSAGE";
	public const string POPUP_ERROR_NO_STEAM_TITLE = "POPUP_ERROR_NO_STEAM_TITLE";
	public const string POPUP_ERROR_NO_STEAM_MESSAGE = "POPUP_ERROR_NO_STEAM_MESSAGE";
	
	/// <summary>
	/// <p>Used by PlayerSlot(Vote Start, Cancel Vote)</p>
	/// 
	/// </summary>
	public const string LOBBY_PLAYER_SLOT_CANCEL_VOTE = "LOBBY_PLAYER_SLOT_CANCEL_VOTE";
	/// <summary>
	/// Both vote keys start with LOBBY_PLAYER_SLOT_, not PLAYER_SLOT_, so they fall outside the
	/// PLAYER_SLOT_ group above.
	/// </summary>
	public const string LOBBY_PLAYER_SLOT_VOTE_START = "LOBBY_PLAYER_SLOT_VOTE_START";
	public const string COUNTDOWN_RACE = "COUNTDOWN_RACE";
	/// <summary>
	/// POPUP_QUIT_TITLE and POPUP_QUIT_MESSAGE differ from QUIT_POPUP_TITLE and QUIT_POPUP_MESSAGE
	/// further down; the word order decides which text a lookup returns.
	/// </summary>
	public const string POPUP_QUIT_TITLE = "POPUP_QUIT_TITLE";
	public const string POPUP_QUIT_MESSAGE = "POPUP_QUIT_MESSAGE";
	
	/// <summary>
	/// <p>PS4 errors</p>
	/// 
	/// </summary>
	public const string POPUP_NOT_SIGNED_IN_TITLE = "POPUP_NOT_SIGNED_IN_TITLE";
	/// <summary>
	/// Most keys in this group pair _TITLE with _MESSAGE; the general error also has a _SUBTITLE,
	/// giving three keys for one popup.
	/// </summary>
	public const string POPUP_NOT_SIGNED_IN_MESSAGE = "POPUP_NOT_SIGNED_IN_MESSAGE";
	public const string POPUP_CONNECTION_PROBLEM_TITLE = "POPUP_CONNECTION_PROBLEM_TITLE";
	public const string POPUP_CONNECTION_PROBLEM_MESSAGE = "POPUP_CONNECTION_PROBLEM_MESSAGE";
	public const string POPUP_GENERAL_PSN_ERROR_TITLE = "POPUP_GENERAL_PSN_ERROR_TITLE";
	public const string POPUP_GENERAL_PSN_ERROR_SUBTITLE = "POPUP_GENERAL_PSN_ERROR_SUBTITLE";
	public const string POPUP_GENERAL_PSN_ERROR_MESSAGE = "POPUP_GENERAL_PSN_ERROR_MESSAGE";
	public const string POPUP_NETWORK_ERROR_TITLE = "POPUP_NETWORK_ERROR_TITLE";
	public const string POPUP_NETWORK_ERROR_MESSAGE = "POPUP_NETWORK_ERROR_MESSAGE";
	/// <summary>
	/// The two host migration keys carry no _TITLE or _MESSAGE suffix, unlike the popups around
	/// them.
	/// </summary>
	public const string POPUP_HOST_MIGRATION_HOST_DROPPED = "POPUP_HOST_MIGRATION_HOST_DROPPED";
	public const string POPUP_HOST_MIGRATION_SWAPPING_HOST = "POPUP_HOST_MIGRATION_SWAPPING_HOST";
	public const string POPUP_SWITCH_USER_TITLE = "POPUP_SWITCH_USER_TITLE";
	public const string POPUP_SWITCH_USER_MESSAGE = "POPUP_SWITCH_USER_MESSAGE";
	public const string POPUP_OTHER_USER_SIGNED_IN_TITLE = "POPUP_OTHER_USER_SIGNED_IN_TITLE";
	public const string POPUP_OTHER_USER_SIGNED_IN_MESSAGE = "POPUP_OTHER_USER_SIGNED_IN_MESSAGE";
	
	/// <summary>
	/// <p>PS4 invite errors</p>
	/// 
	/// </summary>
	public const string POPUP_INVITE_ROOM_FULL_TITLE = "POPUP_INVITE_ROOM_FULL_TITLE";
	/// <summary>
	/// Invite error keys follow the same stem plus _TITLE or _MESSAGE rule; five stems give ten
	/// keys.
	/// </summary>
	public const string POPUP_INVITE_ROOM_FULL_MESSAGE = "POPUP_INVITE_ROOM_FULL_MESSAGE";
	public const string POPUP_INVITE_GAME_STARTED_TITLE = "POPUP_INVITE_GAME_STARTED_TITLE";
	public const string POPUP_INVITE_GAME_STARTED_MESSAGE = "POPUP_INVITE_GAME_STARTED_MESSAGE";
	/// <summary>
	/// DOESNT is spelled without an apostrophe, since a C# identifier cannot hold one, and the
	/// value keeps that spelling.
	/// </summary>
	public const string POPUP_INVITE_GAME_DOESNT_EXIST_TITLE = "POPUP_INVITE_GAME_DOESNT_EXIST_TITLE";
	public const string POPUP_INVITE_GAME_DOESNT_EXIST_MESSAGE = "POPUP_INVITE_GAME_DOESNT_EXIST_MESSAGE";
	public const string POPUP_INVITE_NON_PRIMARY_USER_TITLE = "POPUP_INVITE_NON_PRIMARY_USER_TITLE";
	public const string POPUP_INVITE_NON_PRIMARY_USER_MESSAGE = "POPUP_INVITE_NON_PRIMARY_USER_MESSAGE";
	public const string POPUP_INVITE_HOST_LEFT_TITLE = "POPUP_INVITE_HOST_LEFT_TITLE";
	public const string POPUP_INVITE_HOST_LEFT_MESSAGE = "POPUP_INVITE_HOST_LEFT_MESSAGE";
	
	/// <summary>
	/// <p>PS4 Lobby Messages</p>
	/// 
	/// </summary>
	public const string LOBBY_READY = "LOBBY_READY";
	/// <summary>
	/// Lobby status keys share the LOBBY_ prefix with the vote keys above, so a LOBBY_ prefix match
	/// also catches those two.
	/// </summary>
	public const string LOBBY_GAME_CLOSED = "LOBBY_GAME_CLOSED";
	public const string LOBBY_WAITING_FOR_PLAYERS = "LOBBY_WAITING_FOR_PLAYERS";
	public const string LOBBY_WAITING_FOR_FRIENDS = "LOBBY_WAITING_FOR_FRIENDS";
	public const string LOBBY_LOOKING_FOR_GAMES = "LOBBY_LOOKING_FOR_GAMES";
	public const string LOBBY_CREATING_GAME = "LOBBY_CREATING_GAME";
	public const string LOBBY_JOINING_GAME = "LOBBY_JOINING_GAME";
	
	/// <summary>
	/// <p>PS4 Lobby Header</p>
	/// 
	/// </summary>
	public const string LOBBY_HEADER_INVITE_FRIENDS = "LOBBY_HEADER_INVITE_FRIENDS";
	/// <summary>
	/// The summary above covers LOBBY_HEADER_INVITE_FRIENDS alone; the PLAYER_PREFS_ keys after it
	/// form a title, subtitle and message set.
	/// </summary>
	public const string PLAYER_PREFS_TITLE = "PLAYER_PREFS_TITLE";
	public const string PLAYER_PREFS_SUBTITLE = "PLAYER_PREFS_SUBTITLE";
	public const string PLAYER_PREFS_MESSAGE = "PLAYER_PREFS_MESSAGE";
	
	/// <summary>
	/// <p>PopupManager</p>
	/// 
	/// </summary>
	public const string POPUP_BUTTON_RETRY = "POPUP_BUTTON_RETRY";
	public const string POPUP_BUTTON_CANCEL = "POPUP_BUTTON_CANCEL";
	public const string POPUP_BUTTON_CONFIRM = "POPUP_BUTTON_CONFIRM";
	public const string POPUP_BUTTON_CONTINUE = "POPUP_BUTTON_CONTINUE";
	public const string POPUP_TOURNAMENT_WINNER_TITLE = "POPUP_TOURNAMENT_WINNER_TITLE";
	/// <summary>
	/// CUP_EXPERIENCE_BONUS starts with the CUP_ prefix declared at the top, so CUP_ plus
	/// EXPERIENCE_BONUS rebuilds it.
	/// </summary>
	public const string CUP_EXPERIENCE_BONUS = "CUP_EXPERIENCE_BONUS";
	
	/// <summary>
	/// <p>Mode names</p>
	/// 
	/// </summary>
	public const string MODE_RACE = "MODE_RACE";
	/// <summary>
	/// MODE_ plus SURVIVAL or PUZZLE yields these two; MODE_RACE above completes the set of three.
	/// </summary>
	public const string MODE_SURVIVAL = "MODE_SURVIVAL";
	public const string MODE_PUZZLE = "MODE_PUZZLE";
	
	/// <summary>
	/// <p>Difficulty names</p>
	/// 
	/// </summary>
	public const string DIFFICULTY_EASY = "DIFFICULTY_EASY";
	/// <summary>
	/// With DIFFICULTY_EASY above, these give one key per GameModeType value except ANY.
	/// </summary>
	public const string DIFFICULTY_NORMAL = "DIFFICULTY_NORMAL";
	public const string DIFFICULTY_PRO = "DIFFICULTY_PRO";
	
	/// <summary>
	/// <p>Controller configuration</p>
	/// 
	/// </summary>
	public const string CONTROLLER_CONFIG_KEYBOARD = "CONTROLLER_CONFIG_KEYBOARD";
	/// <summary>
	/// Three controller layouts have keys; each value equals CONTROLLER_CONFIG_ plus the layout
	/// name.
	/// </summary>
	public const string CONTROLLER_CONFIG_XBOX = "CONTROLLER_CONFIG_XBOX";
	public const string CONTROLLER_CONFIG_PS4 = "CONTROLLER_CONFIG_PS4";
	
	/// <summary>
	/// <p>Stats</p>
	/// 
	/// </summary>
	public const string STATS_GAMES_WON = "STATS_GAMES_WON";
	/// <summary>
	/// Counting STATS_GAMES_WON above, sixteen STATS_ keys run down to STATS_CUP.
	/// </summary>
	public const string STATS_GAMES_LOST = "STATS_GAMES_LOST";
	public const string STATS_GAMES_DRAW = "STATS_GAMES_DRAW";
	public const string STATS_GAMES_RATIO = "STATS_GAMES_RATIO";
	public const string STATS_TIME_PLAYED = "STATS_TIME_PLAYED";
	public const string STATS_MEDAL_COUNT = "STATS_MEDAL_COUNT";
	public const string STATS_LOCAL_MATCHES = "STATS_LOCAL_MATCHES";
	/// <summary>
	/// Highscore keys exist for survival and puzzle only; race appears only in
	/// STATS_FASTEST_NORMAL_RACE.
	/// </summary>
	public const string STATS_HIGHSCORE_SURVIVAL = "STATS_HIGHSCORE_SURVIVAL";
	public const string STATS_HIGHSCORE_PUZZLE = "STATS_HIGHSCORE_PUZZLE";
	public const string STATS_TIME_FORMAT = "STATS_TIME_FORMAT";
	public const string STATS_BUBBLES_STABILIZED = "STATS_BUBBLES_STABILIZED";
	public const string STATS_SPELLS_USED = "STATS_SPELLS_USED";
	public const string STATS_BRICKS_PLACED = "STATS_BRICKS_PLACED";
	public const string STATS_HIGHEST_WAVE = "STATS_HIGHEST_WAVE";
	public const string STATS_FASTEST_NORMAL_RACE = "STATS_FASTEST_NORMAL_RACE";
	/// <summary>
	/// STATS_CUP contains CUP_ but not at its start, so a CUP_ prefix match misses it.
	/// </summary>
	public const string STATS_CUP = "STATS_CUP";
	
	/// <summary>
	/// <p>State names</p>
	/// 
	/// </summary>
	public const string STATE_TITLE_ONLINE_BATTLE = "STATE_TITLE_ONLINE_BATTLE";
	/// <summary>
	/// These keys mix STATE_TITLE_ and ONLINE_PLAYER_ prefixes under one summary, which documents
	/// STATE_TITLE_ONLINE_BATTLE only.
	/// </summary>
	public const string STATE_TITLE_SINGLE_PLAYER = "STATE_TITLE_SINGLE_PLAYER";
	public const string ONLINE_PLAYER_SELECT_JOIN = "ONLINE_PLAYER_SELECT_JOIN";
	public const string ONLINE_PLAYER_SELECT_CUP = "ONLINE_PLAYER_SELECT_CUP";
	public const string ONLINE_PLAYER_SELECT_FRIENDS = "ONLINE_PLAYER_SELECT_FRIENDS";
	public const string ONLINE_PLAYER_ACCEPT_INVITE = "ONLINE_PLAYER_ACCEPT_INVITE";
	/// <summary>
	/// STATE_TITLE_WORLD_NAME_ ends in an underscore like the prefixes at the top, and no key in
	/// this class extends it.
	/// </summary>
	public const string STATE_TITLE_WORLD_NAME_ = "STATE_TITLE_WORLD_NAME_";
	
	/// <summary>
	/// <p>Item names</p>
	/// 
	/// </summary>
	public const string MENU_ITEM_TRIALS = "MENU_ITEM_TRIALS";
	/// <summary>
	/// The item summary covers MENU_ITEM_TRIALS only; the keys after it range over menu, level
	/// update and player info labels.
	/// </summary>
	public const string MENU_ITEM_LEADERBOARD = "MENU_ITEM_LEADERBOARD";
	public const string MENU_ITEM_QUIT = "MENU_ITEM_QUIT";
	public const string LEVEL_UPDATE_LEVEL_UP = "LEVEL_UPDATE_LEVEL_UP";
	public const string LEVEL_UPDATE_LEVEL_DOWN = "LEVEL_UPDATE_LEVEL_DOWN";
	/// <summary>
	/// WIZARD_LEVEL_ is a prefix; appending MAX gives WIZARD_LEVEL_MAX on the next line.
	/// </summary>
	public const string WIZARD_LEVEL_ = "WIZARD_LEVEL_";
	public const string WIZARD_LEVEL_MAX = "WIZARD_LEVEL_MAX";
	/// <summary>
	/// Rank keys run from 1ST to 4TH, four in all; a fifth place would have no key here.
	/// </summary>
	public const string LEVEL_UPDATE_RANK_1ST = "LEVEL_UPDATE_RANK_1ST";
	public const string LEVEL_UPDATE_RANK_2ND = "LEVEL_UPDATE_RANK_2ND";
	public const string LEVEL_UPDATE_RANK_3RD = "LEVEL_UPDATE_RANK_3RD";
	public const string LEVEL_UPDATE_RANK_4TH = "LEVEL_UPDATE_RANK_4TH";
	public const string LEVEL_UPDATE_EXPERIENCE = "LEVEL_UPDATE_EXPERIENCE";
	public const string LEVEL_UPDATE_FORFEIT = "LEVEL_UPDATE_FORFEIT";
	public const string LEVEL_UPDATE_LEFT_GAME = "LEVEL_UPDATE_LEFT_GAME";
	public const string PLAYER_INFO_ITEM_PLAYER_OFFLINE = "PLAYER_INFO_ITEM_PLAYER_OFFLINE";
	public const string QUIT_POPUP_TITLE = "QUIT_POPUP_TITLE";
	public const string QUIT_POPUP_MESSAGE = "QUIT_POPUP_MESSAGE";
	
	/// <summary>
	/// <p>Steam error</p>
	/// 
	/// </summary>
	public const string STEAM_USER_OFFLINE_ERROR_POPUP_TITLE = "STEAM_USER_OFFLINE_ERROR_POPUP_TITLE";
	/// <summary>
	/// The offline error pair uses _POPUP_TITLE and _POPUP_MESSAGE endings, so its shared stem is
	/// STEAM_USER_OFFLINE_ERROR.
	/// </summary>
	public const string STEAM_USER_OFFLINE_ERROR_POPUP_MESSAGE = "STEAM_USER_OFFLINE_ERROR_POPUP_MESSAGE";
	public const string INVITE_FRIENDS_DEFAULT_MESSAGE = "INVITE_FRIENDS_DEFAULT_MESSAGE";
	
	/// <summary>
	/// <p>Steam</p>
	/// 
	/// </summary>
	public const string INVITE_FRIENDS_STATUS = "INVITE_FRIENDS_STATUS";
	/// <summary>
	/// Quality levels are three keys, SETTING_QUALITY_LOW, _NORMAL and _HIGH, under the singular
	/// SETTING_ prefix, while SETTINGS_QUALITY uses the plural.
	/// </summary>
	public const string SETTING_QUALITY_LOW = "SETTING_QUALITY_LOW";
	public const string SETTING_QUALITY_NORMAL = "SETTING_QUALITY_NORMAL";
	public const string SETTING_QUALITY_HIGH = "SETTING_QUALITY_HIGH";
	public const string ACCEPTING_INVITE = "ACCEPTING_INVITE";
	
	/// <summary>
	/// <p>Controller labels</p>
	/// 
	/// </summary>
	public const string PLAY_TOGETHER = "PLAY_TOGETHER";
	/// <summary>
	/// Control labels pair left and right: MOVE_, ROTATE_ and NUDGE_ each have both directions.
	/// </summary>
	public const string MOVE_LEFT = "MOVE_LEFT";
	public const string MOVE_RIGHT = "MOVE_RIGHT";
	public const string DROP_DOWN = "DROP_DOWN";
	public const string ROTATE_RIGHT = "ROTATE_RIGHT";
	public const string ROTATE_LEFT = "ROTATE_LEFT";
	public const string NUDGE_LEFT = "NUDGE_LEFT";
	public const string NUDGE_RIGHT = "NUDGE_RIGHT";
	/// <summary>
	/// ACTIVATE_SPELL and ACTIVATE_SPELL_DARK are separate keys, ending in the same text as
	/// GameDataModelName's SPELL and SPELL_DARK.
	/// </summary>
	public const string ACTIVATE_SPELL = "ACTIVATE_SPELL";
	public const string ACTIVATE_SPELL_DARK = "ACTIVATE_SPELL_DARK";
	public const string PLAYER_OVERVIEW = "PLAYER_OVERVIEW";
	
	/// <summary>
	/// <p>In game labels</p>
	/// 
	/// </summary>
	public const string CUP_TARGET = "CUP_TARGET";
	/// <summary>
	/// DEFAULT_WIN shares no prefix with the other in-game label, CUP_TARGET, which CUP_ plus
	/// TARGET rebuilds.
	/// </summary>
	public const string DEFAULT_WIN = "DEFAULT_WIN";
	
	/// <summary>
	/// <p>Keybindings</p>
	/// 
	/// </summary>
	public const string KEYBINDING_TITLE_ACTION = "KEYBINDING_TITLE_ACTION";
	/// <summary>
	/// KEYBINDING_TITLE_ACTION and KEYBINDING_TITLE_KEY differ only in their last word; nothing
	/// else in this class starts with KEYBINDING_.
	/// </summary>
	public const string KEYBINDING_TITLE_KEY = "KEYBINDING_TITLE_KEY";
	
	/// <summary>
	/// <p>Explanations</p>
	/// 
	/// </summary>
	public const string EXPLANATIONS_DISABLE = "EXPLANATIONS_DISABLE";
}
