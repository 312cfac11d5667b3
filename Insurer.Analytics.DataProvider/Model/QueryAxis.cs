/*
 * Exposes the library's base query axis, built from sets and tuples, as the provider's model type.
 */
using System.Collections.ObjectModel;
using Infragistics.Olap.Data;

namespace Insurer.Analytics.DataProvider.Model
{
	public class QueryAxis : Infragistics.Olap.Data.Base.QueryAxis
	{
		public QueryAxis( ReadOnlyCollection<IQuerySet> sets, ReadOnlyCollection<ITuple> tuples )
			: base( sets, tuples )
		{
		}
	}
}
