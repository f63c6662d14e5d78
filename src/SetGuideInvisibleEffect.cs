/*
 * Counts its dependees in _waiting and subscribes to each one's finish event as it is added.
 * _Start hides the guide and reports completion at once, but finishing waits until _waiting
 * reaches zero. _CheckDone runs on start and on every dependee finish, and acts only once started.
 * With no dependees, the guide is hidden and shown again within _Start.
 */
using System.Collections.Generic;

/// <summary>
/// Hides the brick guide at once and shows it again when all its dependee effects have finished.
/// </summary>
public class SetGuideInvisibleEffect : AbstractEffect, IDependentEffect, IBrickGuideInjectable
{
	private BrickGuide _brickGuide;
	private int _waiting;

	public SetGuideInvisibleEffect() : base()
	{
		dependeeEffects = new List<AbstractEffect>();
	}

	public List<AbstractEffect> dependeeEffects { get; private set; }

	public void AddDependeeEffect(AbstractEffect effect)
	{
		dependeeEffects.Add(effect);
		// Adding the same effect twice counts it twice and subscribes twice, so its single finish
		// lowers _waiting by two.
		_waiting++;
		effect.finish += _HandleDependeeFinish;
	}

	public void SetBrickGuide(BrickGuide brickGuide)
	{
		_brickGuide = brickGuide;
	}

	public override AbstractEffect Clone()
	{
		// The clone starts with no dependees and no guide; both must be added to the copy again.
		return new SetGuideInvisibleEffect();
	}

	protected override void _Start()
	{
		if (_brickGuide != null)
		{
			_brickGuide.visible = false;
		}
		_OnComplete();
		_CheckDone();
	}

	protected override void _Cleanup()
	{
		foreach (AbstractEffect effect in dependeeEffects)
		{
			effect.finish -= _HandleDependeeFinish;
		}
	}

	private void _HandleDependeeFinish(AbstractEffect effect)
	{
		// Unsubscribing here makes the later removal of the same handler in _Cleanup do nothing.
		effect.finish -= _HandleDependeeFinish;
		_waiting--;
		_CheckDone();
	}

	private void _CheckDone()
	{
		// _started keeps a dependee that finishes before _Start from ending the effect early, and
		// _finished prevents a second finish. With two dependees, _waiting goes 2, 1, 0, and only
		// the last finish shows the guide again.
		if (_started && !_finished && _waiting <= 0)
		{
			if (_brickGuide != null)
			{
				_brickGuide.visible = true;
			}
			_OnFinish();
		}
	}
}
