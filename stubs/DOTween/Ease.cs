// Stand-in for DOTween (DG.Tweening): ease curves; not the real library.
using System;

namespace DG.Tweening
{
	/// <summary>The eases the game asks for.</summary>
	public enum Ease
	{
		/// <summary>
		/// In this stub Linear is value 0, while DOTween's Ease begins with Unset, making Linear 1.
		/// DOTween also defines eases such as InSine, OutQuart and Flash that this stub lacks.
		/// </summary>
		Linear,
		InQuad,
		OutQuad,
		InOutQuad,
		InCubic,
		OutCubic,
		OutSine,
		InOutSine,
		InExpo,
		OutExpo,
		InBack,
		OutBack,
		OutElastic,
		InOutElastic,
		OutBounce,
	}

	/// <summary>Maps progress 0..1 through an ease (Back and Elastic overshoot).</summary>
	internal static class EaseFunctions
	{
		const float _BACK = 1.70158f;

		internal static float Evaluate(Ease ease, float t)
		{
			if (t <= 0f) return 0f;
			if (t >= 1f) return 1f;
			switch (ease)
			{
				case Ease.InQuad: return t * t;
				case Ease.OutQuad: return t * (2f - t);
				case Ease.InOutQuad: return t < 0.5f ? 2f * t * t : 1f - 2f * (1f - t) * (1f - t);
				case Ease.InCubic: return t * t * t;
				case Ease.OutCubic: return 1f - (1f - t) * (1f - t) * (1f - t);
				case Ease.OutSine: return (float)Math.Sin(t * Math.PI / 2);
				case Ease.InOutSine: return (float)(1 - Math.Cos(t * Math.PI)) / 2f;
				case Ease.InExpo: return (float)Math.Pow(2, 10 * (t - 1));
				case Ease.OutExpo: return 1f - (float)Math.Pow(2, -10 * t);
				case Ease.InBack: return t * t * ((_BACK + 1f) * t - _BACK);
				case Ease.OutBack: { float u = t - 1f; return 1f + u * u * ((_BACK + 1f) * u + _BACK); }
				case Ease.OutElastic: return (float)(Math.Pow(2, -10 * t) * Math.Sin((10 * t - 0.75) * (2 * Math.PI / 3)) + 1);
				case Ease.InOutElastic:
					{
						double w = 2 * Math.PI / 4.5;
						return t < 0.5f
							? (float)(-Math.Pow(2, 20 * t - 10) * Math.Sin((20 * t - 11.125) * w) / 2)
							: (float)(Math.Pow(2, -20 * t + 10) * Math.Sin((20 * t - 11.125) * w) / 2 + 1);
					}
				case Ease.OutBounce: return _Bounce(t);
				default: return t;
			}
		}

		static float _Bounce(float t)
		{
			const float n = 7.5625f, d = 2.75f;
			if (t < 1f / d) return n * t * t;
			if (t < 2f / d) { t -= 1.5f / d; return n * t * t + 0.75f; }
			if (t < 2.5f / d) { t -= 2.25f / d; return n * t * t + 0.9375f; }
			t -= 2.625f / d;
			return n * t * t + 0.984375f;
		}
	}
}
