/*
 * Starts curse waves after random delays. Each time a wave completes, and on the first update, a
 * one-shot timer is created. When it fires, a wave starts and the timer is dropped.
 */
using System;

public class WorldCurseSpawner : AbstractWorldCurseSpawner
{
	int _timeMin;
	int _timeMax;
	Timer _timer;

	public WorldCurseSpawner (WorldCurseWaveDifficultyLevel[] curseWaveLevels, int timeMin, int timeMax, int seed = 0) : base(curseWaveLevels, seed)
	{
		_timeMin = timeMin;
		if(_timeMin <= 0)
		{
			throw new Exception("timeMin should be higher than 0!");
		}

		_timeMax = timeMax;
		if(_timeMax < _timeMin)
		{
			throw new Exception("timeMax should be equal to or higher than timeMin!");
		}
	}

	protected override void _Cleanup ()
	{
		_CleanupTimer();
	}

	void _CleanupTimer()
	{
		if(_timer != null)
		{
			_timer.complete -= _HandleTimerCompleted;
			_timer = null;
		}
	}

	protected override void _Update ()
	{
		if(_timer != null)
		{
			_timer.Update();
		}
	}

	protected override void _Stop ()
	{
		_CleanupTimer ();
	}

	protected override void _CurseWaveCompleted ()
	{
		_SetNextTime();
	}

	protected override void _TimerComplete ()
	{
		_CleanupTimer();
	}

	void _SetNextTime ()
	{
		// Random.Next excludes the upper bound, so 5 and 10 give 5 to 9, while equal bounds always
		// give that value.
		_timer = new Timer (_random.Next (_timeMin, _timeMax), false);

		_timer.complete += _HandleTimerCompleted;
	}

	void _HandleTimerCompleted (Timer timer)
	{
		_StartCurseWave ();
		_TimerComplete ();
	}
}
