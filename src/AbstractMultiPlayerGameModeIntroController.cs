/*
 * Intro controller for multiplayer modes. After the base intro, it queues a 0.3 s delay and the
 * mode-title effect, unless the title is skipped; overtime always shows it. The difficulty and the
 * overtime flag come from setters and must arrive before Enable.
 */
using UnityEngine;

public abstract class AbstractMultiPlayerGameModeIntroController : GameModeIntroController, IGameDifficultyInjectable, IGameTypeFlowInjectable
{
	protected bool _skipIntroduction;
	protected bool _skipModeTitle;

	private string _difficulty;
	private string _gameType;

	private bool _overtime;
	
	public AbstractMultiPlayerGameModeIntroController( string gameType, bool skipIntroduction, bool skipModeTitle )
	{
		_skipIntroduction = skipIntroduction;
		_skipModeTitle = skipModeTitle;
		_gameType = gameType;
	}
	
	public override void Enable( string prevStateName, object data = null )
	{
		base.Enable( prevStateName, data );

		if ( _skipModeTitle == false || _overtime == true)
		{
			_effectRunner.AddEffect( new DelayEffect( 0.3f ) );
			
			_effectRunner.AddEffect( new ShowModeTitleEffect( _gameType, _difficulty, _overtime ) );
		}
	}

	public void SetDifficulty( string difficulty )
	{
		_difficulty = difficulty;
	}

	public void SetGameTypeFlow(AbstractGameTypeFlowController gameTypeFlowController)
	{
		// Only a cup-match flow updates _overtime; any other flow leaves the earlier value.
		if(gameTypeFlowController is CupMatchFlowController)
		{
			CupMatchFlowController cupMatchController = (CupMatchFlowController)gameTypeFlowController;
			_overtime = cupMatchController.overtime;
		}
	}
}
