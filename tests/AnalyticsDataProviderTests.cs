using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using Infragistics.Olap;
using Infragistics.Olap.Data;
using Insurer.Analytics.DataProvider.DataProvider;
using Insurer.Analytics.ServiceReferences.SchemaManagerService;
using Xunit;
using static Insurer.Analytics.Tests.StandInServices;
using Database = Insurer.Analytics.DataProvider.Model.Database;
using ExecuteCommandCompletedEventArgs = Infragistics.Olap.ExecuteCommandCompletedEventArgs;

namespace Insurer.Analytics.Tests
{
    /// <summary>
    /// xUnit constructs this class again for every test while the StandInServices fixture is
    /// shared, so provider state never carries from one test to the next.
    /// </summary>
    public class AnalyticsDataProviderTests : IClassFixture<StandInServices>
    {
        private readonly StandInServices _services;
        private readonly AnalyticsConnectionSettings _settings;
        private readonly AnalyticsDataProvider _provider;
        /// <summary>
        /// Stays null until LoadCube or a test loads the schema; Execute and every LoadCubesAsync
        /// call read Databases[0] from it.
        /// </summary>
        private ISchema _schema;

        public AnalyticsDataProviderTests(StandInServices services)
        {
            _services = services;
            _settings = new AnalyticsConnectionSettings(services.SchemaManagerClient());
            _provider = new AnalyticsDataProvider(new AnalyticsConnection(_settings));
        }

        /// <summary>The schema, the cubes of its first database, and the cube's metadata.</summary>
        private ICube LoadCube()
        {
            // The schema must be complete before the cubes of its first database can be asked for;
            // Single fails the test unless that database holds exactly one cube.
            _schema = Completed<LoadSchemaCompletedEventArgs>(h => _provider.LoadSchemaCompleted += h, _provider.LoadSchemaAsync).Result;
            ICube cube = Completed<LoadCubesCompletedEventArgs>(h => _provider.LoadCubesCompleted += h, () => _provider.LoadCubesAsync(_schema.Databases[0].Name)).Result.Cubes.Single();
            // These three loads are started but not waited on here, yet the tests read
            // cube.Dimensions, cube.Measures and cube.MeasureGroups right after the return.
            _provider.LoadDimensionsAsync(cube);
            _provider.LoadMeasuresAsync(cube);
            _provider.LoadMeasureGroupsAsync(cube);
            return cube;
        }

        private void LoadMembers(Action start)
        {
            // A completion that carries an error fails the test here, at the load, rather than
            // later at an emptier member list.
            Assert.Null(Completed<AsyncCompletedEventArgs>(h => _provider.LoadMembersCompleted += h, start).Error);
        }

        private FilterViewModelBase Filter(ICube cube, string dimension)
        {
            // Uses the first hierarchy of the named dimension, e.g. "[Date]" gives
            // [Date].[Calendar], and waits until its top filter members are loaded.
            var filter = new FilterViewModelBase(_provider, cube, cube.Dimensions[dimension].Hierarchies[0], false);
            Completed<AsyncCompletedEventArgs>(h => filter.LoadFilterMembersCompleted += h, filter.LoadFilterMembersAsync);
            return filter;
        }

        private static IFilterMember Expand(IFilterMember member)
        {
            // Setting IsExpanded is the start action and the member's own filter view model
            // signals completion. The member is returned so that calls chain, as in
            // Expand(x).FilterMembers[1].
            Completed<AsyncCompletedEventArgs>(h => member.FilterViewModel.LoadFilterMembersCompleted += h, () => member.IsExpanded = true);
            return member;
        }

        private IMeasureViewModel Measure(ICube cube, string name)
        {
            // Builds the measure's unique name, e.g. "Claims Paid" becomes "[Measures].[Claims
            // Paid]".
            return new BaseMeasureViewModel(null, _provider, cube, cube.Measures["[Measures].[" + name + "]"]);
        }

        private static List<IAreaItemViewModel> Items(params IAreaItemViewModel[] items)
        {
            // Items() with no arguments gives the empty list that CreateQuery takes for an area
            // with nothing in it.
            return items.ToList();
        }

