using System.Collections.Generic;

/// <summary>
/// Adds single-player world 1 (unlocked from the start) to the trials list: its race and survival
/// levels against enemy wizard 10.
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
		BackgroundsFactory raceBackgrounds = new BackgroundsFactory(typeof(RaceBackground), typeof(RaceForeground));
		BackgroundsFactory survivalBackgrounds = new BackgroundsFactory(typeof(SurvivalBackground), typeof(MistForeground));
		_singlePlayerWorlds.Add(new WorldModel("ANY", "SW1", "1", new List<SelectModel>() {
			new SinglePlayerRaceGameModeModel("SR_03", "Level 01", 1, 10, new SinglePlayerRaceGameModeFactory(15f, 90f), raceBackgrounds),
			new SinglePlayerSurvivalGameModeModel("SS_06", "Level 02", 2, 10, new SinglePlayerSurvivalGameModeFactory(3, 15), survivalBackgrounds),
			new SinglePlayerSurvivalGameModeModel("SS_07", "Level 03", 3, 10, new SinglePlayerSurvivalGameModeFactory(3, 20), survivalBackgrounds),
			new SinglePlayerRaceGameModeModel("SR_10", "Level 04", 4, 10, new SinglePlayerRaceGameModeFactory(20f, 90f), raceBackgrounds),
			new SinglePlayerSurvivalGameModeModel("SS_10", "Level 05", 5, 10, new SinglePlayerSurvivalGameModeFactory(3, 25), survivalBackgrounds),
			new SinglePlayerRaceGameModeModel("SR_11", "Level 06", 6, 10, new SinglePlayerRaceGameModeFactory(25f, 90f), raceBackgrounds),
			new SinglePlayerSurvivalGameModeModel("SS_11", "Level 07", 7, 10, new SinglePlayerSurvivalGameModeFactory(3, 30), survivalBackgrounds),
			new SinglePlayerSurvivalGameModeModel("SS_12", "Level 08", 8, 10, new SinglePlayerSurvivalGameModeFactory(2, 25), survivalBackgrounds),
			new SinglePlayerSurvivalGameModeModel("SS_13", "Level 09", 9, 10, new SinglePlayerSurvivalGameModeFactory(2, 30), survivalBackgrounds),
			new SinglePlayerRaceGameModeModel("SR_14", "Level 10", 10, 10, new SinglePlayerRaceGameModeFactory(30f, 90f), raceBackgrounds),
			new SinglePlayerSurvivalGameModeModel("SS_14", "Level 11", 11, 10, new SinglePlayerSurvivalGameModeFactory(2, 35), survivalBackgrounds),
			new SinglePlayerSurvivalGameModeModel("SS_15", "Level 12", 12, 10, new SinglePlayerSurvivalGameModeFactory(1, 25), survivalBackgrounds)
		}, 0));
	}
}
