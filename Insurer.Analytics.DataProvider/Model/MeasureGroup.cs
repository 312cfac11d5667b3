/*
 * Builds an Infragistics base measure group from a name, caption and description.
 */
using Infragistics.Olap.Data;
using Insurer.Analytics.ServiceReferences.SchemaManagerService;

namespace Insurer.Analytics.DataProvider.Model
{
    public class MeasureGroup : Infragistics.Olap.Data.Base.MeasureGroup
    {
        public MeasureGroup(string name, string uniqueName, string caption, string description) : base(name,caption,description)
        {
        }
    }
}
