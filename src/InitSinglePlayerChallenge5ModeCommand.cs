using System.Collections.Generic;

/// <summary>
/// Adds single-player world 5 (unlocked at 35 medals) to the trials list: its race levels
/// against enemy wizard 13.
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
		BackgroundsFactory raceBackgrounds = new BackgroundsFactory(typeof(RaceBackground), typeof(RaceForeground));
		_singlePlayerWorlds.Add(new WorldModel("ANY", "SW5", "5", new List<SelectModel>() {
			new SinglePlayerRaceGameModeModel("SR_22", "Level 01", 1, 13, new SinglePlayerRaceGameModeFactory(65f, 120f), raceBackgrounds),
			new SinglePlayerRaceGameModeModel("SR_23", "Level 02", 2, 13, new SinglePlayerRaceGameModeFactory(70f, 120f), raceBackgrounds),
			new SinglePlayerRaceGameModeModel("SR_24", "Level 03", 3, 13, new SinglePlayerRaceGameModeFactory(80f, 130f), raceBackgrounds)
		}, 35));
	}
}
