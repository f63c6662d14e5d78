using System.Collections.Generic;
using UnityEngine;

public class AddAnalyticsEventsCommand : AbstractCommand
{
	private PlayerStats _playerStats;
	private GameStats _gameStats;
	private IUser _user;

	// caching the returned mapping from _GetSpLevelMapping as it is expensive to call
	private Dictionary<string, string> _spLevelMapping;

	private struct Actions
	{
		public const string OPENED = "OPENED";
		public const string SELECT = "SELECT";
		public const string STARTED = "STARTED";
		public const string MANUAL_DISCONNECT = "MANUAL_DISCONNECT";
		public const string WON = "WON";
		public const string LOST = "LOST";
		public const string ENDED = "ENDED";
		public const string CREATED = "CREATED";
		public const string JOINED = "JOINED";
		public const string TIMED_OUT = "TIMED_OUT";
		public const string FULL = "FULL";
	}

	private struct Category
	{
		public const string APPLICATION = "APPLICATION";
		public const string ONLINE = "ONLINE";
		public const string MATCHING = "MATCHING";
		public const string LOCAL_MULTIPLAYER = "LOCAL_MULTIPLAYER";
		public const string SINGLEPLAYER = "SINGLEPLAYER";
		public const string LEADERBOARD = "LEADERBOARD";
		public const string WIZARD = "WIZARD";
	}

	private struct Labels
	{
		public const string DEFAULT = "DEFAULT";
		public const string WITCH = "WITCH";
		public const string PIGGY = "PIGGY";
		public const string GIPSY = "GIPSY";
		public const string PLATYPUS = "PLATYPUS";
		public const string TOUCAN = "TOUCAN";
		public const string TANUKI = "TANUKI";
		public const string FISH = "FISH";
		public const string LEATHAL_LEAGUE = "LEATHAL_LEAGUE";
		public const string AWESOMENAUTS = "AWESOMENAUTS";
		public const string TOWERFALL = "TOWERFALL";
		public const string ARMELLO = "ARMELLO";
		public const string NUCLEAR_THRONE = "NUCLEAR_THRONE";
		public const string OCTODAD = "OCTODAD";
		public const string ELO_SCORE = "ELO_SCORE";
		public const string ELO_SCORE_DELTA = "ELO_SCORE_DELTA";
		public const string ALL = "ALL";
	}

	public AddAnalyticsEventsCommand() : base(null, null)
	{
		_user = UserManager.instance.currentUser;
		_playerStats = SaveDataManager.instance.GetSaveModel<PlayerStats>("PS");
		_gameStats = _user.gameStats;
	}

