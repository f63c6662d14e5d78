/*
 * Builds two lists of select models and wraps each in a GameTypeModel registered with
 * GameTypeAndModeManager. The multiplayer list is handed to three sub-commands. The single-player
 * list gets challenge 1 from a sub-command and worlds 2 to 5 added directly.
 */
using System;
using System.Collections.Generic;

public class InitDemoGameTypesAndModesCommand : AbstractCommand
{
	public InitDemoGameTypesAndModesCommand() : base(null, null)
	{
	}

    public override void Execute()
	{
        // The same list goes to each sub-command, and each is run by calling Execute directly. The
        // order is race, survival, puzzle.
        List<SelectModel> data = new List<SelectModel>();
		new InitDemoMultiplayerRaceModeCommand( data ).Execute();
		new InitDemoMultiplayerSurvivalModeCommand( data ).Execute();
        new InitDemoMultiPlayerPuzzleModeCommand(data).Execute();

		List<SelectModel> dataSinglePlayer = new List<SelectModel>();
		// Challenge 1 goes in first, so worlds 2 to 5 follow it.
		new InitSinglePlayerChallenge1ModeCommand (dataSinglePlayer).Execute ();
		//world 2
		dataSinglePlayer.Add( new WorldModel( "ANY", "SW2", "2", new List<SelectModel>(), 11 ) );
		// Each world gets an empty child list. The last argument rises 11, 16, 20, 35 across SW2
		// to SW5.
		dataSinglePlayer.Add( new WorldModel( "ANY", "SW3", "3", new List<SelectModel>(), 16 ) );
		dataSinglePlayer.Add( new WorldModel( "ANY", "SW4", "4", new List<SelectModel>(), 20 ) );
		dataSinglePlayer.Add( new WorldModel( "ANY", "SW5", "5", new List<SelectModel>(), 35 ) );

		// Both game types pass AppArea.GAME as their final argument.
		GameTypeModel gameTypeModel = new GameTypeModel( "mp", "MULTIPLAYER_LOCAL", "Local Multiplayer", data, AppArea.GAME.ToString() );
		Singleton<GameTypeAndModeManager>.instance.RegisterGameType( gameTypeModel );

		GameTypeModel gameTypeModelSinglePlayer = new GameTypeModel( "sp",  "SINGLE_PLAYER", "Single Player", dataSinglePlayer, AppArea.GAME.ToString() );
		Singleton<GameTypeAndModeManager>.instance.RegisterGameType( gameTypeModelSinglePlayer );



		this._CommandDone( Info.SUCCESS, null );
	}
}
