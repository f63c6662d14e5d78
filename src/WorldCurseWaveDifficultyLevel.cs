/*
 * Pool of curse waves drawn at random without replacement; each draw removes the wave and returns
 * a clone of it.
 */
using System;
using System.Collections.Generic;

public class WorldCurseWaveDifficultyLevel
{
	List<WorldCurseWave> _curseWaves;
	
	public WorldCurseWaveDifficultyLevel (WorldCurseWave[] curseWaves)
	{
		_curseWaves = new List<WorldCurseWave> (curseWaves);
	}

	public WorldCurseWave ChooseWave (Random _random)
	{
		// An empty pool makes the index lookup throw, so the spawner checks IsEmpty before
		// drawing.
		int randomIndex = _random.Next (0, _curseWaves.Count);
		WorldCurseWave curseWave = _curseWaves [randomIndex];
		_curseWaves.RemoveAt (randomIndex);

		return curseWave.Clone ();
	}

	public bool IsEmpty ()
	{
		return _curseWaves.Count == 0;
	}

	public WorldCurseWaveDifficultyLevel Clone ()
	{
		return new WorldCurseWaveDifficultyLevel (_curseWaves.ToArray());
	}
}
