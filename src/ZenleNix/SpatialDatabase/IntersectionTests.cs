using UnityEngine;

namespace ZenleNix.SpatialDatabase {
	public enum IntersectionType {
		Outside,
		Inside,
		Intersects
	}

	public static class IntersectionTests {
		/// <summary>
		/// A box in front of every plane is inside, a box wholly behind any one plane is outside,
		/// anything else intersects.
		/// </summary>
		public static IntersectionType GetIntersectionType( Plane[] planes, ref Bounds bounds ) {
			IntersectionType result = IntersectionType.Inside;
			Vector3 center = bounds.center;
			Vector3 extents = bounds.extents;

			for (int i = 0; i < planes.Length; i++) {
				Vector3 normal = planes[i].normal;
				// The box's half size seen along the plane's normal
				float radius = extents.x * Mathf.Abs(normal.x) + extents.y * Mathf.Abs(normal.y) + extents.z * Mathf.Abs(normal.z);
				float distance = planes[i].GetDistanceToPoint(center);

				if (distance < -radius) {
					return IntersectionType.Outside;
				}
				if (distance < radius) {
					result = IntersectionType.Intersects;
				}
			}
			return result;
		}
	}
}
