using System;
using UnityEngine;

namespace ZenleNix.SpatialDatabase {
	/// <summary>
	/// A query over the objects of a spatial database: the database asks how the volume meets each
	/// object's bounds and hands on the objects it keeps.
	/// </summary>
	public abstract class SpacialDatabaseQuery<T> : IDisposable {
		public abstract void Dispose();

		public abstract IntersectionType GetVolumeIntersection( ref Bounds bounds );

		public abstract void ProcessResult( T result );
	}
}
