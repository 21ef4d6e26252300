using System.Collections.Generic;

namespace ZenleNix.Core {
	/// <summary>
	/// A list that can be pooled: Obtain takes an empty one from the pool of its type, Release
	/// clears it and gives it back.
	/// </summary>
	public class ListEx<T> : List<T> {
		static readonly Stack<ListEx<T>> pool = new Stack<ListEx<T>>();

		public static ListEx<T> Obtain() {
			lock (pool) {
				return pool.Count > 0 ? pool.Pop() : new ListEx<T>();
			}
		}

		public void Release() {
			Clear();
			lock (pool) {
				pool.Push(this);
			}
		}

		/// <summary>
		/// Removes and returns the last element.
		/// </summary>
		public T Pop() {
			T last = this[Count - 1];
			RemoveAt(Count - 1);
			return last;
		}
	}
}
