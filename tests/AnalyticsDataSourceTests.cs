using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.ServiceModel;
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
        private readonly AnalyticsDataProvider _provider;
        private readonly AnalyticsDataSource _dataSource;

        public AnalyticsDataSourceTests(StandInServices services)
        {
            var settings = new AnalyticsConnectionSettings(services.SchemaManagerClient());
            _provider = new AnalyticsDataProvider(new AnalyticsConnection(settings));
            _dataSource = new AnalyticsDataSource(_provider);
        }

        private void LoadCubes()
        {
            Completed<LoadCubesCompletedEventArgs>(h => _provider.LoadCubesCompleted += h, _dataSource.LoadSchemaAsync);
        }

        private RunWorkerCompletedEventArgs Built(Action start)
        {
            return Completed<RunWorkerCompletedEventArgs>(h => _dataSource.BuildDataCompleted += h, start);
        }

        private IEnumerable<string> Rows()
        {
            return _dataSource.Result.RowAxis.Tuples.Select(t => t.Members[0].Name);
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
            _dataSource.Rows.InitialValue = "[Date].[Calendar]{[Date].[Calendar].&[2012-Q1]}";
            _dataSource.Columns.InitialValue = "[Product].[Line]";
            LoadCubes();

            Built(() => _dataSource.Cube = _dataSource.Cubes[0]);

            IFilterMember all = ((IFilterViewModel)_dataSource.Rows.Single()).FilterMembers.Single();
            Assert.Equal(new bool?[] { false, null }, all.FilterMembers.Select(m => m.IsSelected));
            Assert.Equal(new bool?[] { true, false }, all.FilterMembers[1].FilterMembers.Select(m => m.IsSelected));
            Assert.Equal(new[] { "All", "2012", "Q1" }, Rows());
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
            Assert.Equal(2010d, result.Cells[0, 0].Value);

            IQuery query = _dataSource.CurrentQuery;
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
    }
}
