/*
 * Execute builds one background factory each for race, survival and puzzle, shared by all levels
 * of that kind. It appends a six-level world to the list held from the constructor. Levels go
 * puzzle, race, survival twice, and the third argument numbers them 1 to 6 in list order.
 */
using System.Collections.Generic;

/// <summary>
/// Adds single-player world 3 (unlocked at 16 medals) to the trials list: its race, survival and
/// puzzle levels 18-19 against enemy wizard 12.
/// </summary>
public class InitSinglePlayerChallenge3ModeCommand : AbstractCommand
{
	private List<SelectModel> _singlePlayerWorlds;

	public InitSinglePlayerChallenge3ModeCommand(List<SelectModel> singlePlayerWorlds) : base(null, null)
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
		// All entries pass 12 as the fourth argument and none passes a trailing string id. Puzzle
		// factories use (9, 9, 2) twice. Races go 45/100 then 50/110. Survival drops from (2, 45)
		// to (1, 35), so the second value falls along with the first here.
		_singlePlayerWorlds.Add(new WorldModel("ANY", "SW3", "3", new List<SelectModel>() {
			new SinglePlayerPuzzleGameModeModel("SP_18", "Level 01", 1, 12, new SinglePlayerPuzzleGameModeFactory(9, 9f, 2), puzzleBackgrounds),
			new SinglePlayerRaceGameModeModel("SR_18", "Level 02", 2, 12, new SinglePlayerRaceGameModeFactory(45f, 100f), raceBackgrounds),
			new SinglePlayerSurvivalGameModeModel("SS_18", "Level 03", 3, 12, new SinglePlayerSurvivalGameModeFactory(2, 45), survivalBackgrounds),
			new SinglePlayerPuzzleGameModeModel("SP_19", "Level 04", 4, 12, new SinglePlayerPuzzleGameModeFactory(9, 9f, 2), puzzleBackgrounds),
			new SinglePlayerRaceGameModeModel("SR_19", "Level 05", 5, 12, new SinglePlayerRaceGameModeFactory(50f, 110f), raceBackgrounds),
			new SinglePlayerSurvivalGameModeModel("SS_19", "Level 06", 6, 12, new SinglePlayerSurvivalGameModeFactory(1, 35), survivalBackgrounds)
		}, 16));
	}
}
