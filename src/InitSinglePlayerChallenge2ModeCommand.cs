/*
 * Execute builds one background factory each for race, survival and puzzle, shared by all levels
 * of that kind. It appends a six-level world to the list held from the constructor. Levels go
 * puzzle, race, survival twice, and the third argument numbers them 1 to 6 in list order.
 */
using System.Collections.Generic;

/// <summary>
/// Adds single-player world 2 (unlocked at 11 medals) to the trials list: its race, survival and
/// puzzle levels 16-17 against enemy wizard 11.
/// </summary>
public class InitSinglePlayerChallenge2ModeCommand : AbstractCommand
{
	private List<SelectModel> _singlePlayerWorlds;

	public InitSinglePlayerChallenge2ModeCommand(List<SelectModel> singlePlayerWorlds) : base(null, null)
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
		// No entry passes the trailing string id that world 1's first levels carry, and all pass
		// 11 as the fourth argument. Puzzle factories use (8, 9, 2) twice. Races take 35 then 40,
		// with the second value rising from 90 to 100. Survival goes (3, 40) then (2, 40).
		_singlePlayerWorlds.Add(new WorldModel("ANY", "SW2", "2", new List<SelectModel>() {
			new SinglePlayerPuzzleGameModeModel("SP_16", "Level 01", 1, 11, new SinglePlayerPuzzleGameModeFactory(8, 9f, 2), puzzleBackgrounds),
			new SinglePlayerRaceGameModeModel("SR_16", "Level 02", 2, 11, new SinglePlayerRaceGameModeFactory(35f, 90f), raceBackgrounds),
			new SinglePlayerSurvivalGameModeModel("SS_16", "Level 03", 3, 11, new SinglePlayerSurvivalGameModeFactory(3, 40), survivalBackgrounds),
			new SinglePlayerPuzzleGameModeModel("SP_17", "Level 04", 4, 11, new SinglePlayerPuzzleGameModeFactory(8, 9f, 2), puzzleBackgrounds),
			new SinglePlayerRaceGameModeModel("SR_17", "Level 05", 5, 11, new SinglePlayerRaceGameModeFactory(40f, 100f), raceBackgrounds),
			new SinglePlayerSurvivalGameModeModel("SS_17", "Level 06", 6, 11, new SinglePlayerSurvivalGameModeFactory(2, 40), survivalBackgrounds)
		}, 11));
	}
}
