using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.ServiceModel;
using System.Threading;
using Infragistics.Olap;
using Infragistics.Olap.Data;
using Insurer.Analytics.DataProvider.DataProvider;
using Insurer.Analytics.DataProvider.Model;
using Insurer.Analytics.ServiceReferences.SchemaManagerService;
using Xunit;
using static Insurer.Analytics.Tests.StandInServices;

namespace Insurer.Analytics.Tests
{
    public class AnalyticsDataSourceTests : IClassFixture<StandInServices>
    {
        private readonly StandInServices _services;
        private readonly AnalyticsDataProvider _provider;
        private readonly AnalyticsDataSource _dataSource;

        public AnalyticsDataSourceTests(StandInServices services)
        {
            _services = services;
            var settings = new AnalyticsConnectionSettings(services.SchemaManagerClient());
            _provider = new AnalyticsDataProvider(new AnalyticsConnection(settings));
            _dataSource = new AnalyticsDataSource(_provider);
        }

        private void LoadCubes()
        {
            // The data source starts the load, but the wait is on the provider's
            // LoadCubesCompleted, so the return comes only once the cubes are there.
            Completed<LoadCubesCompletedEventArgs>(h => _provider.LoadCubesCompleted += h, _dataSource.LoadSchemaAsync);
        }

        private RunWorkerCompletedEventArgs Built(Action start)
        {
            return Completed<RunWorkerCompletedEventArgs>(h => _dataSource.BuildDataCompleted += h, start);
        }

        private IEnumerable<string> Rows()
        {
            // Gives only the first member's name of each row tuple, which is enough for the
            // one-hierarchy rows these tests build.
            return _dataSource.Result.RowAxis.Tuples.Select(t => t.Members[0].Name);
        }

        /// <summary>
        /// Gives the second member chain of a hierarchy only once its top members are loaded, before
        /// the data source sees them; a member's children are asked for once, as by a control that
        /// does not load an expanding member again.
        /// </summary>
        private class LateSecondChain : AnalyticsDataProvider, IDataProvider
        {
            /// <summary>
            /// Filter members whose children have been asked for. The lock guards the set, and a
            /// member already in it is not loaded a second time.
            /// </summary>
            private readonly HashSet<IFilterMember> _loading = new HashSet<IFilterMember>();
            /// <summary>
            /// Null until the first member chain is asked for; after that it holds the resolution
            /// of a held-back chain, or does nothing.
            /// </summary>
            private Action _late;

            public LateSecondChain(StandInServices services) : base(new AnalyticsConnection(new AnalyticsConnectionSettings(services.SchemaManagerClient())))
            {
            }

            public override void LoadMembersAsync(ICube cube, IFilterMember filterMember)
            {
                lock (_loading)
                    if (!_loading.Add(filterMember))
                        return;
                base.LoadMembersAsync(cube, filterMember);
            }

            void IDataProvider.LoadMembers(ICube cube, IFilterViewModel filterViewModel, string uniqueName, MemberTreeOperation operation, Action<IFilterViewModel, PrefilteredMemberInfo> resolved)
            {
                // The first chain resolves at once and also hooks the filter's completion: each
                // completion with a null UserState runs whatever _late holds.
                if (_late == null)
                {
                    _late = () => { };
                    filterViewModel.LoadFilterMembersCompleted += (s, e) => { if (e.UserState == null) _late(); };
                    LoadMembers(cube, filterViewModel, uniqueName, operation, resolved);
                }
                else
                    LoadMembers(cube, filterViewModel, uniqueName, operation, (v, chain) => _late = () => resolved(v, chain));
            }
        }

        [Fact]
        public void LoadingTheSchemaSelectsTheFirstDatabaseAndLoadsItsCubes()
        {
            LoadCubes();

            Assert.Equal(new[] { "Insurer" }, _dataSource.Databases.Select(d => d.Name));
            Assert.Same(_dataSource.Databases[0], _dataSource.Database);
            Assert.Equal(new[] { "Insurance" }, _dataSource.Cubes.Select(c => c.Name));
        }

