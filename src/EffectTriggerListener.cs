/// <summary>
/// Plays a copy of its effect on its board each time the board's play controllers raise the named
/// trigger. The subclasses listen to other events of the board and hand the effect the brick
/// involved.
/// </summary>
public class EffectTriggerListener : IGameControllerInjectable, IGamePlayControllerInjectable, IInjector
{
	protected AbstractEffect _effect;
	protected Brick _brick;

	private string _eventId;
	private AbstractGameController _gameController;

	public EffectTriggerListener(string eventId, AbstractEffect effect)
	{
		_eventId = eventId;
		_effect = effect;
	}

	public virtual EffectTriggerListener Clone()
	{
		return new EffectTriggerListener(_eventId, _effect);
	}

	public void SetGameController(AbstractGameController gameController)
	{
		_gameController = gameController;
	}

	/// <summary>
	/// Called once for each play controller of the board (play and roof).
	/// </summary>
	public virtual void SetGamePlayController(AbstractGamePlayController gamePlayController)
	{
		gamePlayController.trigger += _HandleTrigger;
	}

	/// <summary>
	/// Hands the effect the brick of the event; the board itself injects the rest.
	/// </summary>
	public virtual void Inject(IInjectable injectable)
	{
	}

	protected void _Play(Brick brick)
	{
		_brick = brick;
		AbstractEffect effect = _effect.Clone();
		InjectionUtil.InjectEffect(_gameController, effect);
		InjectionUtil.InjectEffect(this, effect);
		_gameController.AddEffect(effect);
	}

	private void _HandleTrigger(string triggerName)
	{
		if (triggerName == _eventId)
		{
			_Play(null);
		}
	}
}
