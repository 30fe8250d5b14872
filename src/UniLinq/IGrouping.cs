/*
 * A key plus the elements grouped under it, enumerable both generically and non-generically.
 */
using System.Collections.Generic;

namespace UniLinq
{
	public interface IGrouping<TKey, TElement> : System.Collections.IEnumerable, System.Collections.Generic.IEnumerable<TElement>
	{
		TKey Key { get; }
	}

}
