// Stand-in for DOTween (DG.Tweening): the base of tweens and sequences; not the real library.
using System;

namespace DG.Tweening
{
	/// <summary>A timed animation: waits its delay, runs its duration, then completes and is killed.</summary>
	public abstract class Tween
	{
		/// <summary>What the tween animates (the component of a shortcut), null for getter/setter tweens.</summary>
		public object target;
		/// <summary>The id set with SetId, null when none.</summary>
		public object id;
		/// <summary>Speed factor of this tween; negative runs it back towards its start.</summary>
		public float timeScale = 1f;

		internal float _delay;
		internal float _duration;
		internal Ease _ease = Ease.OutQuad;
		internal bool _independentUpdate;
		internal TweenCallback _onStart, _onUpdate, _onComplete, _onKill;
		internal bool _nested;

		float _position;
		bool _started;
		bool _completed;
		bool _killed;
		internal bool _paused;

		/// <summary>Delay plus duration: the room the tween takes on a sequence's timeline.</summary>
		internal float _fullDuration { get { return _delay + _duration; } }

		/// <summary>True until the tween is killed (completing kills it).</summary>
		public bool IsActive()
		{
			return !_killed;
		}

		/// <summary>Holds the tween where it is until Play.</summary>
		public void Pause()
		{
			_paused = true;
		}

		/// <summary>Lets a paused tween run on.</summary>
		public void Play()
		{
			_paused = false;
		}

		/// <summary>Stops the tween; with complete it first jumps to its end and runs OnComplete.</summary>
		public void Kill(bool complete = false)
		{
			if (_killed)
				return;
			if (complete && !_completed)
				_Goto(_fullDuration);
			_KillNow();
		}

		internal void _KillNow()
		{
			if (_killed)
				return;
			_killed = true;
			DOTween._Remove(this);
			_OnKilled();
			_onKill?.Invoke();
		}

		/// <summary>Lets a sequence kill what it holds.</summary>
		internal virtual void _OnKilled()
		{
		}

		/// <summary>Advances by one frame's time; top-level tweens only.</summary>
		internal void _Advance(float dt)
		{
			if (_TargetDestroyed())
			{
				_KillNow();
				return;
			}
			if (_paused)
				return;
			float position = Math.Max(0f, _position + dt * timeScale);
			_Goto(position);
			if (_completed)
				_KillNow();
		}

		/// <summary>Moves the tween to a time from its creation (delay included), firing its callbacks.</summary>
		internal void _Goto(float position)
		{
			if (_killed || _completed)
				return;
			_position = position;
			if (position < _delay)
				return;
			if (!_started)
			{
				_started = true;
				_Begin();
				_onStart?.Invoke();
				if (_killed)
					return;
			}
			float elapsed = position >= _fullDuration - 1e-5f ? _duration : position - _delay;
			_Apply(elapsed);
			_onUpdate?.Invoke();
			if (_killed)
				return;
			if (position >= _fullDuration - 1e-5f)
			{
				_completed = true;
				_onComplete?.Invoke();
			}
		}

		internal bool _TargetDestroyed()
		{
			return target is UnityEngine.Object unityObject && unityObject == null;
		}

		/// <summary>Called once when the delay is over: reads start values.</summary>
		internal abstract void _Begin();

		/// <summary>Sets the animated values for the time elapsed since the start.</summary>
		internal abstract void _Apply(float elapsed);
	}
}
