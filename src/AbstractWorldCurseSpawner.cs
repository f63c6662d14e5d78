/*
 * Runs a sequence of curse waves, one at a time, drawn from an ordered array of difficulty levels.
 * Subclasses decide when a wave starts by calling _StartCurseWave, and they react through the
 * _Update, _Stop, _Cleanup and _CurseWaveCompleted hooks. Each started wave is subscribed to until
 * it completes or is stopped, and is then cleaned up. Listeners receive curseActivated and
 * curseDeactivated with the wave number.
 */
using System;

public class AbstractWorldCurseSpawner : ICleanup, IGameControllerInjectable, IGamePlayControllerInjectable, IUpdatable
{
	/// <summary>
	/// Number of waves drawn from one level before the next is used. With three levels, waves 1 and
	/// 2 come from level 0, waves 3 and 4 from level 1, and wave 5 onwards from a fresh clone of
	/// level 2 every two waves, because the index clamps at the last level.
	/// </summary>
	const int _MODIFIERS_PER_SET = 2;
	public bool allowCurseEffects = false;
	AbstractGamePlayController _gamePlayController;
	AbstractGameController _gameController;
	protected Random _random;
	WorldCurseWaveDifficultyLevel[] _curseWaveLevels;
	WorldCurseWaveDifficultyLevel _currentCurseWaveLevel;
	WorldCurseWave _curseWave;
	bool _started;
	int _difficultyIndex;
	int _modiferSetCount;
	int _waveNumber;

	public AbstractWorldCurseSpawner (WorldCurseWaveDifficultyLevel[] curseWaveLevels, int seed = 0)
	{
		_curseWaveLevels = curseWaveLevels;
		if(seed == 0)
		{
			_random = new Random();
		}
		else
		{
			_random = new Random(seed);
		}

		_curseWave = null;
		_difficultyIndex = 0;
		_waveNumber = 0;
	}

	public event Action<int> curseActivated = delegate { };
	public event Action<int> curseDeactivated = delegate { };

	public void Cleanup ()
	{
		_CleanupCurrentCurseWave();
		_Cleanup();
	}

	protected virtual void _Cleanup ()
	{
       
	}
		
	void _CleanupCurrentCurseWave()
	{
		if(_curseWave != null)
		{
			_curseWave.complete -= _HandleCurseWaveCompleted;
			_curseWave.Cleanup();
			_curseWave = null;
		}
	}

	public void Update ()
	{
		// The first Update runs the completion hook once so a subclass can schedule its first
		// wave; the timed spawner creates its first timer here.
		if(_started == false)
		{
			_CurseWaveCompleted();
			_started = true;
		}

		if(_curseWave != null)
		{
			_curseWave.Update();
		}
			
		_Update();
	}

	public void Stop ()
	{
		if(_curseWave != null)
		{
			// Forcing completion raises curseDeactivated and runs _CurseWaveCompleted before
			// _Stop, so _Stop can undo what that hook scheduled, such as a new timer.
			_HandleCurseWaveCompleted(_curseWave);
		}
		_Stop();
	}

	public void SetGameController (AbstractGameController gameController)
	{
		_gameController = gameController;
	}

	public void SetGamePlayController (AbstractGamePlayController gamePlayController)
	{
		_gamePlayController = gamePlayController;
	}

	protected virtual void _Update ()
	{

	}

	protected virtual void _Stop ()
	{
        
	}

	protected void _StartCurseWave ()
	{
		if(_currentCurseWaveLevel == null)
		{
			_StartNewDifficultyLevel();
		}

		if (_modiferSetCount == _MODIFIERS_PER_SET || _currentCurseWaveLevel.IsEmpty())
		{
			_difficultyIndex++;
			if(_difficultyIndex >= _curseWaveLevels.Length)
			{
				_difficultyIndex = _curseWaveLevels.Length-1;
			}
			_modiferSetCount = 0;
			_StartNewDifficultyLevel ();
		}

		_modiferSetCount++;
		_CleanupCurrentCurseWave();
		_curseWave = _currentCurseWaveLevel.ChooseWave (_random);

		_curseWave.complete += _HandleCurseWaveCompleted;

		_curseWave.Start (_gameController, _gamePlayController, _random, allowCurseEffects);
	
		_waveNumber++;
		_OnCurseActivated();
	}

	void _StartNewDifficultyLevel ()
	{
		// Cloning keeps the configured level intact, since ChooseWave removes waves from the
		// instance it is called on.
		_currentCurseWaveLevel = _curseWaveLevels[_difficultyIndex].Clone();
	}

	protected virtual void _CurseWaveCompleted ()
	{

	}

	protected virtual void _TimerComplete ()
	{

	}

	void _OnCurseActivated ()
	{
		curseActivated(_waveNumber);
	}

	void _OnCurseDeactivated ()
	{
		curseDeactivated(_waveNumber);
	}

	void _HandleCurseWaveCompleted (WorldCurseWave worldCurseWave)
	{
		_CleanupCurrentCurseWave();

		_OnCurseDeactivated ();
		_CurseWaveCompleted();
	}
}
