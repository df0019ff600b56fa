using System.Collections;
using System.Collections.Generic;

namespace PrilaVia.Data.Util
{
	/// <summary>
	/// Presents the elements of a list (an array of data objects) as elements of T.
	/// </summary>
	public class ListAdapter<T> : IEnumerable<T>
	{
		private readonly IEnumerable source;

		/// <summary>Wraps the source; null counts as empty.</summary>
		public ListAdapter(IEnumerable source)
		{
			this.source = source ?? new object[0];
		}

		/// <summary>The source's elements, each as T.</summary>
		public IEnumerator<T> GetEnumerator()
		{
			foreach (object item in this.source)
				yield return (T)item;
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return this.GetEnumerator();
		}
	}
}
