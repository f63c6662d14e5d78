/*
 * Intro for the endless puzzle mode, which queues background effects and then moves to COUNTDOWN.
 * When skipping, the eclipse is applied with its true flag and the laser background animates in at
 * once. Otherwise the sequence is a 0.5 s delay, the height line moving in, a 0.5 s delay, the
 * eclipse sound and animation, and a last 0.5 s delay. SetBackgrounds must run before Enable.
 */
using System.Collections.Generic;

internal class EndlessPuzzleGameModeIntroController : GameModeIntroController, IBackgroundsInjectable
{
	private bool _skipIntroduction;
	private DesertMultiplayerLaserBackground _laserBackground;
	private List< IAnimatedBackground > _eclipseBackgrounds;

	public EndlessPuzzleGameModeIntroController(bool skipIntroduction = false)
	{
		_skipIntroduction = skipIntroduction;
		_eclipseBackgrounds = new List<IAnimatedBackground>();
	}

	public override void Enable(string prevStateName, object data = null)
	{
		base.Enable(prevStateName, data);

		if ( _skipIntroduction == true )
		{
			_effectRunner.AddEffect( new EclipseEffect( _eclipseBackgrounds, true ) );
		}

		if ( _skipIntroduction == false )
		{	
			_effectRunner.AddEffect(new DelayEffect(0.5f));
		}

		if ( _skipIntroduction == false )
		{
			if ( _laserBackground != null )
			{
				_effectRunner.AddEffect(new MoveHeightLineInEffect( _laserBackground ));
			}
		}
		else
		{
			if ( _laserBackground != null )
			{
				_laserBackground.AnimateIn(true);
			}
		}

		if ( _skipIntroduction == false )
		{
			_effectRunner.AddEffect(new DelayEffect(0.5f));

			_effectRunner.AddEffect( new LocalAudioEffect( AudioName.ECLIPSE ) );
			
			_effectRunner.AddEffect(new EclipseEffect( _eclipseBackgrounds, false));
		}

		if ( _skipIntroduction == false )
		{
			_effectRunner.AddEffect(new DelayEffect(0.5f));
		}
		
		_effectRunner.AddEffect(new DelegateEffect(_HandleIntroComplete));
	}
	
	public void SetBackgrounds(AbstractBackground[] backgrounds)
	{
		// One background can match both checks; if several laser backgrounds are given, the last
		// one is kept.
		foreach(var background in backgrounds)
		{
			if ( background is DesertMultiplayerLaserBackground )
			{
				_laserBackground = background as DesertMultiplayerLaserBackground;
			}

			if ( background is IAnimatedBackground )
			{
				_eclipseBackgrounds.Add(background as IAnimatedBackground);
			}
		}
	}

	/// <summary>
	/// Queued last, so the state changes only after every earlier effect has run.
	/// </summary>
	private void _HandleIntroComplete()
	{
		((StateMachineFlowController)_stateFlowController).stateMachine.ChangeState("COUNTDOWN");
	}
}
