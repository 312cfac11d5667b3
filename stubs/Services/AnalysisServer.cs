// Stand-in for the OLAP analysis server that sits behind the schema manager service: one small
// in-memory cube of insurance policies and claims, with fact rows. Statements are not run by an
// MDX engine: each axis holds the members the statement names on it (less those it names in an
// Except, and with the children of those a DrilldownMember drills), and each cell sums the facts
// of its row, column and slicer members.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Insurer.Analytics.ServiceReferences.SchemaManagerService;

namespace Insurer.Analytics.Services
{
    /// <summary>
    /// Builds a cube of three hierarchies, three measures and eight fact rows in its constructor,
    /// then answers metadata queries (Cube, LevelMembers, Descendants) and statements (Execute)
    /// from those in-memory members and facts. Execute cuts the statement at SELECT, ON COLUMNS, ON
    /// ROWS and FROM, turns each part into members through Named, expands each axis into positions
    /// with Positions, and fills the cells row by row, then column by column, with Sum. A fact
    /// counts toward a cell when it lies under every hierarchy member of the cell's row and column
    /// and under at least one slicer member of each sliced hierarchy.
    /// </summary>
    public class AnalysisServer
    {
        public const string CubeName = "Insurance";

        private static readonly Regex UniqueNamePattern = new Regex(@"\[[^\]]+\](?:\.&?\[[^\]]+\])+");
        private static readonly Regex CalculatedMemberPattern = new Regex(@"MEMBER\s+(\S+?)\s+AS\s+Aggregate\(\{(.*?)\}\)");

        private readonly List<Node> _hierarchies = new List<Node>();
        private readonly Dictionary<string, Node> _members = new Dictionary<string, Node>();
        private readonly List<MeasureDto> _measures = new List<MeasureDto>();
        private readonly List<Fact> _facts = new List<Fact>();
        private readonly CubeDto _cube;

        public AnalysisServer()
        {
            _cube = new CubeDto { Name = CubeName, CatalogueName = "Insurer", Caption = CubeName, Description = "Policies and claims", Dimensions = new ObservableCollection<DimensionDto>(), Measures = new ObservableCollection<MeasureDto>() };
            AddHierarchy("Date", "Time", "Calendar", new[] { "Year", "Quarter" }, "2011/Q1", "2011/Q2", "2012/Q1", "2012/Q2");
            AddHierarchy("Product", "Regular", "Line", new[] { "Line" }, "Motor", "Home");
            AddHierarchy("Region", "Regular", "Region", new[] { "Region" }, "North", "South");
            AddMeasure("Premium", "Sum", "Policies");
            AddMeasure("Policy Count", "Count", "Policies");
            AddMeasure("Claims Paid", "Sum", "Claims");
            AddFact("2011/Q1", "Motor", "North", 1200, 10, 300);
            AddFact("2011/Q1", "Home", "South", 800, 4, 0);
            AddFact("2011/Q2", "Motor", "South", 1500, 12, 450);
            AddFact("2011/Q2", "Home", "North", 900, 5, 120);
            AddFact("2012/Q1", "Motor", "North", 1300, 11, 200);
            AddFact("2012/Q1", "Home", "North", 700, 3, 50);
            AddFact("2012/Q2", "Motor", "South", 1600, 13, 800);
            AddFact("2012/Q2", "Home", "South", 1000, 6, 90);
        }

        public CubeDto Cube
        {
            get { return _cube; }
        }

        public IEnumerable<MemberDto> LevelMembers(string levelUniqueName)
        {
            return _members.Values.Where(m => m.Level == levelUniqueName).Select(m => m.ToDto());
        }

        // The members under the given one at a depth, or its children where the depth is -1.
        public IEnumerable<MemberDto> Descendants(string memberUniqueName, int depth)
        {
            Node parent;
            if (!_members.TryGetValue(memberUniqueName ?? string.Empty, out parent))
                return Enumerable.Empty<MemberDto>();
            return _members.Values.Where(m => depth < 0 ? m.Parent == parent : m.Depth == depth && m.IsWithin(parent)).Select(m => m.ToDto());
        }

