/*
 * Holds four Vector3 corner points as public fields of a mutable value type, so each assignment
 * copies all four.
 */
using UnityEngine;

namespace Com.LuisPedroFonseca.ProCamera2D
{
	public struct RaycastOrigins
	{
		public Vector3 TopRight;
		public Vector3 TopLeft;
		public Vector3 BottomRight;
		public Vector3 BottomLeft;
	}
}
