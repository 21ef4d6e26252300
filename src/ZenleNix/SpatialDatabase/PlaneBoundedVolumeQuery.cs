/*
 * Tests bounds against a set of planes for a spatial database query and gathers the accepted
 * objects. Instances are recycled: Obtain reuses a pooled query or makes a new one, then attaches
 * a fresh result list and the planes. Dispose releases the list and returns the query to the pool,
 * so a query must not be used after disposal.
 */
using UnityEngine;
using UnityEngine.Profiling;
using ZenleNix.Core;
using System.Collections.Generic;

namespace ZenleNix.SpatialDatabase {
	/// <summary>
	/// A query for finding objects that are inside, outside, or intersecting the 
	/// frustum (truncated pyramid) produced by a camera's projection matrix.
	/// </summary>
	public class PlaneBoundedVolumeQuery<T> : SpacialDatabaseQuery<T> where T : class {
		/// <summary>
		/// Being static in a generic class, each type argument has its own pool.
		/// </summary>
		static ListEx<object> pool = new ListEx<object>();

		ListEx<T> results;
		Plane[] planes;

		PlaneBoundedVolumeQuery() {
		}

		public static PlaneBoundedVolumeQuery<T> Obtain(Plane[] planes) {
			PlaneBoundedVolumeQuery<T> query = null;

			lock (pool) {
				if (pool.Count > 0) {
					// Only queries of this same type argument are ever added to this pool, so the
					// cast matches.
					query = (PlaneBoundedVolumeQuery<T>)pool.Pop();
				} else {
					query = new PlaneBoundedVolumeQuery<T>();
				}
			}

			query.results = ListEx<T>.Obtain();
			// The array is stored by reference, so later changes to it affect this query.
			query.planes = planes;

			return query;
		}

		public override void Dispose() {
			lock (pool) {
				results.Release();
				results = null;
				pool.Add(this);
			}
		}

		public IList<Plane> Planes {
			get {
				return planes;
			}
		}

		public IList<T> Results {
			get {
				return results;
			}
		}

		public override IntersectionType GetVolumeIntersection( ref Bounds bounds ) {
			// The inside, outside or intersecting decision is made entirely by the shared plane
			// test.
			return IntersectionTests.GetIntersectionType(planes, ref bounds);
		}

		public override void ProcessResult( T result ) {
			results.Add(result);
		}
	}
}