        private IResult Execute(IQuery query, AnalyticsCommand command = null)
        {
            // Without a command given, a new one is made on the first database with the shared
            // settings, so _schema must already be loaded.
            command = command ?? new AnalyticsCommand((Database)_schema.Databases[0], _settings);
            return Completed<ExecuteCommandCompletedEventArgs>(h => command.ExecuteCommandCompleted += h, () => command.ExecuteCommandAsync(query)).Result;
        }

        private static IEnumerable<string> Names(IResultAxis axis)
        {
            // A tuple's member names are joined with "*", e.g. a tuple of All and All reads
            // "All*All".
            return axis.Tuples.Select(t => string.Join("*", t.Members.Select(m => m.Name)));
        }

        /// <summary>An axis of one member set that holds the given tuples.</summary>
        private static IQueryAxis Axis(params IMember[][] tuples)
        {
            // Each array becomes one tuple, and all tuples go into a single member set, so
            // Axis(new[] { a }, new[] { b }) is one set of two one-member tuples.
            var set = new DataProvider.Model.QueryMemberSet(new ReadOnlyCollection<ITuple>(tuples.Select(t => (ITuple)new DataProvider.Model.Tuple(new OlapElementCollection<IMember>(t))).ToList()),
                                                            new OlapElementCollection<IMember>(new List<IMember>()), true);
            return new DataProvider.Model.QueryAxis(new ReadOnlyCollection<IQuerySet>(new List<IQuerySet> { set }), null);
        }

        private static T Take<T>(BlockingCollection<T> items)
        {
            T item;
            // The 30-second limit turns a reply that never comes into a TimeoutException instead
            // of a hung test.
            if (!items.TryTake(out item, TimeSpan.FromSeconds(30)))
                throw new TimeoutException();
            return item;
        }

        /// <summary>
        /// Exists only to reach the static GenerateCommand of AnalyticsCommand; the private
        /// constructor is never called, and only Of is used.
        /// </summary>
        private class Statement : AnalyticsCommand
        {
            private Statement() : base(null)
            {
            }

            public static string Of(IQuery query)
            {
                return GenerateCommand(query);
            }
        }

        [Fact]
        public void SchemaOfTheRegisteredServersLoadsIntoThePivotModel()
        {
            ICube cube = LoadCube();

            Assert.Equal(new[] { "Insurer" }, _schema.Databases.Select(d => d.Name));
            Assert.Equal("Insurance", cube.Name);
            // An unknown database name fails at once with ArgumentException instead of through the
            // completion event.
            Assert.Throws<ArgumentException>(() => _provider.LoadCubesAsync("Unknown"));
            Assert.Equal(new[] { "Date", "Product", "Region" }, cube.Dimensions.Select(d => d.Name));
            IHierarchy calendar = cube.Dimensions["[Date]"].Hierarchies.Single();
            Assert.Equal("[Date].[Calendar]", calendar.UniqueName);
            Assert.Equal(new[] { "(All)", "Year", "Quarter" }, calendar.Levels.Select(l => l.Name));
            Assert.Equal(new[] { 0, 1, 2 }, calendar.Levels.Select(l => l.Depth));
            // The aggregators are read in measure order: Premium sums, the policy measure counts,
            // Claims Paid sums.
            Assert.Equal(new[] { "Sum", "Count", "Sum" }, cube.Measures.Select(m => m.Aggregator.ToString()));
            Assert.Equal(new[] { "All", "Policies", "Claims" }, cube.MeasureGroups.Select(g => g.Name));
        }

