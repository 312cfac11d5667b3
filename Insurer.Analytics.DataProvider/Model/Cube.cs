/*
 * Builds an Infragistics base cube from a schema-service CubeDto by passing its name, catalogue
 * name, caption and description straight to the base constructor, with no further setup.
 */
using Insurer.Analytics.ServiceReferences.SchemaManagerService;
using Dimension = Infragistics.Olap.Data.Base.Dimension;
using Hierarchy = Infragistics.Olap.Data.Base.Hierarchy;
using Level = Infragistics.Olap.Data.Base.Level;
using Measure = Infragistics.Olap.Data.Base.Measure;
using MeasureGroup = Infragistics.Olap.Data.Base.MeasureGroup;

namespace Insurer.Analytics.DataProvider.Model
{
    public class Cube : Infragistics.Olap.Data.Base.Cube
    {
        public Cube(CubeDto cubeDto)
            : base(cubeDto.Name, cubeDto.CatalogueName, cubeDto.Caption, cubeDto.Description)
        {

        }
    }
}
