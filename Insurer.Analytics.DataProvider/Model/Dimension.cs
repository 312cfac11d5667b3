using Infragistics.Olap;
using Infragistics.Olap.Data.Xmla.SqlAnalysisServices2008;
using Insurer.Analytics.ServiceReferences.SchemaManagerService;
using System;

namespace Insurer.Analytics.DataProvider.Model
{
    public class Dimension : Infragistics.Olap.Data.Base.Dimension
    {
        public Dimension(DimensionDto dimensionDto):base(dimensionDto.Name,dimensionDto.UniqueName,dimensionDto.Caption,dimensionDto.Description)
        {
            // Matching ignores case; an unknown or null type name makes Enum.Parse throw, failing
            // construction.
            DimensionType = (DimensionType)Enum.Parse(typeof (DimensionType),dimensionDto.DimensionType,true);
        }



        /// <summary>
        /// Hides the base DimensionType but keeps its value there, so code typed as the base type
        /// sees the parsed type.
        /// </summary>
        protected new DimensionType DimensionType { get { return base.DimensionType; } set { base.DimensionType = value; } }
    }
}
