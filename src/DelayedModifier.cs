/*
 * Waits a set time, then applies a wrapped modifier to the same brick. Apply starts the timer,
 * Update advances it, and the completion handler drops the timer before applying.
 */
using UnityEngine;

public class DelayedModifier : AbstractBrickModifier
{
	private float _delay;
	private AbstractBrickModifier _modifier;
	private Timer _timer;
	
	public DelayedModifier(AbstractBrickModifier modifier, float delay) : base(null)
	{
		_modifier = modifier;
		_delay = delay;
	}
	
	public override void Cleanup()
	{
		_CleaupTimer();
	}
	
	private void _CleaupTimer()
	{
		if (_timer != null) {
			_timer.complete -= _HandleDelayComplete;
			_timer = null;
		}
	}
	
	public override void Apply()
	{
		_timer = new Timer(_delay);
		_timer.complete += _HandleDelayComplete;
	}
	
	public override void Update()
	{
		if (_timer != null) {
			_timer.Update();
		}
	}
	
	/// <summary>
	/// The clone shares the same wrapped modifier object.
	/// </summary>
	public override AbstractBrickModifier Clone()
	{
		return new DelayedModifier(_modifier, _delay);
	}
	
	private void _HandleDelayComplete(Timer timer)
	{
		_CleaupTimer();
		
		_brick.ApplyModifier(_modifier);
	}
}
