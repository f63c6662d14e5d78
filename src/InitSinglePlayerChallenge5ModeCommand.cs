/*
 * Execute creates only race and puzzle background factories, since no survival level appears here.
 * It appends a fourteen-level world to the list held from the constructor. The first six entries
 * alternate puzzle and race; from Level 07 on, every entry is a puzzle.
 */
using System.Collections.Generic;

/// <summary>
/// Adds single-player world 5 (unlocked at 35 medals) to the trials list: its race and puzzle
/// levels 22 on against enemy wizard 13.
/// </summary>
public class InitSinglePlayerChallenge5ModeCommand : AbstractCommand
{
	private List<SelectModel> _singlePlayerWorlds;

	public InitSinglePlayerChallenge5ModeCommand(List<SelectModel> singlePlayerWorlds) : base(null, null)
	{
		_singlePlayerWorlds = singlePlayerWorlds;
	}

	public override void Execute()
	{
		// Each factory instance is shared by all levels of its kind in this world. A new pair is
		// made every time Execute runs.
		BackgroundsFactory raceBackgrounds = new BackgroundsFactory(typeof(RaceBackground), typeof(FinishLineSingleBackground), typeof(RaceForeground));
		BackgroundsFactory puzzleBackgrounds = new BackgroundsFactory(typeof(DesertBackgroundSun), typeof(DesertBackground), typeof(DesertSinglePlayerLaserBackground), typeof(DesertForeground));
		// Every entry passes 13 as the fourth argument, as world 4 does, and position numbers run
		// 1 to 14 in list order. Puzzle factories raise their first value by one every two levels,
		// from 11 to 15, with 10 and 1 fixed; Level 14 alone has 16. Races go 65/120, 70/120, then
		// 80/130.
		_singlePlayerWorlds.Add(new WorldModel("ANY", "SW5", "5", new List<SelectModel>() {
			new SinglePlayerPuzzleGameModeModel("SP_22", "Level 01", 1, 13, new SinglePlayerPuzzleGameModeFactory(11, 10f, 1), puzzleBackgrounds),
			new SinglePlayerRaceGameModeModel("SR_22", "Level 02", 2, 13, new SinglePlayerRaceGameModeFactory(65f, 120f), raceBackgrounds),
			new SinglePlayerPuzzleGameModeModel("SP_23", "Level 03", 3, 13, new SinglePlayerPuzzleGameModeFactory(11, 10f, 1), puzzleBackgrounds),
			new SinglePlayerRaceGameModeModel("SR_23", "Level 04", 4, 13, new SinglePlayerRaceGameModeFactory(70f, 120f), raceBackgrounds),
			new SinglePlayerPuzzleGameModeModel("SP_24", "Level 05", 5, 13, new SinglePlayerPuzzleGameModeFactory(12, 10f, 1), puzzleBackgrounds),
			new SinglePlayerRaceGameModeModel("SR_24", "Level 06", 6, 13, new SinglePlayerRaceGameModeFactory(80f, 130f), raceBackgrounds),
			new SinglePlayerPuzzleGameModeModel("SP_25", "Level 07", 7, 13, new SinglePlayerPuzzleGameModeFactory(12, 10f, 1), puzzleBackgrounds),
			new SinglePlayerPuzzleGameModeModel("SP_26", "Level 08", 8, 13, new SinglePlayerPuzzleGameModeFactory(13, 10f, 1), puzzleBackgrounds),
			new SinglePlayerPuzzleGameModeModel("SP_27", "Level 09", 9, 13, new SinglePlayerPuzzleGameModeFactory(13, 10f, 1), puzzleBackgrounds),
			new SinglePlayerPuzzleGameModeModel("SP_28", "Level 10", 10, 13, new SinglePlayerPuzzleGameModeFactory(14, 10f, 1), puzzleBackgrounds),
			new SinglePlayerPuzzleGameModeModel("SP_29", "Level 11", 11, 13, new SinglePlayerPuzzleGameModeFactory(14, 10f, 1), puzzleBackgrounds),
			new SinglePlayerPuzzleGameModeModel("SP_30", "Level 12", 12, 13, new SinglePlayerPuzzleGameModeFactory(15, 10f, 1), puzzleBackgrounds),
			new SinglePlayerPuzzleGameModeModel("SP_31", "Level 13", 13, 13, new SinglePlayerPuzzleGameModeFactory(15, 10f, 1), puzzleBackgrounds),
			new SinglePlayerPuzzleGameModeModel("SP_33", "Level 14", 14, 13, new SinglePlayerPuzzleGameModeFactory(16, 10f, 1), puzzleBackgrounds)
		}, 35));
	}
}
