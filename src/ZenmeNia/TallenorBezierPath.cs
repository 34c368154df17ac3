using UnityEngine;

namespace ZenmeNia
{
	/// <summary>
	/// A smooth path through a row of points: one cubic Bézier piece between each two neighbours,
	/// its handles set by the points on either side (Catmull-Rom), so the path passes through every
	/// point. The row is extended past both ends so the path starts and ends on them.
	/// </summary>
	public static class TallenorBezierPath
	{
		/// <summary>
		/// The point at pT along the path, 0 at the first point and 1 at the last; the pieces share
		/// pT evenly.
		/// </summary>
		public static Vector3 InterpPoint(Vector3[] pPoints, float pT)
		{
			if (pPoints.Length == 1) {
				return pPoints [0];
			}
			int _count = pPoints.Length;
			Vector3[] _points = new Vector3[_count + 2];
			System.Array.Copy (pPoints, 0, _points, 1, _count);
			_points [0] = pPoints [0] + (pPoints [0] - pPoints [1]);
			_points [_count + 1] = pPoints [_count - 1] + (pPoints [_count - 1] - pPoints [_count - 2]);

			int _pieces = _count - 1;
			int _piece = Mathf.Min (Mathf.FloorToInt (Mathf.Clamp01 (pT) * _pieces), _pieces - 1);
			float _u = Mathf.Clamp01 (pT) * _pieces - _piece;
			Vector3 _a = _points [_piece];
			Vector3 _b = _points [_piece + 1];
			Vector3 _c = _points [_piece + 2];
			Vector3 _d = _points [_piece + 3];
			return 0.5f * ((-1f * _a + 3f * _b - 3f * _c + _d) * (_u * _u * _u)
				+ (2f * _a - 5f * _b + 4f * _c - _d) * (_u * _u)
				+ (_c - _a) * _u
				+ 2f * _b);
		}
	}
}
