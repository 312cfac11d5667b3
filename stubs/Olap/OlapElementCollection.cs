// Stand-in for the OLAP model library's element collection: a read-only view over a list of
// model elements, indexed by position or by name.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Infragistics.Olap.Data;

namespace Infragistics.Olap
{
	/// <summary>
	/// A read-only view over a list of OLAP elements; it follows later changes of the list.
	/// </summary>
	public class OlapElementCollection<T> : ReadOnlyCollection<T> where T : IOlapElement
	{
		public OlapElementCollection(IList<T> list)
			: base(list)
		{
		}

		/// <summary>
		/// Gets the element with the given unique name or name, or null when there is none.
		/// </summary>
		public T this[string name]
		{
			get { return this.FirstOrDefault(e => e.UniqueName == name || e.Name == name); }
		}
	}
}
