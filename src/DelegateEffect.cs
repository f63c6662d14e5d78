using System;

/// <summary>
/// Calls a method when it starts, then completes and finishes.
/// </summary>
public class DelegateEffect : AbstractEffect
{
	private Action _action;

	public DelegateEffect(Action action)
	{
		_action = action;
	}

	public override AbstractEffect Clone()
	{
		return new DelegateEffect(_action);
	}

	protected override void _Start()
	{
		_action();

		// The call may have cleaned this effect up already (e.g. by leaving the state that runs it).
		if (!_completed)
		{
			_CompleteAndFinish();
		}
	}
}