        [Fact]
        public void MembersOfALevelChildrenOfAMemberAndFilterMembersLoad()
        {
            ICube cube = LoadCube();
            ILevel[] levels = cube.Dimensions["[Date]"].Hierarchies[0].Levels.ToArray();

            LoadMembers(() => _provider.LoadMembersAsync(cube, levels[1]));
            Assert.Equal(new[] { "2011", "2012" }, levels[1].Members.Select(m => m.Name));

            // Index 1 is 2012, so its children are the 2012 quarters, and each of them must point
            // at the very Quarter level object of the hierarchy.
            IMember year = levels[1].Members[1];
            LoadMembers(() => _provider.LoadMembersAsync(cube, year));
            Assert.Equal(new[] { "[Date].[Calendar].&[2012-Q1]", "[Date].[Calendar].&[2012-Q2]" }, year.Members.Select(m => m.UniqueName));
            Assert.All(year.Members, m => Assert.Same(levels[2], m.ParentLevel));

            // The Date filter shows a single top member, All; loading through it fills All's
            // member children with the two years.
            IFilterMember all = Filter(cube, "[Date]").FilterMembers.Single();
            LoadMembers(() => _provider.LoadMembersAsync(cube, all));
            Assert.Equal(new[] { "2011", "2012" }, all.Member.Members.Select(m => m.Name));
        }

        [Fact]
        public void LayoutBecomesAStatementAndTheReplyAResult()
        {
            ICube cube = LoadCube();
            FilterViewModelBase product = Filter(cube, "[Product]");
            Expand(product.FilterMembers[0]);

            IQuery query = AnalyticsDataProvider.CreateQuery(Items(), Items(product), Items(), Items(Measure(cube, "Premium")), cube);

            // One measure goes to the slicer; a lone row axis is sent on columns; a drilled member drills down.
            string statement = Statement.Of(query);
            // The product filter holds All drilled to its lines, so DrilldownMember lists All as
            // both the set and the members to drill.
            Assert.StartsWith("SELECT  NON EMPTY (Hierarchize(VisualTotals(Hierarchize(AddCalculatedMembers({DrilldownMember({[Product].[Line].[All]},{[Product].[Line].[All]},RECURSIVE)}))),POST))", statement);
            Assert.EndsWith(" ON COLUMNS  FROM [Insurance] WHERE ((({[Measures].[Premium]})))", statement);

            IResult result = Execute(query);
            Assert.Equal(new[] { "All", "Motor", "Home" }, Names(result.RowAxis));
            // All's 9000 is Motor's 5600 plus Home's 3400, in the row order of the axis.
            Assert.Equal(new object[] { 9000d, 5600d, 3400d }, result.Cells.Cast<ICell>().Select(c => c.Value));
        }

        [Fact]
        public void MeasureSetsExceptsAggregatedSlicersAndHierarchyOrigins()
        {
            ICube cube = LoadCube();
            FilterViewModelBase product = Filter(cube, "[Product]"), region = Filter(cube, "[Region]"), date = Filter(cube, "[Date]");
            // Index 1 of the expanded lines is Home, and deselecting it is what produces the
            // Except(..., {[Product].[Line].&[Home]}) below.
            Expand(product.FilterMembers[0]).FilterMembers[1].IsSelected = false;
            IFilterMember allDates = Expand(date.FilterMembers[0]);
            // Deselecting 2011 and expanding 2012 leaves 2012 and its quarters, so the Date filter
            // becomes the aggregated Set0_1 member in the WHERE clause.
            allDates.FilterMembers[0].IsSelected = false;
            Expand(allDates.FilterMembers[1]);
            IMeasureViewModel[] measures = { Measure(cube, "Premium"), Measure(cube, "Claims Paid") };

            // The lists are, in order, the filters (here Date, which ends up in WHERE), the rows,
            // the columns (here the measure list) and the measures.
            IQuery query = AnalyticsDataProvider.CreateQuery(Items(date), Items(product, region), Items(new MeasureListViewModel(measures.Select(m => m.Measure).ToList())), Items(measures), cube);

            string statement = Statement.Of(query);
            Assert.StartsWith("WITH MEMBER [Date].[Calendar].[Set0_1] AS Aggregate({[Date].[Calendar].&[2012],[Date].[Calendar].&[2012-Q1],[Date].[Calendar].&[2012-Q2]})" +
                              "SELECT (VisualTotals(Hierarchize({[Measures].[Premium],[Measures].[Claims Paid]}))) ", statement);
            Assert.Contains(" NON EMPTY CrossJoin(Hierarchize(VisualTotals(Hierarchize(Except(AddCalculatedMembers({DrilldownMember({[Product].[Line].[All]},{[Product].[Line].[All]},RECURSIVE)}),{[Product].[Line].&[Home]})))", statement);
            Assert.EndsWith(" WHERE ((([Date].[Calendar].[Set0_1])))", statement);

            IResult result = Execute(query);
            Assert.Equal(new[] { "Premium", "Claims Paid" }, Names(result.ColumnAxis));
            Assert.Equal(new[] { "All*All", "Motor*All" }, Names(result.RowAxis));
            Assert.Equal(new[] { 2, 3 }, result.RowAxis.HierarchyOrigins);
            // Read row by row: All has 4600 premium and 1140 claims paid, Motor has 2900 and 1000,
            // all for 2012 alone.
            Assert.Equal(new object[] { 4600d, 1140d, 2900d, 1000d }, result.Cells.Cast<ICell>().Select(c => c.Value));
        }