        [Fact]
        public void SavedRowsAreRestoredWithTheirMembersSelectedAndTheGridRefreshes()
        {
            // The text is a hierarchy followed by its selected members in braces; here only Q1 of
            // 2012 is selected.
            _dataSource.Rows.InitialValue = "[Date].[Calendar]{[Date].[Calendar].&[2012-Q1]}";
            _dataSource.Columns.InitialValue = "[Product].[Line]";
            LoadCubes();

            // Setting the cube starts the build, so the wait is on BuildDataCompleted and not on
            // the setter.
            Built(() => _dataSource.Cube = _dataSource.Cubes[0]);

            IFilterMember all = ((IFilterViewModel)_dataSource.Rows.Single()).FilterMembers.Single();
            // 2011 is wholly unselected, and 2012 is partly selected (null), since only one of its
            // two quarters is.
            Assert.Equal(new bool?[] { false, null }, all.FilterMembers.Select(m => m.IsSelected));
            Assert.Equal(new bool?[] { true, false }, all.FilterMembers[1].FilterMembers.Select(m => m.IsSelected));
            Assert.Equal(new[] { "All", "2012", "Q1" }, Rows());
            // 9000 for All, 4600 for 2012, 2000 for its Q1: the Premium totals along the restored
            // rows.
            Assert.Equal(new object[] { 9000d, 4600d, 2000d }, _dataSource.Result.Cells.Cast<ICell>().Select(c => c.Value));
            Assert.Equal("All", ((IFilterViewModel)_dataSource.Columns.Single()).FilterMembers.Single().Member.Name);
        }

        [Fact]
        public void AFilterInRowsAndAMeasureBuildIntoTheCommandsResultAndPivot()
        {
            LoadCubes();
            _dataSource.Cube = _dataSource.Cubes[0];
            _dataSource.Rows.Add(_dataSource.CreateFilterViewModel(_dataSource.Cube.Dimensions["[Region]"].Hierarchies[0]));
            _dataSource.Measures.Add(_dataSource.CreateMeasureViewModel(_dataSource.Cube.Measures["[Measures].[Claims Paid]"]));

            var result = (IResult)Built(_dataSource.RefreshGrid).Result;

            Assert.Same(_dataSource.Result, result);
            Assert.Equal(new[] { "All" }, Rows());
            // 2010 is the claims paid over every region, since the region filter is not expanded.
            Assert.Equal(2010d, result.Cells[0, 0].Value);

            IQuery query = _dataSource.CurrentQuery;
            // Pivoting moves the row axis object itself to columns and leaves no row axis and no
            // row items.
            _dataSource.PivotGrid();
            Assert.Same(query.RowAxis, _dataSource.CurrentQuery.ColumnAxis);
            Assert.Null(_dataSource.CurrentQuery.RowAxis);
            Assert.Empty(_dataSource.Rows);
            Assert.Single(_dataSource.Columns);
        }

        [Fact]
        public void WhatIsNotInTheCubeGetsNoViewModelAndAServiceErrorIsTheBuildsError()
        {
            LoadCubes();
            _dataSource.Cube = _dataSource.Cubes[0];
            IHierarchy region = _dataSource.Cube.Dimensions["[Region]"].Hierarchies[0];
            IMeasure premium = _dataSource.Cube.Measures["[Measures].[Premium]"];
            _dataSource.Rows.Add(_dataSource.CreateFilterViewModel(region));

            // A cube named "Gone" is not in the schema, so nothing built from the real cube
            // belongs to it, and the service faults on the refresh.
            _dataSource.Cube = new Cube(new CubeDto { Name = "Gone" });

            Assert.Null(_dataSource.CreateFilterViewModel(region));
            Assert.Null(_dataSource.CreateMeasureViewModel(premium));
            Assert.IsAssignableFrom<FaultException>(Built(_dataSource.RefreshGrid).Error);
        }

