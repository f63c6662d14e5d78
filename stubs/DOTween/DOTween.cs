// Stand-in for DOTween (DG.Tweening): creating tweens and running them on the engine stand-in's frames; not the real library.
using System.Collections.Generic;
using DG.Tweening.Core;
using UnityEngine;

namespace DG.Tweening
{
	/// <summary>Creates tweens and advances the running ones once per frame, after LateUpdate.</summary>
	public static class DOTween
	{
		static readonly List<Tween> _tweens = new List<Tween>();
		static bool _hooked;

		/// <summary>Tweens a float from the getter's value (read at the start) to endValue.</summary>
		public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
		{
			float start = 0f;
			return new Tweener(null, duration, () => start = getter(), t => setter(start + (endValue - start) * t));
		}

		/// <summary>Tweens an int from the getter's value to endValue, rounding each step.</summary>
		public static Tweener To(DOGetter<int> getter, DOSetter<int> setter, int endValue, float duration)
		{
			int start = 0;
			return new Tweener(null, duration, () => start = getter(), t => setter((int)System.Math.Round(start + (endValue - start) * (double)t)));
		}

		/// <summary>Tweens a Vector3 from the getter's value (read at the start) to endValue.</summary>
		public static Tweener To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration)
		{
			Vector3 start = Vector3.zero;
			return new Tweener(null, duration, () => start = getter(), t => setter(start + (endValue - start) * t));
		}

		/// <summary>Tweens a rotation from the getter's euler angles (read at the start) to endValue's.</summary>
		public static Tweener To(DOGetter<Quaternion> getter, DOSetter<Quaternion> setter, Vector3 endValue, float duration)
		{
			Vector3 start = Vector3.zero;
			return new Tweener(null, duration, () => start = getter().eulerAngles, t => setter(Quaternion.Euler(start + (endValue - start) * t)));
		}

		/// <summary>Calls setter with values from startValue to endValue.</summary>
		public static Tweener To(DOSetter<float> setter, float startValue, float endValue, float duration)
		{
			return new Tweener(null, duration, null, t => setter(startValue + (endValue - startValue) * t));
		}

		/// <summary>A new empty sequence; it starts on the next frame.</summary>
		public static Sequence Sequence()
		{
			return new Sequence();
		}

		/// <summary>
		/// Kills the running tweens whose target or id is the given object (for a GameObject also those of
		/// its components); with complete they first jump to their end. Returns how many were killed.
		/// </summary>
		public static int Kill(object targetOrId, bool complete = false)
		{
			int count = 0;
			foreach (Tween tween in _tweens.ToArray())
			{
				bool match = ReferenceEquals(tween.target, targetOrId) || (tween.id != null && Equals(tween.id, targetOrId))
					|| (targetOrId is GameObject gameObject && tween.target is Component component && ReferenceEquals(component.gameObject, gameObject));
				if (match && tween.IsActive())
				{
					tween.Kill(complete);
					count++;
				}
			}
			return count;
		}

		/// <summary>The running, unpaused tweens (not those inside sequences); null when there are none.</summary>
		public static List<Tween> PlayingTweens()
		{
			var playing = _tweens.FindAll(tween => !tween._paused);
			return playing.Count == 0 ? null : playing;
		}

		internal static void _Add(Tween tween)
		{
			if (!_hooked)
			{
				_hooked = true;
				Stubs.Engine.afterLateUpdate += _Update;
			}
			_tweens.Add(tween);
		}

		internal static void _Remove(Tween tween)
		{
			_tweens.Remove(tween);
		}

		/// <summary>Drops every tween without callbacks (for the engine stand-in's reset).</summary>
		internal static void _Clear()
		{
			_tweens.Clear();
			Stubs.Engine.afterLateUpdate -= _Update;
			_hooked = false;
		}

		static void _Update(float deltaTime, float unscaledDeltaTime)
		{
			foreach (Tween tween in _tweens.ToArray())
			{
				if (tween.IsActive() && !tween._nested)
					tween._Advance(tween._independentUpdate ? unscaledDeltaTime : deltaTime);
			}
		}
	}
}
