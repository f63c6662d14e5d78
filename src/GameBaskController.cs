/*
 * Concrete bask that stops tower physics and shows how the round ended. A loss queues a delay, a
 * controller rumble and a tower collapse, and raises baskFinished when the collapse finishes. A
 * win spawns the winner text on the foreground layer, queues the wizard's cast animation and
 * speech, and raises baskFinished at once. Each frame the text is moved to the current end-text
 * position.
 */
using UnityEngine;
using DG.Tweening;

public class GameBaskController : AbstractGameBaskController, ICameraContainerInjectable, IUserInjectable
{
	protected GameObject _cameraContainer;
	protected GameObject _endText;
	private IUser _user;
    private CollapseTowerEffect _collapseTowerEffect;

	public GameBaskController(bool hideHudOnFinish = true) : base( hideHudOnFinish, true ) 
	{
		
	}
	
	public override void Enable( string prevStateName, object data = null )
	{
		base.Enable( prevStateName, data );
		// Runs after base.Enable, which has already queued the effects through _DoBaskEffect.
		_tower.StopPhysics();
	}
	
	public override void Disable( string nextStateName )
	{
		_effectRunner.Clear();

		base.Disable( nextStateName );
	}

	private void _CleanupCollapseTowerEffect()
	{
		if ( _collapseTowerEffect != null )
		{
			_collapseTowerEffect.finish -= _HandleEffectsComplete;
			_collapseTowerEffect = null;
		}
	}

	public void SetCameraContainer( GameObject cameraContainer )
	{
		_cameraContainer = cameraContainer;
	}
	
	public override void UpdateController()
	{
		if (_endText != null)
		{
			_endText.transform.localPosition = _GetEndTextPos();
		}

		base.UpdateController();
	}

	public override void Inject( IInjectable injectable )
	{
		// The base references are passed on first, then the camera container and the user.
		base.Inject( injectable );

		if ( injectable is ICameraContainerInjectable )
		{
			((ICameraContainerInjectable)injectable).SetCameraContainer( _cameraContainer );
		}

		if ( injectable is IUserInjectable )
		{
			((IUserInjectable)injectable).SetUser( _user );
		}
	}
	
	public void SetUser(IUser user)
	{
		_user = user;
	}

	protected override void _DoBaskEffect()
	{
		_ShowWinnerBackground();

		if (!_wizard.winner)
		{
			// The camera lerp constant doubles as a 1.5 s delay here.
			_effectRunner.AddEffect(new DelayEffect(_CAMERA_LERP_SPEED));
    		_effectRunner.AddEffect(new TimedControllerRumbleEffect( byte.MaxValue, 0, 2));
            _collapseTowerEffect = new CollapseTowerEffect(!_wizard.active, false, null);
			_collapseTowerEffect.finish += _HandleEffectsComplete;
			_effectRunner.AddEffect(_collapseTowerEffect);
		}
		else 
		{
			_endText = Singleton<ResourceManager>.instance.InstantiateByName("WINNER_TEXT", _GetEndTextPos(), _gameWorldContainer);
			
			WBTools.SetLayerRecursively(_endText, _foregroundLayer);
			
			_effectRunner.AddEffect(new DelayEffect(0.5f));
			
			_effectRunner.AddEffect(new WizardCastOtherAnimationEffect(true));
			
			_effectRunner.AddEffect(new WizardSpeechEffect("CAST_OTHER",false));

			_effectRunner.AddEffect(new DelayEffect(_CAMERA_LERP_SPEED));
			
			_effectRunner.AddEffect(new WizardCastOtherAnimationEffect(false));

			// This fires right after the effects are queued, before any of them has played.
			_OnBaskFinished();
		}
	}
	
	/// <summary>
	/// Unsubscribes from the collapse effect first, then raises baskFinished.
	/// </summary>
	private void _HandleEffectsComplete(AbstractEffect effect)
	{
		_CleanupCollapseTowerEffect();
		
		_OnBaskFinished();
	}
}
