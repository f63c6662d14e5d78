/*
 * Starts curse waves from changes to the model's BRICK_LEFT count instead of a timer.
 */
using System;

public class BrickCountWorldCurseSpawner : AbstractWorldCurseSpawner, IGameModelInjectable
{
	DataModelInt _bricksLeftModel;
	int _originalTarget;
	int _level = 1;

	public BrickCountWorldCurseSpawner(WorldCurseWaveDifficultyLevel[] curseWaveLevels, int seed = 0) : base(curseWaveLevels, seed)
	{ }

	protected override void _Cleanup ()
	{
		if(_bricksLeftModel != null)
		{
			_bricksLeftModel.valueChanged -= _HandleBricksLeftChanged;
		}
	}

	public void SetGameModel(GameModel gameModel)
	{
		_bricksLeftModel = gameModel.GetDataModel<DataModelInt> ("BRICK_LEFT");
		_bricksLeftModel.valueChanged += _HandleBricksLeftChanged;
		_originalTarget = _bricksLeftModel.value;
	}

	protected override void _Update ()
	{
		base._Update ();
	}

	void _HandleBricksLeftChanged(int newValue, int prevValue)
	{
		// When the count leaves 0 a new round starts, and waves fire about _level times per round.
		// For example, target 40 at level 3 gives a step of 13.33, so 27 fires (remainder 0.33)
		// while 26 does not.
		if(prevValue == 0)
		{
			_level++;
			_originalTarget = newValue;
		}
		else if(Math.Floor(newValue % (_originalTarget * 1f/_level)) == 0)
		{
			_StartCurseWave ();
		}
	}
}
