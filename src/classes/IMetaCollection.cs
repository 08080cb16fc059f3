using System.Collections;
using System.Collections.Generic;

namespace Facilities.classes
{
	/// <summary>
	/// Each enumerated item is one IList&lt;T&gt;; Count is long so totals beyond int range fit.
	/// </summary>
	internal interface IMetaCollection<T> : IEnumerable<IList<T>>, IEnumerable
	{
		/// <summary>
		/// Gets the count.
		/// </summary>
		/// <value>The count.</value>
		long Count { get; }

		/// <summary>
		/// Gets the type.
		/// </summary>
		/// <value>The type.</value>
		GenerateOption Type { get; }

		/// <summary>
		/// Gets the upper index.
		/// </summary>
		/// <value>The upper index.</value>
		int UpperIndex { get; }

		/// <summary>
		/// Gets the lower index.
		/// </summary>
		/// <value>The lower index.</value>
		int LowerIndex { get; }
	}
}