	public override void Execute()
	{
		// Maps wizard ids, as strings, to readable labels; an id missing here is sent as its raw
		// number.
		var LABEL_MAPPING = new Dictionary<string, string>
		{
			{"0", Labels.DEFAULT},
			{"1", Labels.WITCH},
			{"2", Labels.PIGGY},
			{"3", Labels.GIPSY},
			{"4", Labels.PLATYPUS},
			{"5", Labels.TOUCAN},
			{"6", Labels.TANUKI},
			{"7", Labels.FISH},
			{"8", Labels.LEATHAL_LEAGUE},
			{"9", Labels.AWESOMENAUTS},
			{"10", Labels.TOWERFALL},
			{"11", Labels.ARMELLO},
			{"12", Labels.NUCLEAR_THRONE},
			{"13", Labels.OCTODAD}
		};

		AllCompoundCondition condition;

		#region Online / Multiplayer

		// online with at least one other player joined
		condition = new AllCompoundCondition();
		// Host only, so each online match is counted once and not once per connected player.
		condition.AddCompareCondition(new CompareConditionString(_gameStats.levelType, "MULTIPLAYER_ONLINE", ComparisonType.EQUAL, ValueDirection.NONE));
		condition.AddCompareCondition(new CompareConditionBool(_gameStats.isHost, true, ComparisonType.EQUAL, ValueDirection.NONE));
		// numPlayers must exceed 1; a host alone in the lobby logs nothing.
		condition.AddCompareCondition(new CompareConditionInt(_gameStats.numPlayers, 1, ComparisonType.GREATER_THAN, ValueDirection.ASCENDING));
		AnalyticsManager.instance.AddEvent(new AnalyticsEvent(condition,
			Category.ONLINE,
			_gameStats.levelId,
			_gameStats.numPlayers));

		// manual disconnect
		condition = new AllCompoundCondition();
		// Fires for host and client alike, and isHost goes out as the value, 1 or 0.
		condition.AddCompareCondition(new CompareConditionBool(_gameStats.gameQuit, true, ComparisonType.EQUAL, ValueDirection.NONE));
		condition.AddCompareCondition(new CompareConditionString(_gameStats.levelType, "MULTIPLAYER_ONLINE", ComparisonType.EQUAL, ValueDirection.NONE));
		AnalyticsManager.instance.AddEvent(new AnalyticsEvent(condition,
			Category.ONLINE,
			Actions.MANUAL_DISCONNECT,
			_gameStats.isHost));

		#endregion /  Online / Multiplayer

		#region MATCHING

		// matching - elo score / sweet rating (02)
		// matching - session created (03)
		// matching - session joined (04)
		// matching - session timed out (05)
		// matching - session started (06)
		// matching - session full (09)

		var eloScoreModel = new DataModelString();
		// Constant label models, so these events always carry a fixed label text instead of a
		// level or bracket.
		eloScoreModel.value = Labels.ELO_SCORE;

		var eloScoreDeltaModel = new DataModelString();
		eloScoreDeltaModel.value = Labels.ELO_SCORE_DELTA;

		var logAllModel = new DataModelString();
		logAllModel.value = Labels.ALL;

		// elo score
		condition = new AllCompoundCondition();
		condition.AddCompareCondition(new CompareConditionBool(_gameStats.sessionCreated, true, ComparisonType.EQUAL, ValueDirection.NONE));
		AnalyticsManager.instance.AddEvent(new AnalyticsEvent(condition,
			Category.MATCHING,
			Actions.CREATED,
			eloScoreModel,
			_gameStats.eloScore));

		// sweet rating
		condition = new AllCompoundCondition();
		condition.AddCompareCondition(new CompareConditionBool(_gameStats.sessionJoined, true, ComparisonType.EQUAL, ValueDirection.NONE));
		AnalyticsManager.instance.AddEvent(new AnalyticsEvent(condition,
			Category.MATCHING,
			Actions.JOINED,
			_gameStats.eloScoreBracket,
			_gameStats.eloScoreDelta));

		// session timed out per level
		condition = new AllCompoundCondition();
		// Timeouts are logged twice: once labelled per level and once under ALL, so both a
		// per-level and a total count exist.
		condition.AddCompareCondition(new CompareConditionBool(_gameStats.sessionTimedOut, true, ComparisonType.EQUAL, ValueDirection.NONE));
		AnalyticsManager.instance.AddEvent(new AnalyticsEvent(condition,
			Category.MATCHING,
			Actions.TIMED_OUT,
			_gameStats.levelId,
			_gameStats.eloScore));

		// session timed out
		condition = new AllCompoundCondition();
		condition.AddCompareCondition(new CompareConditionBool(_gameStats.sessionTimedOut, true, ComparisonType.EQUAL, ValueDirection.NONE));
		AnalyticsManager.instance.AddEvent(new AnalyticsEvent(condition,
			Category.MATCHING,
			Actions.TIMED_OUT,
			logAllModel,
			_gameStats.eloScore));

		// session started
		condition = new AllCompoundCondition();
		// Only the host logs session start, keeping one event per match.
		condition.AddCompareCondition(new CompareConditionString(_gameStats.levelType, "MULTIPLAYER_ONLINE", ComparisonType.EQUAL, ValueDirection.NONE));
		condition.AddCompareCondition(new CompareConditionBool(_gameStats.isHost, true, ComparisonType.EQUAL, ValueDirection.NONE));
		condition.AddCompareCondition(new CompareConditionBool(_gameStats.sessionStarted, true, ComparisonType.EQUAL, ValueDirection.NONE));
		AnalyticsManager.instance.AddEvent(new AnalyticsEvent(condition,
			Category.MATCHING,
			Actions.STARTED,
			eloScoreDeltaModel,
			_gameStats.eloScoreDelta));

		// session full
		condition = new AllCompoundCondition();
		condition.AddCompareCondition(new CompareConditionBool(_gameStats.sessionFull, true, ComparisonType.EQUAL, ValueDirection.NONE));
		AnalyticsManager.instance.AddEvent(new AnalyticsEvent(condition,
			Category.MATCHING,
			Actions.FULL,
			_gameStats.levelId,
			_gameStats.sessionJoinTryCount));

		#endregion / MATCHING

		#region Individual gameplay

		// local multiplayer
		condition = new AllCompoundCondition();
		condition.AddCompareCondition(new CompareConditionString(_gameStats.levelType, "MULTIPLAYER_LOCAL", ComparisonType.EQUAL, ValueDirection.NONE));
		condition.AddCompareCondition(new CompareConditionInt(_gameStats.numPlayers, 1, ComparisonType.GREATER_THAN, ValueDirection.ASCENDING));
		AnalyticsManager.instance.AddEvent(new AnalyticsEvent(condition,
			Category.LOCAL_MULTIPLAYER,
			_gameStats.levelId,
			_gameStats.numPlayers));

		// wizard select
		foreach (DataModelInt chosenWizardModel in ChosenWizardModels.chosenWizardModels)
		{
			condition = new AllCompoundCondition();
			condition.AddCompareCondition(new CompareConditionInt(chosenWizardModel, -1, ComparisonType.NOT_EQUAL, ValueDirection.FREE));
			AnalyticsManager.instance.AddEvent(new AnalyticsEvent(condition,
				Category.WIZARD,
				Actions.SELECT,
				chosenWizardModel,
				labelMapping:LABEL_MAPPING));
		}

		// single-play
		// single-player start

		{
			var localCondition = new AllCompoundCondition();
			// Both the compound and its single child are flagged to always dispatch status, which
			// this start event relies on to report; the won and lost events below lack the flag.
			localCondition.alwaysDispatchStatus = true;
			AbstractCondition localLevelTypeCondition = new CompareConditionString(_gameStats.levelType, "SINGLE_PLAYER", ComparisonType.EQUAL);
			localLevelTypeCondition.alwaysDispatchStatus = true;
			localCondition.AddCompareCondition(localLevelTypeCondition);
			var startedModel = new DataModelString();
			startedModel.value = Actions.STARTED;
			AnalyticsManager.instance.AddEvent(new AnalyticsEvent(localCondition,
				Category.SINGLEPLAYER,
				_gameStats.levelId,
				startedModel,
				actionMapping:_GetSpLevelMapping()));
		}

		// single-player won
		condition = new AllCompoundCondition();
		condition.AddCompareCondition(new CompareConditionString(_gameStats.levelType, "SINGLE_PLAYER", ComparisonType.EQUAL));
		condition.AddCompareCondition(new CompareConditionBool(_gameStats.levelWon, true, ComparisonType.EQUAL));
		var wonModel = new DataModelString();
		wonModel.value = Actions.WON;
		AnalyticsManager.instance.AddEvent(new AnalyticsEvent(condition,
			Category.SINGLEPLAYER,
			_gameStats.levelId,
			wonModel,
			actionMapping:_GetSpLevelMapping()));

		// single-player lost (complete but didn't achieve star)
		condition = new AllCompoundCondition();
		condition.AddCompareCondition(new CompareConditionString(_gameStats.levelType, "SINGLE_PLAYER", ComparisonType.EQUAL));
		condition.AddCompareCondition(new CompareConditionBool(_gameStats.levelComplete, true, ComparisonType.EQUAL));
		// Lost means completed without levelWon, so quitting early logs neither won nor lost.
		condition.AddCompareCondition(new CompareConditionBool(_gameStats.levelWon, false, ComparisonType.EQUAL));
		var lostModel = new DataModelString();
		lostModel.value = Actions.LOST;
		AnalyticsManager.instance.AddEvent(new AnalyticsEvent(condition,
			Category.SINGLEPLAYER,
			_gameStats.levelId,
			lostModel,
			actionMapping:_GetSpLevelMapping()));

		#region Single-player leaderboard

		// wizard select
		condition = new AllCompoundCondition();
		// Same wizard-select event as above, but fed from the saved player choice for leaderboard
		// runs.
		condition.AddCompareCondition(new CompareConditionInt(_playerStats.chosenWizardId, -1, ComparisonType.NOT_EQUAL, ValueDirection.FREE));
		AnalyticsManager.instance.AddEvent(new AnalyticsEvent(condition,
			Category.WIZARD,
			Actions.SELECT,
			_playerStats.chosenWizardId,
			labelMapping: LABEL_MAPPING));

		// single-play start
		{
			var localCondition = new AllCompoundCondition();
			localCondition.alwaysDispatchStatus = true;
			AbstractCondition localLevelTypeCondition = new CompareConditionString(_gameStats.levelType, "SINGLE_PLAYER_LEADERBOARD", ComparisonType.EQUAL);
			localLevelTypeCondition.alwaysDispatchStatus = true;
			localCondition.AddCompareCondition(localLevelTypeCondition);
			var startedModel = new DataModelString();
			startedModel.value = Actions.STARTED;
			AnalyticsManager.instance.AddEvent(new AnalyticsEvent(localCondition,
				Category.LEADERBOARD,
				_gameStats.levelId,
				startedModel));
		}


		// single-play complete
		condition = new AllCompoundCondition();
		condition.AddCompareCondition(new CompareConditionString(_gameStats.levelType, "SINGLE_PLAYER_LEADERBOARD", ComparisonType.EQUAL));
		condition.AddCompareCondition(new CompareConditionBool(_gameStats.levelComplete, true, ComparisonType.EQUAL));
		var endedModel = new DataModelString();
		endedModel.value = Actions.ENDED;
		AnalyticsManager.instance.AddEvent(new AnalyticsEvent(condition,
			Category.LEADERBOARD,
			_gameStats.levelId,
			endedModel,
			_gameStats.brickCount));

		#endregion

		#endregion / Individual gameplay
	}

	/// <summary>
	/// Built once per command and shared by all three single-player events. Worlds and levels are
	/// numbered from 1, so the second level of the first world is LEVEL_1_2. A game mode id
	/// appearing twice makes Add throw.
	/// </summary>
	private Dictionary<string, string> _GetSpLevelMapping()
	{
		if (_spLevelMapping == null)
		{
			_spLevelMapping = new Dictionary<string, string>();
			var selectedCampaignModel = GameTypeAndModeManager.instance.GetSelectModelById<GameTypeModel>("sp");
			int currentLevelNumber = 1;
			foreach (WorldModel world in selectedCampaignModel.worlds)
			{
				int currentWorldLevelNumber = 1;
				foreach (var gameMode in world.gameModes)
				{
					_spLevelMapping.Add(gameMode.id, string.Format("LEVEL_{0}_{1}", currentLevelNumber, currentWorldLevelNumber++));
				}
				currentLevelNumber++;
			}
		}

		return _spLevelMapping;
	}
}