        [Fact]
        public void AReplyToAnOlderStatementIsIgnored()
        {
            ICube cube = LoadCube();
            FilterViewModelBase product = Filter(cube, "[Product]");
            // The older query is made before the product filter is expanded, so if its reply were
            // taken, the rows would be only "All".
            IQuery older = AnalyticsDataProvider.CreateQuery(Items(), Items(product), Items(), Items(Measure(cube, "Premium")), cube);
            Expand(product.FilterMembers[0]);
            IQuery newer = AnalyticsDataProvider.CreateQuery(Items(), Items(product), Items(), Items(Measure(cube, "Premium")), cube);

            // Assigning ExecuteCommandCompleted in the initializer replaces the handler, so the
            // older reply is dropped, and the test waits only on the newer command.
            var olderCommand = new AnalyticsCommand((Database)_schema.Databases[0], _settings) { ExecuteCommandCompleted = (s, e) => { } };
            olderCommand.ExecuteCommandAsync(older);
            IResult result = Execute(newer);

            Assert.Equal(new[] { "All", "Motor", "Home" }, Names(result.RowAxis));
        }

        [Fact]
        public void ADimensionKeepsItsType()
        {
            Assert.Equal(DimensionType.Time, LoadCube().Dimensions["[Date]"].DimensionType);
        }

        [Fact]
        public void CubesLoadedAgainAreNotAddedTwice()
        {
            LoadCube();

            ISchema schema = Completed<LoadCubesCompletedEventArgs>(h => _provider.LoadCubesCompleted += h, () => _provider.LoadCubesAsync(_schema.Databases[0].Name)).Result;
            Assert.Equal(new[] { "Insurance" }, schema.Cubes.Select(c => c.Name));
        }

        [Fact]
        public void AFailedServerListIsTheSchemaLoadsError()
        {
            var provider = new AnalyticsDataProvider(new AnalyticsConnection(new AnalyticsConnectionSettings(new SchemaManagerServiceClient("BasicHttpBinding_ISchemaManagerService", _services.Address("NoSuchService")))));

            Assert.NotNull(Completed<LoadSchemaCompletedEventArgs>(h => provider.LoadSchemaCompleted += h, provider.LoadSchemaAsync).Error);
        }

        [Fact]
        public void AFailedCubeLoadIsTheCubeLoadsError()
        {
            _schema = Completed<LoadSchemaCompletedEventArgs>(h => _provider.LoadSchemaCompleted += h, _provider.LoadSchemaAsync).Result;
            // The server refuses a registration it does not hold.
            ((Database)_schema.Databases[0]).ServerRegistration.Name = "Unregistered";

            Assert.NotNull(Completed<LoadCubesCompletedEventArgs>(h => _provider.LoadCubesCompleted += h, () => _provider.LoadCubesAsync(_schema.Databases[0].Name)).Error);
        }

        [Fact]
        public void ACommandRunsAgainAfterACancel()
        {
            ICube cube = LoadCube();
            IQuery query = AnalyticsDataProvider.CreateQuery(Items(), Items(Filter(cube, "[Product]")), Items(), Items(Measure(cube, "Premium")), cube);
            var command = new AnalyticsCommand((Database)_schema.Databases[0], _settings);
            // Cancelling before anything has run must not stop the next run; with the product
            // filter unexpanded, the row axis is just All.
            command.ExecuteCommandCancelAsync();

            Assert.Equal(new[] { "All" }, Names(Execute(query, command).RowAxis));
        }

