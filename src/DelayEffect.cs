/// <summary>
/// Waits the given seconds, then completes and finishes; it must be updated every frame.
/// </summary>
public class DelayEffect : AbstractEffect, IUpdatable
{
	private float _delay;
	private bool _ignoreTimeScale;
	private Timer _timer;

	public DelayEffect(float delay, bool ignoreTimeScale = false)
	{
		_delay = delay;
		_ignoreTimeScale = ignoreTimeScale;
	}

	public override AbstractEffect Clone()
	{
		return new DelayEffect(_delay, _ignoreTimeScale);
	}

	public void Update()
	{
		if (_timer != null)
		{
			_timer.Update();
		}
	}

	/// <summary>
	/// A new Timer is made on every start, so the delay counts from the start call, not from
	/// construction.
	/// </summary>
	protected override void _Start()
	{
		_timer = new Timer(_delay, _ignoreTimeScale);
		_timer.complete += _HandleTimerComplete;
	}

	protected override void _Cleanup()
	{
		_RemoveTimer();
	}

	/// <summary>
	/// Unhooking before dropping the reference stops a cleaned-up timer from calling back.
	/// Afterwards Update has nothing to tick.
	/// </summary>
	private void _RemoveTimer()
	{
		if (_timer != null)
		{
			_timer.complete -= _HandleTimerComplete;
			_timer = null;
		}
	}

	/// <summary>
	/// The timer is removed before finishing, so a later Update or _Cleanup finds no timer to act
	/// on.
	/// </summary>
	private void _HandleTimerComplete(Timer timer)
	{
		_RemoveTimer();
		_CompleteAndFinish();
	}
}
