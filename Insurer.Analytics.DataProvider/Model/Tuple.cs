/*
 * Builds an Infragistics base tuple from the given member collection, adding nothing further.
 */
using Infragistics.Olap;
using Infragistics.Olap.Data;

namespace Insurer.Analytics.DataProvider.Model
{
    public class Tuple : Infragistics.Olap.Data.Base.Tuple
    {
        public Tuple(OlapElementCollection<IMember> members) : base(members)
        {
        }
    }
}