        [Fact]
        public void TheSameStatementRunTwiceCompletesOnceForEachReply()
        {
            ICube cube = LoadCube();
            IQuery query = AnalyticsDataProvider.CreateQuery(Items(), Items(Filter(cube, "[Product]")), Items(), Items(Measure(cube, "Premium")), cube);
            // The service's handler stores the reply in a thread-local slot, and the command's
            // handler reads it back on the same thread.
            var reply = new ThreadLocal<object>();
            _settings.SchemaManagerService.ExecuteCommandCompleted += (s, e) => reply.Value = e;
            var replies = new BlockingCollection<object>();
            var command = new AnalyticsCommand((Database)_schema.Databases[0], _settings) { ExecuteCommandCompleted = (s, e) => replies.Add(reply.Value) };

            command.ExecuteCommandAsync(query);
            command.ExecuteCommandAsync(query);

            // Two different reply objects mean that each run was completed by its own reply rather
            // than one reply completing both.
            Assert.NotSame(Take(replies), Take(replies));
        }

        [Fact]
        public void EachStatementOfACommandIsReadWithItsOwnAxes()
        {
            ICube cube = LoadCube();
            FilterViewModelBase product = Filter(cube, "[Product]");
            Expand(product.FilterMembers[0]);
            IQuery rows = AnalyticsDataProvider.CreateQuery(Items(), Items(product), Items(), Items(Measure(cube, "Premium")), cube);
            IQuery columns = AnalyticsDataProvider.CreateQuery(Items(), Items(), Items(Filter(cube, "[Region]")), Items(Measure(cube, "Premium")), cube);
            var results = new BlockingCollection<IResult>();
            var command = new AnalyticsCommand((Database)_schema.Databases[0], _settings) { ExecuteCommandCompleted = (s, e) => results.Add(e.Result) };

            // Both statements run at once on one command. Only the rows query yields All, Motor
            // and Home on its row axis, and Contains does not depend on which result arrives
            // first.
            command.ExecuteCommandAsync(rows);
            command.ExecuteCommandAsync(columns);

            Assert.Contains(new[] { Take(results), Take(results) }, r => Names(r.RowAxis).SequenceEqual(new[] { "All", "Motor", "Home" }));
        }

        [Fact]
        public void AnAxisSetOfSeveralTuplesIsTheirUnion()
        {
            ICube cube = LoadCube();
            ILevel line = cube.Dimensions["[Product]"].Hierarchies[0].Levels[1];
            LoadMembers(() => _provider.LoadMembersAsync(cube, line));

            // Motor and Home, each in its own tuple, must come back as one braced union of two
            // AddCalculatedMembers sets.
            string statement = Statement.Of(new Infragistics.Olap.Data.Base.Query(Axis(new[] { line.Members[0] }, new[] { line.Members[1] }), null, null, cube));

            Assert.Contains("(Hierarchize({AddCalculatedMembers({[Product].[Line].&[Motor]}),AddCalculatedMembers({[Product].[Line].&[Home]})}))", statement);
        }

        [Fact]
        public void AnAggregatedMemberWithChildrenListsThemAfterIt()
        {
            ICube cube = LoadCube();
            ILevel years = cube.Dimensions["[Date]"].Hierarchies[0].Levels[1];
            LoadMembers(() => _provider.LoadMembersAsync(cube, years));
            // Loading 2012's children is what makes the two quarters appear in the Aggregate after
            // 2012.
            LoadMembers(() => _provider.LoadMembersAsync(cube, years.Members[1]));

            // The axis passed third becomes a slicer, so the two years are aggregated into a
            // calculated member rather than put on an axis.
            string statement = Statement.Of(new Infragistics.Olap.Data.Base.Query(null, null, Axis(years.Members.ToArray()), cube));

            Assert.StartsWith("WITH MEMBER [Date].[Calendar].[Set0_1] AS Aggregate({[Date].[Calendar].&[2011],[Date].[Calendar].&[2012],[Date].[Calendar].&[2012-Q1],[Date].[Calendar].&[2012-Q2]})", statement);
        }
    }
}