        [Fact]
        public void SwitchingARowMemberTogglesItsExpansionAndRebuilds()
        {
            _dataSource.Rows.InitialValue = "[Product].[Line]{[Product].[Line].[All]}";
            LoadCubes();
            Built(() => _dataSource.Cube = _dataSource.Cubes[0]);
            IMember all = _dataSource.Result.RowAxis.Tuples[0].Members[0];

            Built(() => _dataSource.SwitchAxisMember(all));
            Assert.Equal(new[] { "All", "Motor", "Home" }, Rows());

            Built(() => _dataSource.SwitchAxisMember(all));
            Assert.Equal(new[] { "All" }, Rows());
        }

        [Fact]
        public void ABuildThatReplacesACancelledOneTakesOnlyItsOwnReply()
        {
            LoadCubes();
            _dataSource.Cube = _dataSource.Cubes[0];
            _dataSource.Rows.Add(_dataSource.CreateFilterViewModel(_dataSource.Cube.Dimensions["[Region]"].Hierarchies[0]));
            _dataSource.Measures.Add(_dataSource.CreateMeasureViewModel(_dataSource.Cube.Measures["[Measures].[Claims Paid]"]));
            // This query on the unknown cube makes the first build fail, while the refresh below
            // builds from the Region rows and measure.
            _dataSource.CurrentQuery = new Infragistics.Olap.Data.Base.Query(null, null, null, new Cube(new CubeDto { Name = "Gone" }));
            // The old build's failed reply is held until the new build's reply has come; that one
            // is held until the old build has seen its cancel.
            ManualResetEventSlim first = new ManualResetEventSlim(), second = new ManualResetEventSlim();
            ((AnalyticsConnectionSettings)_provider.ConnectionSettings).SchemaManagerService.ExecuteCommandCompleted += (s, e) =>
            {
                // Only the second reply gets here. It waits 700 ms and then releases both replies;
                // the first reply is still parked in second.Wait below.
                if (first.IsSet)
                {
                    Thread.Sleep(700);
                    second.Set();
                }
                first.Set();
                second.Wait();
            };

            // The first build starts, the first reply is awaited, and only then is the refresh
            // started. The completion seen must be the refresh's, without the first build's error.
            RunWorkerCompletedEventArgs built = Built(() => { _dataSource.BuildDataAsync(); first.Wait(); _dataSource.RefreshGrid(); });

            Assert.Null(built.Error);
            Assert.Equal(new[] { "All" }, Rows());
        }

        [Fact]
        public void AMemberChainThatComesAfterTheTopMembersIsStillFollowed()
        {
            var dataSource = new AnalyticsDataSource(new LateSecondChain(_services));
            // Two chains in two different years: Q1 of 2012 and Q2 of 2011. LateSecondChain holds
            // back the second one.
            dataSource.Rows.InitialValue = "[Date].[Calendar]{[Date].[Calendar].&[2012-Q1],[Date].[Calendar].&[2011-Q2]}";
            Completed<LoadCubesCompletedEventArgs>(h => dataSource.DataProvider.LoadCubesCompleted += h, dataSource.LoadSchemaAsync);

            Completed<RunWorkerCompletedEventArgs>(h => dataSource.BuildDataCompleted += h, () => dataSource.Cube = dataSource.Cubes[0]);

            IFilterMember all = ((IFilterViewModel)dataSource.Rows.Single()).FilterMembers.Single();
            // Index 0 is 2011, whose held-back chain selects Q2. The null-conditional turns
            // children that were never loaded into a failed comparison instead of an exception.
            Assert.Equal(new bool?[] { false, true }, all.FilterMembers[0].FilterMembers?.Select(m => m.IsSelected));
            Assert.Equal(new bool?[] { true, false }, all.FilterMembers[1].FilterMembers.Select(m => m.IsSelected));
        }
    }
}
