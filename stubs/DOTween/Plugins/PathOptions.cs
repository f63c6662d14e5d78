// Stand-in for DOTween (DG.Tweening.Plugins.Options): the path of a path tween; not the real library.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening.Plugins.Options
{
	/// <summary>A path through waypoints, sampled into short straight pieces so it is followed at an even speed.</summary>
	public class PathOptions
	{
		readonly List<Vector3> _points = new List<Vector3>();
		readonly List<float> _lengths = new List<float>();

		/// <summary>waypoints include the start; CatmullRom curves through them, with resolution pieces per segment.</summary>
		public PathOptions(IList<Vector3> waypoints, PathType type, int resolution)
		{
			int steps = type == PathType.CatmullRom ? System.Math.Max(1, resolution) : 1;
			_Add(waypoints[0]);
			for (int i = 0; i + 1 < waypoints.Count; i++)
			{
				Vector3 p0 = waypoints[System.Math.Max(0, i - 1)], p1 = waypoints[i], p2 = waypoints[i + 1];
				Vector3 p3 = waypoints[System.Math.Min(waypoints.Count - 1, i + 2)];
				for (int s = 1; s <= steps; s++)
				{
					float t = (float)s / steps, t2 = t * t, t3 = t2 * t;
					_Add((p1 * 2f + (p2 - p0) * t + (p0 * 2f - p1 * 5f + p2 * 4f - p3) * t2 + (p1 * 3f - p0 - p2 * 3f + p3) * t3) * 0.5f);
				}
			}
		}

		/// <summary>The point at a share (0..1) of the path's length.</summary>
		public Vector3 Evaluate(float share)
		{
			float total = _lengths[_lengths.Count - 1];
			if (total <= 0f || share <= 0f)
				return _points[0];
			float distance = share * total;
			for (int i = 1; i < _points.Count; i++)
			{
				if (distance <= _lengths[i] || i == _points.Count - 1)
				{
					float piece = _lengths[i] - _lengths[i - 1];
					float f = piece <= 0f ? 1f : (distance - _lengths[i - 1]) / piece;
					return _points[i - 1] + (_points[i] - _points[i - 1]) * f;
				}
			}
			return _points[_points.Count - 1];
		}

		void _Add(Vector3 point)
		{
			float length = _points.Count == 0 ? 0f : _lengths[_lengths.Count - 1] + (point - _points[_points.Count - 1]).magnitude;
			_points.Add(point);
			_lengths.Add(length);
		}
	}
}
