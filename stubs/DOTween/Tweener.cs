// Stand-in for DOTween (DG.Tweening): a tween of one value; not the real library.
using System;

namespace DG.Tweening
{
	/// <summary>Tweens one value from its start (read when the delay ends) to an end value with its ease.</summary>
	public class Tweener : Tween
	{
		readonly Action _readStart;
		readonly Action<float> _set;

		/// <summary>readStart is called once when the tween starts; set gets the eased progress (may overshoot 0..1).</summary>
		internal Tweener(object tweenTarget, float duration, Action readStart, Action<float> set)
		{
			target = tweenTarget;
			_duration = Math.Max(0f, duration);
			_readStart = readStart;
			_set = set;
			DOTween._Add(this);
		}

		internal override void _Begin()
		{
			_readStart?.Invoke();
		}

		internal override void _Apply(float elapsed)
		{
			float t = _duration <= 0f ? 1f : elapsed / _duration;
			_set(EaseFunctions.Evaluate(_ease, t));
		}
	}
}
