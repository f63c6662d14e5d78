// Stand-in for DOTween (DG.Tweening): the chained settings of a tween; not the real library.
namespace DG.Tweening
{
	/// <summary>Chained settings; each returns the tween it was called on. A callback set again replaces the earlier one.</summary>
	public static class TweenSettingsExtensions
	{
		public static T OnStart<T>(this T tween, TweenCallback action) where T : Tween
		{
			tween._onStart = action;
			return tween;
		}

		public static T OnUpdate<T>(this T tween, TweenCallback action) where T : Tween
		{
			tween._onUpdate = action;
			return tween;
		}

		public static T OnComplete<T>(this T tween, TweenCallback action) where T : Tween
		{
			tween._onComplete = action;
			return tween;
		}

		public static T OnKill<T>(this T tween, TweenCallback action) where T : Tween
		{
			tween._onKill = action;
			return tween;
		}

		public static T SetEase<T>(this T tween, Ease ease) where T : Tween
		{
			tween._ease = ease;
			return tween;
		}

		/// <summary>Waits this long before starting (inside a sequence: from its place there).</summary>
		public static T SetDelay<T>(this T tween, float delay) where T : Tween
		{
			tween._delay = delay;
			return tween;
		}

		/// <summary>With isIndependentUpdate the tween runs on unscaled time (ignores Time.timeScale).</summary>
		public static T SetUpdate<T>(this T tween, bool isIndependentUpdate) where T : Tween
		{
			tween._independentUpdate = isIndependentUpdate;
			return tween;
		}

		public static T SetUpdate<T>(this T tween, UpdateType updateType, bool isIndependentUpdate = false) where T : Tween
		{
			tween._independentUpdate = isIndependentUpdate;
			return tween;
		}

		/// <summary>An id that DOTween.Kill finds the tween by, as it finds it by its target.</summary>
		public static T SetId<T>(this T tween, object id) where T : Tween
		{
			tween.id = id;
			return tween;
		}
	}
}
