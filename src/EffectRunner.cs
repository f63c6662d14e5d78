using System;
using System.Collections.Generic;

/// <summary>
/// Runs queued effects one after another: the next one starts when the current one completes,
/// while an instant effect lets the next one start at once. Started effects are updated until
/// they finish.
/// </summary>
public class EffectRunner : ICleanup
{
	public event Action<AbstractEffect> preStart;

	/// <summary>
	/// True while an effect is waited on or still queued.
	/// </summary>
	public bool busy
	{
		get { return _currentEffect != null || _queue.Count > 0; }
	}

	private List<AbstractEffect> _queue = new List<AbstractEffect>();
	private List<AbstractEffect> _runningEffects = new List<AbstractEffect>();
	private AbstractEffect _currentEffect;
	private bool _starting;

	public void AddEffect(AbstractEffect effect)
	{
		_queue.Add(effect);
		_StartNext();
	}

	public void Update()
	{
		foreach (AbstractEffect effect in _runningEffects.ToArray())
		{
			// An effect dropped by an earlier one's update this frame is skipped.
			if (effect is IUpdatable && _runningEffects.Contains(effect))
			{
				((IUpdatable)effect).Update();
			}
		}
	}

	public void FixedUpdate()
	{
		foreach (AbstractEffect effect in _runningEffects.ToArray())
		{
			if (effect is IFixedUpdatable && _runningEffects.Contains(effect))
			{
				((IFixedUpdatable)effect).FixedUpdate();
			}
		}
	}

	/// <summary>
	/// Drops the queued and running effects without cleaning them up.
	/// </summary>
	public void Clear()
	{
		foreach (AbstractEffect effect in _runningEffects)
		{
			_RemoveListeners(effect);
		}

		_runningEffects.Clear();
		_queue.Clear();
		_currentEffect = null;
	}

	/// <summary>
	/// Cleans up the running effects; the listeners come off first, so nothing queued starts while
	/// they release. Queued effects stay until Clear.
	/// </summary>
	public void Cleanup()
	{
		AbstractEffect[] runningEffects = _runningEffects.ToArray();
		_runningEffects.Clear();
		_currentEffect = null;

		foreach (AbstractEffect effect in runningEffects)
		{
			_RemoveListeners(effect);
			effect.Cleanup();
		}
	}

	private void _StartNext()
	{
		// An effect that completes inside its own Start comes back here; the loop below goes on.
		if (_starting)
		{
			return;
		}

		_starting = true;
		try
		{
			while (_currentEffect == null && _queue.Count > 0)
			{
				AbstractEffect effect = _queue[0];
				_queue.RemoveAt(0);

				effect.complete += _HandleEffectComplete;
				effect.finish += _HandleEffectFinish;
				_runningEffects.Add(effect);

				if (!effect.instant)
				{
					_currentEffect = effect;
				}

				if (preStart != null)
				{
					preStart(effect);
				}

				effect.Start();
			}
		}
		finally
		{
			_starting = false;
		}
	}

	private void _RemoveListeners(AbstractEffect effect)
	{
		effect.complete -= _HandleEffectComplete;
		effect.finish -= _HandleEffectFinish;
	}

	private void _HandleEffectComplete(AbstractEffect effect)
	{
		effect.complete -= _HandleEffectComplete;

		if (effect == _currentEffect)
		{
			_currentEffect = null;
			_StartNext();
		}
	}

	private void _HandleEffectFinish(AbstractEffect effect)
	{
		_RemoveListeners(effect);
		_runningEffects.Remove(effect);
	}
}
