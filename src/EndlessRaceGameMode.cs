/*
 * Endless race mode, scored by the first board's SCORE_HEIGHT. The mode holds one pacer speed, one
 * pacer height and one target height model, and every board's model shares these same instances.
 * Each board also gets its own score-height counter and a highscore copy. Bricks get clipping and
 * splash effects in both the ROOF and GAME states. Removed tower parts are judged by a survival
 * checker at height zero, and a board with the id NONE gets no HUD.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class EndlessRaceGameMode : AbstractEndlessGameMode
{
	DataModelFloat _pacerSpeedModel;
	DataModelFloat _pacerHeightModel;
	DataModelFloat _targetHeightModel;

	const float _WATER_HEIGHT = -8.5f;

	EndlessRaceGameModePlayController _gameModePlayController;


	const int _WORLD_MARGIN = 8;

	public EndlessRaceGameMode() : base()
	{
	}

	protected override void _Init()
	{
		base._Init();

		_pacerSpeedModel = new DataModelFloat(false);
		// The pacer starts at speed 0.3 and at height -5, which is 3.5 above the water line at
		// -8.5.
		_pacerSpeedModel.value = 0.3f;
		_pacerHeightModel = new DataModelFloat(false);
		_pacerHeightModel.value = -5.0f;

		_targetHeightModel = new DataModelFloat (false);

		_brickEffectTypesByState = new Dictionary<string, Type[]>();
		// One list feeds both states, and each ToArray call produces a separate array for its
		// state.
		List<Type> brickEffectTypes = new List<Type>();
		brickEffectTypes.Add(typeof(BrickClipper));
		brickEffectTypes.Add(typeof(BrickSplash));
		_brickEffectTypesByState.Add("ROOF", brickEffectTypes.ToArray());
		_brickEffectTypesByState.Add("GAME", brickEffectTypes.ToArray());
	}

	protected override void _InitStateControllers()
	{
		base._InitStateControllers();
		AddStateController("INTRO", new EndlessRaceGameModeIntroController());
		AddStateController("COUNTDOWN", new RaceGameModeCountDownController(_musicResources));
		// The countdown-complete handler attached here is detached again in _Cleanup.
		_gameModePlayController = new EndlessRaceGameModePlayController(_timeModel, _highestTowerModel, _lowestTowerModel);
		_gameModePlayController.countDownComplete += _HandleCountDownCompleted;
		AddStateController("PLAY", _gameModePlayController);
	}


	protected override void _Cleanup ()
	{
		base._Cleanup ();
		if (_gameModePlayController != null) 
		{
			_gameModePlayController.countDownComplete -= _HandleCountDownCompleted;
		}
	}

	public override float GetScore()
	{
		return _gameControllers[0].gameModel.GetDataModel<DataModelInt>("SCORE_HEIGHT").value;
	}

	protected override void _SetCustomGameStateControllers(AbstractGameController gameController)
	{
		Dictionary<string,AbstractStateController> playStateControllers = new Dictionary<string, AbstractStateController>();
		playStateControllers.Add("ROOF", new LocalRoofController("ROOF_01", false));
		playStateControllers.Add("BASK", new SinglePlayerLeaderboardBaskController(false, false, "SCORE_HEIGHT"));
		gameController.customStateControllers = playStateControllers;
	}


	protected override TowerPartRemoveChecker _CreateTowerPartRemoveChecker(GameModel gameModel)
	{
		return new TowerPartRemoveCheckerSurvival(0.0f); 
	}

	protected override void _CreateHud(GameModel gameModel, AbstractGameController gameController, Rect viewPort)
	{
		// A board with the id NONE is filled like any other but has no HUD set.
		if (gameController.id != "NONE") 
		{
			AbstractHUD hud = new RaceLeaderboardHUD(gameModel, viewPort);
			gameController.SetHud(hud);
		}
	}

	protected override void _FillGameModel(GameModel gameModel, AbstractGameController gameController)
	{
		base._FillGameModel(gameModel, gameController);

		DataModelInt highestScoreModel = new DataModelInt(false);
		highestScoreModel.value = (int)_highscore;
		gameModel.AddDataModel("HIGHSCORE", highestScoreModel);
		gameModel.AddDataModel("SCORE_HEIGHT", new DataModelInt(false));
		// These three models are the same instances on every board, so a pacer change written
		// through one board is seen by all of them.
		gameModel.AddDataModel("PACER_SPEED", _pacerSpeedModel);
		gameModel.AddDataModel("PACER_HEIGHT", _pacerHeightModel);
		gameModel.AddDataModel("TARGET_HEIGHT", _targetHeightModel);

		GameStats highscoreStats = null;
		if(gameController.user != null) 
		{
			highscoreStats = gameController.user.gameStats;
		}

	}

	/// <summary>
	/// Returns the first board id whose game-end condition equals the given one, or null if none
	/// matches. Only _gameEndConditions is searched.
	/// </summary>
	protected override string _GetIdByCondition(AbstractCondition condition)
	{
		foreach (string id in _gameEndConditions.Keys)
		{
			if (_gameEndConditions[id] == condition) 
			{
				return id;
			}
		}
		return null;
	}

	protected override BrickGuide _CreateBrickGuide(GameModel gameModel)
	{
		// The guide is half transparent and reaches down only to the water height of -8.5.
		return new BrickGuide(new Color(1.0f, 0.9764706f, 0.9529412f, 0.5f))
		{
			minBottom = _WATER_HEIGHT
		};
	}
}
