/*
 * Curse wave that ends after cursing a set number of bricks instead of on a timer, which the -1
 * bounds disable.
 */
using System;

public class WorldCurseWaveBrickCount : WorldCurseWave
{
	int _brickCount;
	int _bricksCursed;

	public WorldCurseWaveBrickCount (WorldCurse[] curses, int brickCount) : base(curses, -1, -1)
	{
		_brickCount = brickCount;
	}

	public override void Start (AbstractGameController gameController, AbstractGamePlayController gamePlayController, Random random, bool allowCurseEffects = true)
	{
		_bricksCursed = 0;
		base.Start (gameController, gamePlayController, random, allowCurseEffects);
	}

	public override WorldCurseWave Clone ()
	{
		WorldCurse[] curses = new WorldCurse[_curses.Length];
		_curses.CopyTo (curses,0);
		return new WorldCurseWaveBrickCount (curses, _brickCount);
	}

	protected override void _ApplyCurse (bool firstCurse = false)
	{
		base._ApplyCurse(firstCurse);
		_bricksCursed++;
		// The application in Start counts, so a count of 3 ends after two more brick spawns. The
		// tally rises even when curse effects are off.
		if(_bricksCursed == _brickCount)
		{
			_done = true;
		}
	}
}
