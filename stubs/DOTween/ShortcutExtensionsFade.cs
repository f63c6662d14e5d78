// Stand-in for DOTween (DG.Tweening): the DOFade shortcuts on renderers and UI; not the real library.
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
	/// <summary>Alpha fades; the faded component is the tween's target.</summary>
	public static partial class ShortcutExtensions
	{
		public static Tweener DOFade(this SpriteRenderer renderer, float endValue, float duration)
		{
			float start = 0f;
			return new Tweener(renderer, duration, () => start = renderer.color.a, t =>
			{
				Color color = renderer.color;
				color.a = start + (endValue - start) * t;
				renderer.color = color;
			});
		}

		public static Tweener DOFade(this Image image, float endValue, float duration)
		{
			float start = 0f;
			return new Tweener(image, duration, () => start = image.color.a, t =>
			{
				Color color = image.color;
				color.a = start + (endValue - start) * t;
				image.color = color;
			});
		}

		public static Tweener DOFade(this CanvasGroup canvasGroup, float endValue, float duration)
		{
			float start = 0f;
			return new Tweener(canvasGroup, duration, () => start = canvasGroup.alpha, t => canvasGroup.alpha = start + (endValue - start) * t);
		}
	}
}
