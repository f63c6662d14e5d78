/*
 * Defines the lifecycle all effects share. Start marks the effect started and runs the subclass's
 * _Start. The subclass later raises complete through _OnComplete and finish through _OnFinish, or
 * both at once through _CompleteAndFinish. Cleanup lets the subclass drop its subscriptions and
 * then raises complete for an effect that started but never completed. Each instance takes its id
 * from a static counter shared by every effect.
 */
using System;
using UnityEngine;

public abstract class AbstractEffect : ICleanup {
	public bool instant;

	public readonly int id;

	public bool finished {
		get { return _finished; }
	}

	public string target { get; private set; }

	static int _incrementalId = 0;

	protected bool _started;
	protected bool _completed;
	protected bool _finished;

	public AbstractEffect(bool instantIn = false, string targetIn = null) {
		id = _incrementalId++;
		instant = instantIn;
		target = targetIn;
	}

	public void Cleanup() {
		_Cleanup();

		// A running effect torn down before it completes still raises complete once here, but
		// finish is not raised.
		if (_started && !_completed) {
			_OnComplete();
		}
	}

	protected virtual void _Cleanup() {
	}

	public void Start() {
		_started = true;
		_Start();
	}

	public virtual AbstractEffect Clone() {
		throw new Exception("Clone should be implemented in sub class");
	}

	protected virtual void _Start() {
		throw new Exception("Start should be implemented in sub class");
	}

	protected void _CompleteAndFinish() {
		_OnComplete();
		_OnFinish();
	}

	protected void _OnComplete() {
		_completed = true;

		if (complete != null) {
			complete(this);
		}
	}

	protected void _OnFinish() {
		_finished = true;

		if (finish != null) {
			finish(this);
		}
	}

	public event Action<AbstractEffect> complete;
	public event Action<AbstractEffect> finish;
}
