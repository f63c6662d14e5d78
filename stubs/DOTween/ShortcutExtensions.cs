// Stand-in for DOTween (DG.Tweening): the DO* shortcuts on engine components; not the real library.
using System.Collections.Generic;
using DG.Tweening.Plugins.Options;
using UnityEngine;

namespace DG.Tweening
{
	/// <summary>Tweens of a component's values; the component is the tween's target, start values are read when the tween starts.</summary>
	public static partial class ShortcutExtensions
	{
		public static Tweener DOScale(this Transform transform, float endValue, float duration)
		{
			return transform.DOScale(new Vector3(endValue, endValue, endValue), duration);
		}

		public static Tweener DOScale(this Transform transform, Vector3 endValue, float duration)
		{
			Vector3 start = Vector3.zero;
			return new Tweener(transform, duration, () => start = transform.localScale, t => transform.localScale = start + (endValue - start) * t);
		}

		public static Tweener DOScaleX(this Transform transform, float endValue, float duration)
		{
			float start = 0f;
			return new Tweener(transform, duration, () => start = transform.localScale.x, t =>
			{
				Vector3 scale = transform.localScale;
				scale.x = start + (endValue - start) * t;
				transform.localScale = scale;
			});
		}

		public static Tweener DOScaleY(this Transform transform, float endValue, float duration)
		{
			float start = 0f;
			return new Tweener(transform, duration, () => start = transform.localScale.y, t =>
			{
				Vector3 scale = transform.localScale;
				scale.y = start + (endValue - start) * t;
				transform.localScale = scale;
			});
		}

		public static Tweener DOMove(this Transform transform, Vector3 endValue, float duration, bool snapping = false)
		{
			Vector3 start = Vector3.zero;
			return new Tweener(transform, duration, () => start = transform.position, t => transform.position = _Snap(start + (endValue - start) * t, snapping));
		}

		public static Tweener DOLocalMove(this Transform transform, Vector3 endValue, float duration, bool snapping = false)
		{
			Vector3 start = Vector3.zero;
			return new Tweener(transform, duration, () => start = transform.localPosition, t => transform.localPosition = _Snap(start + (endValue - start) * t, snapping));
		}

		public static Tweener DOLocalMoveX(this Transform transform, float endValue, float duration, bool snapping = false)
		{
			float start = 0f;
			return new Tweener(transform, duration, () => start = transform.localPosition.x, t =>
			{
				Vector3 position = transform.localPosition;
				position.x = start + (endValue - start) * t;
				transform.localPosition = _Snap(position, snapping);
			});
		}

		public static Tweener DOLocalMoveY(this Transform transform, float endValue, float duration, bool snapping = false)
		{
			float start = 0f;
			return new Tweener(transform, duration, () => start = transform.localPosition.y, t =>
			{
				Vector3 position = transform.localPosition;
				position.y = start + (endValue - start) * t;
				transform.localPosition = _Snap(position, snapping);
			});
		}

		/// <summary>Moves the local position from where it is through the path points.</summary>
		public static Tweener DOLocalPath(this Transform transform, Vector3[] path, float duration, PathType pathType = PathType.Linear, PathMode pathMode = PathMode.Full3D, int resolution = 10)
		{
			PathOptions options = null;
			return new Tweener(transform, duration, () =>
			{
				var waypoints = new List<Vector3> { transform.localPosition };
				waypoints.AddRange(path);
				options = new PathOptions(waypoints, pathType, resolution);
			}, t => transform.localPosition = options.Evaluate(t));
		}

		/// <summary>Fast turns each angle the short way to endValue; LocalAxisAdd adds endValue to the local angles.</summary>
		public static Tweener DORotate(this Transform transform, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
		{
			// Every mode except LocalAxisAdd runs as Fast in this stub. In DOTween, FastBeyond360
			// can turn past 360 degrees and WorldAxisAdd adds the angles around the world axes.
			if (mode == RotateMode.LocalAxisAdd)
				return _RotateAdd(transform, endValue, duration);
			Vector3 start = Vector3.zero, change = Vector3.zero;
			return new Tweener(transform, duration, () =>
			{
				start = transform.rotation.eulerAngles;
				change = _ShortAngles(start, endValue);
			}, t => transform.rotation = Quaternion.Euler(start + change * t));
		}

		public static Tweener DOLocalRotate(this Transform transform, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
		{
			if (mode == RotateMode.LocalAxisAdd)
				return _RotateAdd(transform, endValue, duration);
			Vector3 start = Vector3.zero, change = Vector3.zero;
			return new Tweener(transform, duration, () =>
			{
				start = transform.localRotation.eulerAngles;
				change = _ShortAngles(start, endValue);
			}, t => transform.localRotation = Quaternion.Euler(start + change * t));
		}

		public static Tweener DOAnchorPos(this RectTransform rectTransform, Vector2 endValue, float duration, bool snapping = false)
		{
			Vector2 start = Vector2.zero;
			return new Tweener(rectTransform, duration, () => start = rectTransform.anchoredPosition, t =>
			{
				Vector2 position = start + (endValue - start) * t;
				rectTransform.anchoredPosition = snapping ? new Vector2((float)System.Math.Round(position.x), (float)System.Math.Round(position.y)) : position;
			});
		}

		/// <summary>
		/// Adds byAngles to the local Euler angles. DOTween's LocalAxisAdd turns about the object's
		/// own axes, which can give a different end rotation when more than one axis turns.
		/// </summary>
		static Tweener _RotateAdd(Transform transform, Vector3 byAngles, float duration)
		{
			Vector3 start = Vector3.zero;
			return new Tweener(transform, duration, () => start = transform.localRotation.eulerAngles, t => transform.localRotation = Quaternion.Euler(start + byAngles * t));
		}

		/// <summary>Per axis, the change from one set of angles to another the short way round (-180..180).</summary>
		static Vector3 _ShortAngles(Vector3 from, Vector3 to)
		{
			return new Vector3(_ShortAngle(from.x, to.x), _ShortAngle(from.y, to.y), _ShortAngle(from.z, to.z));
		}

		static float _ShortAngle(float from, float to)
		{
			float change = (to - from) % 360f;
			if (change > 180f) change -= 360f;
			if (change < -180f) change += 360f;
			return change;
		}

		static Vector3 _Snap(Vector3 value, bool snapping)
		{
			return snapping ? new Vector3((float)System.Math.Round(value.x), (float)System.Math.Round(value.y), (float)System.Math.Round(value.z)) : value;
		}
	}
}
