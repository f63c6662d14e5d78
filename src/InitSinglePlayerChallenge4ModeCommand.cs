/*
 * Execute builds one background factory each for race, survival and puzzle, shared by all levels
 * of that kind. It appends a six-level world to the list held from the constructor. Levels go
 * puzzle, race, survival twice, and the third argument numbers them 1 to 6 in list order.
 */
using System.Collections.Generic;

/// <summary>
/// Adds single-player world 4 (unlocked at 20 medals) to the trials list: its race, survival and
/// puzzle levels 20-21 against enemy wizard 13.
/// </summary>
public class InitSinglePlayerChallenge4ModeCommand : AbstractCommand
{
	private List<SelectModel> _singlePlayerWorlds;

	public InitSinglePlayerChallenge4ModeCommand(List<SelectModel> singlePlayerWorlds) : base(null, null)
	{
		_singlePlayerWorlds = singlePlayerWorlds;
	}

	public override void Execute()
	{
		// New factory instances are made on each Execute, so this world shares none with the
		// others.
		BackgroundsFactory raceBackgrounds = new BackgroundsFactory(typeof(RaceBackground), typeof(FinishLineSingleBackground), typeof(RaceForeground));
		BackgroundsFactory survivalBackgrounds = new BackgroundsFactory(typeof(SurvivalBackground), typeof(MistForeground));
		BackgroundsFactory puzzleBackgrounds = new BackgroundsFactory(typeof(DesertBackgroundSun), typeof(DesertBackground), typeof(DesertSinglePlayerLaserBackground), typeof(DesertForeground));
		// All entries pass 13 as the fourth argument and none passes a trailing string id. Puzzle
		// factories use (10, 10, 1) twice. Races go 55/110 then 60/120. Survival goes from (2, 50)
		// to (1, 45).
		_singlePlayerWorlds.Add(new WorldModel("ANY", "SW4", "4", new List<SelectModel>() {
			new SinglePlayerPuzzleGameModeModel("SP_20", "Level 01", 1, 13, new SinglePlayerPuzzleGameModeFactory(10, 10f, 1), puzzleBackgrounds),
			new SinglePlayerRaceGameModeModel("SR_20", "Level 02", 2, 13, new SinglePlayerRaceGameModeFactory(55f, 110f), raceBackgrounds),
			new SinglePlayerSurvivalGameModeModel("SS_20", "Level 03", 3, 13, new SinglePlayerSurvivalGameModeFactory(2, 50), survivalBackgrounds),
			new SinglePlayerPuzzleGameModeModel("SP_21", "Level 04", 4, 13, new SinglePlayerPuzzleGameModeFactory(10, 10f, 1), puzzleBackgrounds),
			new SinglePlayerRaceGameModeModel("SR_21", "Level 05", 5, 13, new SinglePlayerRaceGameModeFactory(60f, 120f), raceBackgrounds),
			new SinglePlayerSurvivalGameModeModel("SS_21", "Level 06", 6, 13, new SinglePlayerSurvivalGameModeFactory(1, 45), survivalBackgrounds)
		}, 20));
	}
}
