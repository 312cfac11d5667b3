/*
 * Models a measure built either from a MeasureDto with an aggregator or from a name pair, and
 * renders it into a query as its unique name.
 */
using Infragistics.Olap;
using Infragistics.Olap.Data;
using Insurer.Analytics.ServiceReferences.SchemaManagerService;

namespace Insurer.Analytics.DataProvider.Model
{
    public class Measure : Infragistics.Olap.Data.Base.Measure, IQueryRenderer
    {
        public Measure(MeasureDto measureDto, MeasureAggregator aggregator) : base(measureDto.Name, measureDto.UniqueName, measureDto.Caption, measureDto.Description, measureDto.GroupName, aggregator) { }

        /// <summary>
        /// Caption, description and group are left empty, and the aggregator is None.
        /// </summary>
        public Measure(string name, string uniqueName): base(name,uniqueName,"","","",MeasureAggregator.None)
        {
            
        }

        public string Render()
        {
            return UniqueName;
        }
    }
}
