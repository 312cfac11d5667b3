/*
 * Holds the databases and cubes of an OLAP schema: the databases are fixed at construction, and
 * the cubes start empty and are added one at a time through AddCube.
 */
using System.Collections.Generic;
using Infragistics.Olap;
using Infragistics.Olap.Data;
using Infragistics.Olap.Data.Xmla;

namespace Insurer.Analytics.DataProvider.Model
{
    public class Schema : ISchema
    {
        readonly IList<ICube> _cubes;
        readonly IList<IDatabase> _databases;

        public Schema(IList<IDatabase> databases)
        {
            _databases = databases;
            _cubes = new List<ICube>();
        }

        public OlapElementCollection<IDatabase> Databases
        {
            get { return new OlapElementCollection<IDatabase>(_databases); }
        }

        public OlapElementCollection<ICube> Cubes
        {
            get { return new OlapElementCollection<ICube>(_cubes); }
        }

        public void AddCube(ICube cube)
        {
            // There is no duplicate check, so adding the same cube twice lists it twice.
            _cubes.Add(cube);
        }
    }
}
