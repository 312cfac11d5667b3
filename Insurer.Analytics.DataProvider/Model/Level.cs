/*
 * Builds an Infragistics base level from a LevelDto and attaches it to the given Hierarchy,
 * passing on its names, description and level number.
 */
using Infragistics.Olap;
using Infragistics.Olap.Data;
using Insurer.Analytics.ServiceReferences.SchemaManagerService;

namespace Insurer.Analytics.DataProvider.Model
{
    public class Level : Infragistics.Olap.Data.Base.Level
    {
        public Level(LevelDto levelDto, Hierarchy parent) : base(levelDto.Name,levelDto.Caption, levelDto.UniqueName, levelDto.Description, levelDto.LevelNumber, parent)
        {
        }
    }
}
