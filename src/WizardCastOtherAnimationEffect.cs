/*
 * A timed effect that switches the wizard's cast-at-another-board pose on or off when it starts.
 * It then completes at once if time is 0 or less; otherwise a Timer is created, which only
 * advances through Update. When the timer fires, the effect unsubscribes and then completes.
 */
using UnityEngine;

/// <summary>
/// Starts (true) or ends (false) the wizard's cast-at-another-board pose, then ends after time
/// seconds.
/// </summary>
public class WizardCastOtherAnimationEffect : AbstractEffect, IWizardAnimationControllerInjectable, IUpdatable
{
	private bool _casting;
	private float _time;
	private WizardAnimationController _wizardAnimationController;
	private Timer _timer;

	public WizardCastOtherAnimationEffect(bool casting, float time = 0f) : base()
	{
		_casting = casting;
		_time = time;
	}

	public void SetWizardAnimationController(WizardAnimationController wizardAnimationController)
	{
		_wizardAnimationController = wizardAnimationController;
	}

	/// <summary>
	/// The clone copies only the settings; the animation controller and timer are not carried over.
	/// </summary>
	public override AbstractEffect Clone()
	{
		return new WizardCastOtherAnimationEffect(_casting, _time);
	}

	public void Update()
	{
		// Nothing is timed until _Start has created a timer.
		if (_timer != null)
		{
			_timer.Update();
		}
	}

	protected override void _Start()
	{
		// Without an injected controller the pose is skipped, but the effect still completes and
		// keeps its timing.
		if (_wizardAnimationController != null)
		{
			_wizardAnimationController.CastOther(_casting);
		}

		// With the default time of 0 the effect finishes inside _Start.
		if (_time <= 0f)
		{
			_CompleteAndFinish();
			return;
		}
		_timer = new Timer(_time);
		_timer.complete += _HandleTimerComplete;
	}

	protected override void _Cleanup()
	{
		if (_timer != null)
		{
			_timer.complete -= _HandleTimerComplete;
			_timer = null;
		}
	}

	private void _HandleTimerComplete(Timer timer)
	{
		// Unsubscribes and drops the timer before completing, so later Update calls do nothing.
		_Cleanup();
		_CompleteAndFinish();
	}
}
