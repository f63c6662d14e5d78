/// <summary>
/// Rumbles the user's controller while a large brick falls: from Start until the brick first
/// collides or is removed. It completes at once, so it does not hold up the next effect.
/// </summary>
public class LargeBrickControllerRumbleEffect : AbstractEffect, IBrickInjectable, IUserInjectable
{
	private int _bigMotor;
	private int _rumbleId;
	private Brick _brick;
	private IUser _user;

	public LargeBrickControllerRumbleEffect(int bigMotor) : base(true)
	{
		_bigMotor = bigMotor;
	}

	public void SetBrick(Brick brick)
	{
		_brick = brick;
	}

	public void SetUser(IUser user)
	{
		_user = user;
	}

	public override AbstractEffect Clone()
	{
		return new LargeBrickControllerRumbleEffect(_bigMotor);
	}

	protected override void _Start()
	{
		_rumbleId = MonoBehaviourSingleton<RumbleManager>.instance.StartRumble(_user, _bigMotor, 0);
		_brick.collisionEnter += _HandleBrickCollisionEnter;
		_brick.remove += _HandleBrickRemoved;
		_OnComplete();
	}

	protected override void _Cleanup()
	{
		_Stop();
	}

	private void _Stop()
	{
		if (_brick != null)
		{
			_brick.collisionEnter -= _HandleBrickCollisionEnter;
			_brick.remove -= _HandleBrickRemoved;
		}

		if (_rumbleId != 0 && RumbleManager.exists)
		{
			RumbleManager.instance.StopRumble(_rumbleId);
		}
		_rumbleId = 0;

		if (_started && !_finished)
		{
			_OnFinish();
		}
	}

	private void _HandleBrickCollisionEnter(Brick brick, UnityEngine.Collision2D collision)
	{
		_Stop();
	}

	private void _HandleBrickRemoved(WorldObject worldObject)
	{
		_Stop();
	}
}
