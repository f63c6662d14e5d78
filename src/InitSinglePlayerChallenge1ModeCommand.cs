/*
 * Execute appends one world of eighteen levels to the list given to the constructor. The list is
 * kept by reference, so the caller's own list grows. Race, survival and puzzle levels are mixed in
 * a single list, and the third argument numbers them 1 to 18 in list order.
 */
using System.Collections.Generic;

/// <summary>
/// Adds single-player world 1 (unlocked from the start) to the trials list: its race, survival and
/// puzzle levels against enemy wizard 10. Each world holds the levels whose id number is in its
/// range (world 1 up to 15, then 16-17, 18-19, 20-21 and 22 on), in number order, so worlds 1-4
/// give 36 medals against world 5's cost of 35. The first level of each kind shows its explanation.
/// </summary>
public class InitSinglePlayerChallenge1ModeCommand : AbstractCommand
{
	private List<SelectModel> _singlePlayerWorlds;

	public InitSinglePlayerChallenge1ModeCommand(List<SelectModel> singlePlayerWorlds) : base(null, null)
	{
		_singlePlayerWorlds = singlePlayerWorlds;
	}

	public override void Execute()
	{
		// One factory per kind is shared by every level of that kind in this world. A fresh set is
		// made each time Execute runs.
		BackgroundsFactory raceBackgrounds = new BackgroundsFactory(typeof(RaceBackground), typeof(FinishLineSingleBackground), typeof(RaceForeground));
		BackgroundsFactory survivalBackgrounds = new BackgroundsFactory(typeof(SurvivalBackground), typeof(MistForeground));
		BackgroundsFactory puzzleBackgrounds = new BackgroundsFactory(typeof(DesertBackgroundSun), typeof(DesertBackground), typeof(DesertSinglePlayerLaserBackground), typeof(DesertForeground));
		// Every entry passes 10 as its fourth argument. Ids such as SR_03 are independent of the
		// "Level NN" label and of the position number. Only the first race, survival and puzzle
		// entries pass a trailing string id. Race factories take 15, 20, 25 and 30 with 90 fixed.
		// Survival factories grow their second value from 15 to 35 as the first falls from 3 to 1,
		// ending at (1, 25). Puzzle factories raise their first value from 5 to 7 with 8 and 3
		// fixed.
		_singlePlayerWorlds.Add(new WorldModel("ANY", "SW1", "1", new List<SelectModel>() {
			new SinglePlayerRaceGameModeModel("SR_03", "Level 01", 1, 10, new SinglePlayerRaceGameModeFactory(15f, 90f), raceBackgrounds, "SINGLE_PLAYER_RACE_01"),
			new SinglePlayerSurvivalGameModeModel("SS_06", "Level 02", 2, 10, new SinglePlayerSurvivalGameModeFactory(3, 15), survivalBackgrounds, "SINGLE_PLAYER_SURVIVAL_01"),
			new SinglePlayerSurvivalGameModeModel("SS_07", "Level 03", 3, 10, new SinglePlayerSurvivalGameModeFactory(3, 20), survivalBackgrounds),
			new SinglePlayerPuzzleGameModeModel("SP_10", "Level 04", 4, 10, new SinglePlayerPuzzleGameModeFactory(5, 8f, 3), puzzleBackgrounds, "SINGLE_PLAYER_PUZZLE_01"),
			new SinglePlayerRaceGameModeModel("SR_10", "Level 05", 5, 10, new SinglePlayerRaceGameModeFactory(20f, 90f), raceBackgrounds),
			new SinglePlayerSurvivalGameModeModel("SS_10", "Level 06", 6, 10, new SinglePlayerSurvivalGameModeFactory(3, 25), survivalBackgrounds),
			new SinglePlayerPuzzleGameModeModel("SP_11", "Level 07", 7, 10, new SinglePlayerPuzzleGameModeFactory(5, 8f, 3), puzzleBackgrounds),
			new SinglePlayerRaceGameModeModel("SR_11", "Level 08", 8, 10, new SinglePlayerRaceGameModeFactory(25f, 90f), raceBackgrounds),
			new SinglePlayerSurvivalGameModeModel("SS_11", "Level 09", 9, 10, new SinglePlayerSurvivalGameModeFactory(3, 30), survivalBackgrounds),
			new SinglePlayerPuzzleGameModeModel("SP_12", "Level 10", 10, 10, new SinglePlayerPuzzleGameModeFactory(6, 8f, 3), puzzleBackgrounds),
			new SinglePlayerSurvivalGameModeModel("SS_12", "Level 11", 11, 10, new SinglePlayerSurvivalGameModeFactory(2, 25), survivalBackgrounds),
			new SinglePlayerPuzzleGameModeModel("SP_13", "Level 12", 12, 10, new SinglePlayerPuzzleGameModeFactory(6, 8f, 3), puzzleBackgrounds),
			new SinglePlayerSurvivalGameModeModel("SS_13", "Level 13", 13, 10, new SinglePlayerSurvivalGameModeFactory(2, 30), survivalBackgrounds),
			new SinglePlayerPuzzleGameModeModel("SP_14", "Level 14", 14, 10, new SinglePlayerPuzzleGameModeFactory(7, 8f, 3), puzzleBackgrounds),
			new SinglePlayerRaceGameModeModel("SR_14", "Level 15", 15, 10, new SinglePlayerRaceGameModeFactory(30f, 90f), raceBackgrounds),
			new SinglePlayerSurvivalGameModeModel("SS_14", "Level 16", 16, 10, new SinglePlayerSurvivalGameModeFactory(2, 35), survivalBackgrounds),
			new SinglePlayerPuzzleGameModeModel("SP_15", "Level 17", 17, 10, new SinglePlayerPuzzleGameModeFactory(7, 8f, 3), puzzleBackgrounds),
			new SinglePlayerSurvivalGameModeModel("SS_15", "Level 18", 18, 10, new SinglePlayerSurvivalGameModeFactory(1, 25), survivalBackgrounds)
		}, 0));
	}
}
