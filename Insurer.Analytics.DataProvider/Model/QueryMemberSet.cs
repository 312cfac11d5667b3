/*
 * Model-namespace member set that passes tuples, excluded members and the parent-in-front flag
 * unchanged to the library base class.
 */
using Infragistics.Olap;
using Infragistics.Olap.Data;

namespace Insurer.Analytics.DataProvider.Model
{
	public class QueryMemberSet : Infragistics.Olap.Data.Base.QueryMemberSet
	{
		public QueryMemberSet( System.Collections.ObjectModel.ReadOnlyCollection<ITuple> tuples, OlapElementCollection<IMember> exceptMembers, bool parentInFront )
			: base( tuples, exceptMembers, parentInFront )
		{
		}
	}
}
