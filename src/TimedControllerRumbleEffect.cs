using UnityEngine;

/// <summary>
/// Rumbles the user's controller at the given motor strengths for a number of seconds. An instant
/// one lets the next effect start at once and finishes when the time is up.
/// </summary>
public class TimedControllerRumbleEffect : AbstractEffect, IUserInjectable, IUpdatable
{
	private int _bigMotor;
	private int _smallMotor;
	private float _seconds;
	private float _time;
	private int _rumbleId;
	private IUser _user;

	public TimedControllerRumbleEffect(int bigMotor, int smallMotor, float seconds, bool instantIn = false) : base(instantIn)
	{
		_bigMotor = bigMotor;
		_smallMotor = smallMotor;
		_seconds = seconds;
	}

	public void SetUser(IUser user)
	{
		_user = user;
	}

	public override AbstractEffect Clone()
	{
		return new TimedControllerRumbleEffect(_bigMotor, _smallMotor, _seconds, instant);
	}

	/// <summary>
	/// Counts the time once started; stops the rumble when it is up.
	/// </summary>
	public void Update()
	{
		if (!_started || _finished)
		{
			return;
		}

		_time += Time.deltaTime;
		if (_time >= _seconds)
		{
			_StopRumble();
			if (!_completed)
			{
				_OnComplete();
			}
			_OnFinish();
		}
	}

	protected override void _Start()
	{
		// Without a user StartRumble warns and returns 0, and the effect still runs its time.
		_rumbleId = MonoBehaviourSingleton<RumbleManager>.instance.StartRumble(_user, _bigMotor, _smallMotor);
		if (instant)
		{
			_OnComplete();
		}
	}

	protected override void _Cleanup()
	{
		_StopRumble();
	}

	private void _StopRumble()
	{
		if (_rumbleId != 0 && RumbleManager.exists)
		{
			RumbleManager.instance.StopRumble(_rumbleId);
		}
		_rumbleId = 0;
	}
}