        public GridDataDto Execute(string statement)
        {
            int select = statement.IndexOf("SELECT ");
            int from = statement.IndexOf(" FROM [", select);
            if (select < 0 || from < 0 || !statement.Substring(from + 7).StartsWith(CubeName + "]"))
                throw new System.ArgumentException("The statement does not read the cube " + CubeName + ".");

            var calculated = new Dictionary<string, List<Node>>();
            // Calculated members declared as WITH MEMBER ... AS Aggregate({...}) are resolved only
            // in the part after FROM; named on an axis they are skipped, unlike an MDX engine,
            // which accepts them on axes too.
            foreach (Match match in CalculatedMemberPattern.Matches(statement.Substring(0, select)))
                calculated[match.Groups[1].Value] = Named(match.Groups[2].Value, null);

            string axes = statement.Substring(select + 7, from - select - 7);
            string[] parts = axes.Split(new[] { " ON COLUMNS", " ON ROWS" }, System.StringSplitOptions.None);
            List<List<Node>> columns = Positions(Named(parts[0], null));
            List<List<Node>> rows = parts.Length > 2 ? Positions(Named(parts[1], null)) : null;
            List<Node> slicer = Named(statement.Substring(from), calculated);

            var grid = new GridDataDto { Axes = new ObservableCollection<AxisDataDto> { ToAxis(columns) }, Cells = new ObservableCollection<CellDataDto>() };
            if (rows != null)
                grid.Axes.Add(ToAxis(rows));
            foreach (List<Node> row in rows ?? new List<List<Node>> { new List<Node>() })
            {
                foreach (List<Node> column in columns)
                {
                    double value = Sum(row.Concat(column).ToList(), slicer);
                    grid.Cells.Add(new CellDataDto { Value = value, FormattedValue = value.ToString("N0", CultureInfo.InvariantCulture) });
                }
            }
            return grid;
        }

        private double Sum(List<Node> coordinates, List<Node> slicer)
        {
            Node measure = coordinates.Concat(slicer).FirstOrDefault(m => m.Hierarchy == null) ?? _members["[Measures].[" + _measures[0].Name + "]"];
            var groups = slicer.Where(m => m.Hierarchy != null).GroupBy(m => m.Hierarchy).ToList();
            // Every measure is summed from the stored fact values, the Count measure included, so
            // its stored numbers are added together rather than fact rows being counted as an
            // Analysis Services Count aggregator would.
            return _facts.Where(f => coordinates.All(m => m.Hierarchy == null || f.IsWithin(m)) && groups.All(g => g.Any(f.IsWithin)))
                         .Sum(f => f.Values[measure.Name]);
        }

        // Every member the text names, in order, once each; an Except(set, {members}) drops the
        // members of its second part, and a DrilldownMember(set, {members}, ...) follows each
        // member of its second part by its children. Calculated members stand for the members
        // they aggregate.
        private List<Node> Named(string text, Dictionary<string, List<Node>> calculated)
        {
            List<string> excluded = Arguments(text, "Except").SelectMany(UniqueNames).ToList();
            List<string> drilled = Arguments(text, "DrilldownMember").SelectMany(UniqueNames).ToList();
            var named = new List<Node>();
            foreach (string name in UniqueNames(text))
            {
                Node node;
                List<Node> aggregated;
                if (_members.TryGetValue(name, out node))
                    aggregated = new List<Node> { node };
                else if (calculated == null || !calculated.TryGetValue(name, out aggregated))
                    continue;
                aggregated.ForEach(m => Add(named, m, excluded, drilled));
            }
            return named;
        }

        private void Add(List<Node> named, Node node, List<string> excluded, List<string> drilled)
        {
            if (named.Contains(node) || excluded.Contains(node.UniqueName))
                return;
            named.Add(node);
            if (drilled.Contains(node.UniqueName))
                foreach (Node child in _members.Values.Where(m => m.Parent == node).ToList())
                    Add(named, child, excluded, drilled);
        }

        private static IEnumerable<string> UniqueNames(string text)
        {
            return UniqueNamePattern.Matches(text).Cast<Match>().Select(m => m.Value);
        }

        // The second argument of each call of the function in the text.
        private static IEnumerable<string> Arguments(string text, string function)
        {
            for (int start = text.IndexOf(function + "("); start >= 0; start = text.IndexOf(function + "(", start + 1))
            {
                int depth = 1, comma = -1, i = start + function.Length + 1;
                for (; i < text.Length && depth > 0; i++)
                {
                    if (text[i] == '(' || text[i] == '{') depth++;
                    else if (text[i] == ')' || text[i] == '}') depth--;
                    else if (text[i] == ',' && depth == 1)
                    {
                        if (comma > 0)
                            break;
                        comma = i;
                    }
                }
                if (comma > 0)
                    yield return text.Substring(comma, i - comma);
            }
        }

        // One position for each combination of the named members, one member per hierarchy.
        private static List<List<Node>> Positions(List<Node> named)
        {
            var positions = new List<List<Node>> { new List<Node>() };
            if (named.Count == 0)
                return new List<List<Node>>();
            foreach (var hierarchy in named.GroupBy(m => m.Hierarchy))
                positions = positions.SelectMany(p => hierarchy.Select(m => p.Concat(new[] { m }).ToList())).ToList();
            return positions;
        }

        private static AxisDataDto ToAxis(List<List<Node>> positions)
        {
            var axis = new AxisDataDto { Positions = new ObservableCollection<PositionDataDto>() };
            List<Node> previous = null;
            foreach (List<Node> position in positions)
            {
                var members = new ObservableCollection<MemberDto>();
                for (int i = 0; i < position.Count; i++)
                {
                    MemberDto member = position[i].ToDto();
                    member.DrilledDown = positions.Any(p => p[i].Parent == position[i]);
                    member.ParentSameAsPrevious = previous != null && previous[i].Parent == position[i].Parent;
                    members.Add(member);
                }
                axis.Positions.Add(new PositionDataDto { Members = members });
                previous = position;
            }
            return axis;
        }

        private void AddHierarchy(string dimension, string dimensionType, string name, string[] levels, params string[] paths)
        {
            string uniqueName = "[" + dimension + "].[" + name + "]";
            var all = new Node { Name = "All", UniqueName = uniqueName + ".[All]", Level = uniqueName + ".[(All)]" };
            all.Hierarchy = all;
            _hierarchies.Add(all);
            _members.Add(all.UniqueName, all);

            var levelDtos = new ObservableCollection<LevelDto> { new LevelDto { Name = "(All)", Caption = "(All)", UniqueName = all.Level, LevelNumber = 0 } };
            for (int i = 0; i < levels.Length; i++)
                levelDtos.Add(new LevelDto { Name = levels[i], Caption = levels[i], UniqueName = uniqueName + ".[" + levels[i] + "]", LevelNumber = i + 1 });

            foreach (string path in paths)
            {
                Node parent = all;
                string[] keys = path.Split('/');
                for (int depth = 1; depth <= keys.Length; depth++)
                {
                    string memberName = uniqueName + ".&[" + string.Join("-", keys.Take(depth)) + "]";
                    Node node;
                    if (!_members.TryGetValue(memberName, out node))
                    {
                        node = new Node { Name = keys[depth - 1], UniqueName = memberName, Level = levelDtos[depth].UniqueName, Depth = depth, Parent = parent, Hierarchy = all };
                        _members.Add(memberName, node);
                        parent.ChildCount++;
                    }
                    parent = node;
                }
            }

            var hierarchy = new HierarchyDto { Name = name, Caption = name, UniqueName = uniqueName, DefaultMember = all.UniqueName, AllMember = all.UniqueName, Levels = levelDtos };
            _cube.Dimensions.Add(new DimensionDto { Name = dimension, Caption = dimension, UniqueName = "[" + dimension + "]", DimensionType = dimensionType, Hierarchies = new ObservableCollection<HierarchyDto> { hierarchy } });
        }

        private void AddMeasure(string name, string aggregator, string group)
        {
            var measure = new MeasureDto { Name = name, Caption = name, UniqueName = "[Measures].[" + name + "]", Aggregator = aggregator, GroupName = group };
            _measures.Add(measure);
            _cube.Measures.Add(measure);
            _members.Add(measure.UniqueName, new Node { Name = name, UniqueName = measure.UniqueName, Level = "[Measures].[MeasuresLevel]" });
        }

        private void AddFact(string date, string line, string region, params double[] values)
        {
            var fact = new Fact();
            string[] paths = { date, line, region };
            for (int i = 0; i < paths.Length; i++)
                fact.Members.Add(_members[_hierarchies[i].UniqueName.Replace("[All]", "&[" + paths[i].Replace('/', '-') + "]")]);
            for (int i = 0; i < values.Length; i++)
                fact.Values[_measures[i].Name] = values[i];
            _facts.Add(fact);
        }

        private class Node
        {
            public string Name;
            public string UniqueName;
            public string Level;
            public int Depth;
            public int ChildCount;
            public Node Parent;
            public Node Hierarchy;

            public bool IsWithin(Node ancestor)
            {
                for (Node node = this; node != null; node = node.Parent)
                    if (node == ancestor)
                        return true;
                return false;
            }

            public MemberDto ToDto()
            {
                return new MemberDto
                {
                    Name = Name, UniqueName = UniqueName, Caption = Name, LevelName = Level, LevelDepth = Depth,
                    ParentUniqueName = Parent == null ? null : Parent.UniqueName, ChildCount = ChildCount
                };
            }
        }

        private class Fact
        {
            public readonly List<Node> Members = new List<Node>();
            public readonly Dictionary<string, double> Values = new Dictionary<string, double>();

            public bool IsWithin(Node member)
            {
                return Members.Any(m => m.IsWithin(member));
            }
        }
    }
}
