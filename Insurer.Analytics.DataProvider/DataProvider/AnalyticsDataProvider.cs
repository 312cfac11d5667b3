/*
 * Builds the OLAP schema and data for Infragistics pivot controls from the DTOs of a
 * schema-management service. Loading must run in order. LoadSchemaAsync fetches the registered
 * servers as databases. LoadCubesAsync picks one database by name and fetches its cubes, caching
 * their DTOs. Dimensions, measures and measure groups are then built synchronously from that
 * cache, while member loads call the service again and match each reply by its user state. The
 * schema, the cached cube DTOs and the selected database are state shared by all loaders, so each
 * step relies on the earlier ones having completed. Static helpers turn filter, row, column and
 * measure area items into a query with row, column and slicer axes.
 */
using System.Collections.Generic;
using System.Linq;
using Infragistics.Olap;
using Infragistics.Olap.Data;
using Insurer.Analytics.DataProvider.Model;
using Insurer.Analytics.ServiceReferences.SchemaManagerService;

namespace Insurer.Analytics.DataProvider.DataProvider
{
    public class AnalyticsDataProvider : Infragistics.Olap.DataProviderBase
    {
        /// <summary>
        /// Used only to expose its connection settings, which in turn carry the schema manager
        /// service.
        /// </summary>
        private readonly IOlapConnection _connection;

        /// <summary>
        /// Null until the first successful server load; rebuilt from its own databases on each cube
        /// load.
        /// </summary>
        private Model.Schema _currentSchema;
        /// <summary>
        /// Null until the first cube load completes. The dimension, measure and member loaders look
        /// cubes up here by name, and the first match wins.
        /// </summary>
        private IList<CubeDto> _currentCubeDtos;
        /// <summary>
        /// Set by LoadCubesAsync; every member request sends its ServerRegistration to the service.
        /// </summary>
        private Model.Database _selectedDatabase;

        public AnalyticsDataProvider(AnalyticsConnection connection)
        {
            _connection = connection;

            // The handlers are attached once per instance and are not detached in the shown code.
            // The service is read through the settings, so the connection must already hold
            // AnalyticsConnectionSettings with a service when the provider is constructed.
            SchemaManagerService.GetRegisteredServersCompleted += OnGetRegisteredServersCompleted;
            SchemaManagerService.GetSchemaCompleted += OnSchemaManagerService_GetSchemaCompleted;
        }

        /// <summary>
        /// Gets the connections settings.
        /// </summary>
        public override IConnectionSettings ConnectionSettings
        {
            get { return _connection.ConnectionSettings; }
        }

        /// <summary>
        /// Yields null when the settings are not AnalyticsConnectionSettings. Every caller
        /// dereferences the result directly, so all calls through it need those settings.
        /// </summary>
        private IAsyncSchemaManagerService SchemaManagerService
        {
            get
            {
                var connectionSettings = ConnectionSettings as AnalyticsConnectionSettings;
                return connectionSettings == null ? null : connectionSettings.SchemaManagerService;
            }
        }

        /// <summary>
        /// Starts loading the schema asynchronously.
        /// </summary>
        public override void LoadSchemaAsync()
        {
            // Nothing is raised here; the result and the completion both come through
            // OnGetRegisteredServersCompleted.
            SchemaManagerService.GetRegisteredServersAsync();
        }

        private void OnGetRegisteredServersCompleted(object sender, GetRegisteredServersCompletedEventArgs e)
        {
            // On an error or an empty server list the cached schema is left as it was, which is
            // null on the first load. Completion carries the call's error, if any, with that schema.
            if (e.Error == null && e.Result.Count > 0)
            {
                // Each server registration DTO becomes one Model.Database, in the order the
                // service returned them; for example, three registrations give a schema with three
                // databases.
                var dbs = new List<Infragistics.Olap.Data.Xmla.IDatabase>(e.Result.Select(serverRegistrationDto => new Model.Database(serverRegistrationDto)).ToList());
                _currentSchema = new Model.Schema(dbs);
            }

            OnLoadSchemaCompleted(new LoadSchemaCompletedEventArgs(_currentSchema, e.Error, e.Cancelled, null));
        }

        #region Catalog, Cubes
        /// <summary>
        /// Loads the cubes from a SSAS instance asynchronously.
        /// </summary>
        /// <param name="catalogName">The name of a SSAS database (Catalog).</param>
        /// <exception cref="System.ArgumentException">The specified catalogue was not found</exception>
        /// <remarks>
        /// When the operation completes, the <see cref="DataProviderBase.LoadCubesCompletedEvent">LoadCubesCompleted</see> event fires.
        /// </remarks>
        public override void LoadCubesAsync(string catalogName)
        {
            // The catalogue name is compared with string ==, which is ordinal and case-sensitive,
            // and the first match wins if names repeat. A schema must already have been loaded
            // successfully.
            _selectedDatabase = _currentSchema.Databases.Where(db => db.Name == catalogName).FirstOrDefault() as Model.Database;
            if (_selectedDatabase == null)
                throw new System.ArgumentException("Catalogue not found", "catalogName");

            // The cubes and the completion event arrive in
            // OnSchemaManagerService_GetSchemaCompleted.
            SchemaManagerService.GetSchemaAsync(_selectedDatabase.ServerRegistration);
        }
        private void OnSchemaManagerService_GetSchemaCompleted(object sender, GetSchemaCompletedEventArgs e)
        {
            // The DTO list and the schema's cubes are replaced on each completion, so loading a
            // catalogue again holds only its own cubes. A failed call leaves both empty and
            // completion carries its error.
            _currentCubeDtos = new List<CubeDto>();
            // The new schema is seeded with the previous schema's databases, so the database list
            // survives while the old cubes are dropped.
            _currentSchema = new Model.Schema(_currentSchema.Databases.ToList());
            if (e.Error == null && !e.Cancelled)
            {
                // Each DTO is both turned into a Model.Cube and kept in the cache, because the
                // later loaders read dimensions, measures and groups from the DTO rather than from
                // the cube.
                foreach (CubeDto cubeDto in e.Result)
                {
                    var cube = new Model.Cube(cubeDto);
                    _currentSchema.AddCube(cube);
                    _currentCubeDtos.Add(cubeDto);
                }
            }

            // A cancelled call raises completion with an empty cube list and the Cancelled flag
            // set.
            OnLoadCubesCompleted(new LoadCubesCompletedEventArgs(_currentSchema, e.Error, e.Cancelled, null));
        }

        #endregion // Catalog, Cubes

        #region Dimensions
        /// <summary>
        /// Loads the dimensions.
        /// </summary>
        /// <param name="cube">The cube for which the dimensions are loaded.</param>
        /// <remarks>
        /// When the operation completes, the <see cref="DataProviderBase.LoadDimensionsCompletedEvent">LoadDimensionsCompleted</see> event fires.
        /// </remarks>
        public override void LoadDimensionsAsync(Infragistics.Olap.Data.ICube cube)
        {
            // If the cube is not in the cache, nothing is added but completion is still raised
            // without an error. The cube passed in must be a Model.Cube, because of the cast when
            // the dimension is added.
            CubeDto selectedCubeDto = _currentCubeDtos.Where(dto => dto.Name == cube.Name).FirstOrDefault();
            if (selectedCubeDto != null)
            {
                // Builds the tree bottom-up. Levels are added to their hierarchy before that
                // hierarchy is added to its dimension, and each dimension is added to the cube
                // last.
                foreach (DimensionDto dimensionDto in selectedCubeDto.Dimensions)
                {
                    var dimension = new Model.Dimension(dimensionDto);
                    foreach (HierarchyDto hierarchyDto in dimensionDto.Hierarchies)
                    {
                        // The hierarchy receives its parent dimension at construction, and the
                        // level below receives its parent hierarchy the same way.
                        var hierarchy = new Model.Hierarchy(hierarchyDto, dimension);
                        foreach (LevelDto levelDto in hierarchyDto.Levels)
                        {
                            var level = new Model.Level(levelDto, hierarchy);
                            AddLevel(hierarchy, level);
                        }

                        AddHierarchy(dimension, hierarchy);
                    }

                    AddDimension((Model.Cube)cube, dimension);
                }
            }

            // Completion is raised synchronously before the method returns, with no error and null
            // state, so subscribers run inside this call.
            OnLoadDimensionsCompleted(new System.ComponentModel.AsyncCompletedEventArgs(null, false, null));
        }

        #endregion // Dimensions

        #region Measures
        /// <summary>
        /// Loads the measures.
        /// </summary>
        /// <param name="cube">The cube for which the measures are loaded.</param>
        /// <remarks>
        /// When the operation completes, the <see cref="DataProviderBase.LoadMeasuresCompletedEvent">LoadMeasuresCompleted</see> event fires.
        /// </remarks>
        public override void LoadMeasuresAsync(Infragistics.Olap.Data.ICube cube)
        {
            CubeDto selectedCubeDto = _currentCubeDtos.Where(dto => dto.Name == cube.Name).FirstOrDefault();
            if (selectedCubeDto != null)
            {
                foreach (MeasureDto measureDto in selectedCubeDto.Measures)
                {
                    // Parse aggregator value to MeasureAggregator.
                    var measureAggregator = (Infragistics.Olap.MeasureAggregator)System.Enum.Parse(typeof(Infragistics.Olap.MeasureAggregator), measureDto.Aggregator, true);
                    var measure = new Model.Measure(measureDto, measureAggregator);
                    AddMeasure((Model.Cube)cube, measure);
                }
            }

            // This is also raised synchronously, and it is raised even when the cube was not found
            // in the cache.
            OnLoadMeasuresCompleted(new System.ComponentModel.AsyncCompletedEventArgs(null, false, null));
        }

        #endregion // Measures

        #region Levels
        /// <summary>
        /// Loads level members for specified parent member.
        /// </summary>
        /// <param name="cube">The cube that contains the member.</param>
        /// <param name="parentMember">The member whose child members are retrieved.</param>
        /// <remarks>
        /// When the operation completes, the <see cref="DataProviderBase.LoadMembersCompletedEvent">LoadMembersCompleted</see> event fires.
        /// </remarks>
        public override void LoadMembersAsync(Infragistics.Olap.Data.ICube cube, Infragistics.Olap.Data.IMember parentMember)
        {
            // When the cube is not cached, no request is sent and no completion is raised for this
            // call.
            CubeDto selectedCubeDto = _currentCubeDtos.Where(dto => dto.Name == cube.Name).FirstOrDefault();
            if (selectedCubeDto != null)
            {
                // The handler is assigned null first so the lambda can refer to itself when it
                // detaches.
                System.EventHandler<Insurer.Analytics.ServiceReferences.SchemaManagerService.LoadFilterMemberMembersCompletedEventArgs> handler = null;
                handler = (s, args) =>
                {
                    // Every pending request shares one service event, so each handler also sees
                    // replies meant for other requests. A reply, failed or not, that does not carry
                    // this request's parent member as UserState is ignored. The handler returns
                    // without detaching so that it stays attached for its own reply.
                    var userState = args.UserState as IMember;
                    if (userState == null || userState != parentMember)
                        return;

                    if (args.Error == null && !args.Cancelled)
                    {
                        // Existing children are cleared first, so loading the same parent again
                        // replaces its children instead of appending to them.
                        ClearMemberChildren(parentMember as Model.Member);

                        foreach (MemberDto dto in args.Result)
                        {
                            // The member's level is found by indexing the parent hierarchy's
                            // Levels with the DTO's LevelDepth, which treats depth as a list
                            // index. For example, a child at depth 2 takes Levels[2].
                            var member = new Model.Member(dto.Name, dto.UniqueName, dto.Caption, dto.ParentUniqueName, dto.LevelName, dto.LevelDepth, parentMember.ParentLevel.ParentHierarchy.Levels[dto.LevelDepth], dto.ChildCount, dto.DrilledDown, dto.ParentSameAsPrevious, dto.IsTotal);
                            AddMember(parentMember as Model.Member, member);
                        }
                    }

                    // The handler detaches itself before completion is raised. A failed or
                    // cancelled reply to this request also detaches it and reports the error, with
                    // the requested object as state.
                    SchemaManagerService.LoadFilterMemberMembersCompleted -= handler;
                    OnLoadMembersCompleted(new System.ComponentModel.AsyncCompletedEventArgs(args.Error, args.Cancelled, parentMember));
                };
                // The handler is attached before the request is sent, so the reply cannot complete
                // unobserved.
                SchemaManagerService.LoadFilterMemberMembersCompleted += handler;
                // Children are requested one level below the parent; for example, a parent whose
                // level has depth 1 asks for depth 2. The parent member is the user state, and the
                // handler compares it by reference.
                SchemaManagerService.LoadFilterMemberMembersAsync(_selectedDatabase.ServerRegistration, selectedCubeDto, parentMember.UniqueName, parentMember.ParentLevel.Depth + 1, parentMember);
            }
        }
        #endregion // Levels

        #region Filter Members
        /// <summary>
        /// Loads filter members for specified filter member.
        /// </summary>
        /// <param name="cube">The cube.</param>
        /// <param name="filterMember">The filter member.</param>
        /// <remarks>
        /// When the operation completes, the <see cref="DataProviderBase.LoadMembersCompletedEvent">LoadMembersCompleted</see> event fires.
        /// </remarks>
        public override void LoadMembersAsync(Infragistics.Olap.Data.ICube cube, Infragistics.Olap.Data.IFilterMember filterMember)
        {
            CubeDto selectedCubeDto = _currentCubeDtos.Where(dto => dto.Name == cube.Name).FirstOrDefault();
            if (selectedCubeDto != null)
            {
                System.EventHandler<Insurer.Analytics.ServiceReferences.SchemaManagerService.LoadFilterMemberMembersCompletedEventArgs> handler = null;
                // This shares LoadFilterMemberMembersCompleted with the parent-member overload. A
                // reply whose state is a plain IMember fails the IFilterMember cast and is
                // ignored, and the reverse also holds.
                handler = (s, args) =>
                {
                    var userState = args.UserState as IFilterMember;
                    if (userState == null || userState != filterMember)
                        return;

                    if (args.Error == null && !args.Cancelled)
                    {
                        // Children go under the wrapped member, so this fills the same member
                        // object that the parent-member overload would fill.
                        var parentMember = filterMember.Member as Model.Member;
                        ClearMemberChildren(parentMember);

                        foreach (MemberDto dto in args.Result)
                        {
                            // As in the parent-member case, the DTO's LevelDepth indexes the
                            // hierarchy's Levels list.
                            var member = new Model.Member(dto.Name, dto.UniqueName, dto.Caption, dto.ParentUniqueName, dto.LevelName, dto.LevelDepth, filterMember.Member.ParentLevel.ParentHierarchy.Levels[dto.LevelDepth], dto.ChildCount, dto.DrilledDown, dto.ParentSameAsPrevious, dto.IsTotal);
                            AddMember(parentMember, member);
                        }
                    }

                    SchemaManagerService.LoadFilterMemberMembersCompleted -= handler;
                    OnLoadMembersCompleted(new System.ComponentModel.AsyncCompletedEventArgs(args.Error, args.Cancelled, filterMember));
                };
                SchemaManagerService.LoadFilterMemberMembersCompleted += handler;
                // The request is keyed by the wrapped member's unique name and the next depth, but
                // the user state is the filter member itself.
                SchemaManagerService.LoadFilterMemberMembersAsync(_selectedDatabase.ServerRegistration, selectedCubeDto, filterMember.Member.UniqueName, filterMember.Member.ParentLevel.Depth + 1, filterMember);
            }
        }
        #endregion // Filter Members

        #region Members
        /// <summary>
        /// Loads the members of the specified level.
        /// </summary>
        /// <param name="cube">The cube.</param>
        /// <param name="level">The level.</param>
        /// <remarks>
        /// When the operation completes, the <see cref="DataProviderBase.LoadMembersCompletedEvent">LoadMembersCompleted</see> event fires.
        /// </remarks>
        public override void LoadMembersAsync(Infragistics.Olap.Data.ICube cube, Infragistics.Olap.Data.ILevel level)
        {
            CubeDto selectedCubeDto = _currentCubeDtos.Where(dto => dto.Name == cube.Name).FirstOrDefault();
            if (selectedCubeDto != null)
            {
                System.EventHandler<Insurer.Analytics.ServiceReferences.SchemaManagerService.LoadLevelMembersCompletedEventArgs> handler = null;
                // This shares LoadLevelMembersCompleted with any other pending level request, so
                // the reference check on the level decides which handler accepts a reply.
                handler = (s, args) =>
                {
                    var userState = args.UserState as ILevel;
                    if (userState == null || userState != level)
                        return;

                    if (args.Error == null && !args.Cancelled)
                    {
                        // This clears what is held under the level rather than under a member, so
                        // reloading a level replaces its members.
                        ClearMemberChildren(level as Model.Level);
                        
                        foreach (MemberDto dto in args.Result)
                        {
                            var member = new Model.Member(dto.Name, dto.UniqueName, dto.Caption, dto.ParentUniqueName, dto.LevelName, dto.LevelDepth, level.ParentHierarchy.Levels[dto.LevelDepth], dto.ChildCount, dto.DrilledDown, dto.ParentSameAsPrevious, dto.IsTotal);                            
                            AddMember(level as Model.Level, member);
                        }
                    }

                    SchemaManagerService.LoadLevelMembersCompleted -= handler;
                    OnLoadMembersCompleted(new System.ComponentModel.AsyncCompletedEventArgs(args.Error, args.Cancelled, level));
                };
                SchemaManagerService.LoadLevelMembersCompleted += handler;
                // No depth is sent; the level's unique name alone identifies which members to
                // return.
                SchemaManagerService.LoadLevelMembersAsync(_selectedDatabase.ServerRegistration, selectedCubeDto, level.UniqueName, level);                
            }
        }

        #endregion // Members

        #region MeasureGroups
        /// <summary>
        /// Loads the measure groups.
        /// </summary>
        /// <param name="cube">The cube for which the measure groups are loaded.</param>
        /// <remarks>
        /// When the operation completes, the <see cref="DataProviderBase.LoadMeasureGroupsCompletedEvent">LoadMeasureGroupsCompleted</see> event fires.
        /// </remarks>
        public override void LoadMeasureGroupsAsync(Infragistics.Olap.Data.ICube cube)
        {
            CubeDto selectedCubeDto = _currentCubeDtos.Where(dto => dto.Name == cube.Name).FirstOrDefault();
            // Group names are collected distinct and in the order they first appear; for example,
            // measures in groups A, B, A give [A, B].
            var groupsNames = new List<string>();
            if (selectedCubeDto != null)
            {
                foreach (MeasureDto measureDto in selectedCubeDto.Measures)
                {
                    if (!groupsNames.Contains(measureDto.GroupName))
                        groupsNames.Add(measureDto.GroupName);
                }
            }
            // The all-groups entry is added first, and only when at least one group exists; for
            // example, [A, B] yields All, A, B. A cube with no measures gets no groups at all.
            if (groupsNames.Count > 0)
                AddMeasureGroup((Model.Cube)cube, Infragistics.Olap.Data.Base.MeasureGroup.AllMeasureGroup);
            foreach (string groupName in groupsNames)
            {
                // The group name fills all four constructor arguments.
                AddMeasureGroup((Model.Cube)cube, new Model.MeasureGroup(groupName, groupName, groupName, groupName));
            }

            OnLoadMeasureGroupsCompleted(new System.ComponentModel.AsyncCompletedEventArgs(null, false, null));
        }

        #endregion // MeasureGroups

        #region MeasureGroupDimensions
        /// <summary>
        /// Loads the measure group dimensions.
        /// </summary>
        /// <param name="cube">The cube for which the measure group dimensions are loaded.</param>
        /// <remarks>
        /// When the operation completes, the <see cref="DataProviderBase.LoadMeasureGroupDimensionsCompletedEvent">LoadMeasureGroupDimensionsCompleted</see> event fires.
        /// </remarks>
        public override void LoadMeasureGroupDimensionsAsync(Infragistics.Olap.Data.ICube cube)
        {
        }

        #endregion // MeasureGroupDimensions

        #region CreateQuery
        // Creates a query.
        internal static IQuery CreateQuery(List<Infragistics.Olap.IAreaItemViewModel> filterItems, List<Infragistics.Olap.IAreaItemViewModel> rowItems, List<Infragistics.Olap.IAreaItemViewModel> columnItems, 
                                           List<Infragistics.Olap.IAreaItemViewModel> measures, ICube cube)
        {
            // Rows and columns use the same helper. The measure list is passed so that, with
            // several measures, a measure set lands on whichever axis holds the measure-list item.
            IQueryAxis rows = AnalyticsDataProvider.GetQueryAxis(rowItems, measures);
            IQueryAxis columns = AnalyticsDataProvider.GetQueryAxis(columnItems, measures);
            // The slicer takes the filter-area items, plus the measure itself when there is
            // exactly one.
            IQueryAxis slicer = AnalyticsDataProvider.GetSlicerAxis(measures, filterItems);

            return new Infragistics.Olap.Data.Base.Query(rows, columns, slicer, cube);
        }

        #endregion // CreateQuery

        #region Helper methods
        /// <summary>
        /// Returns null when there are no items or when no item produced a set. Each filter item
        /// becomes one member set, and a measure-list item becomes a measure set only when more
        /// than one measure is in use.
        /// </summary>
        static IQueryAxis GetQueryAxis(ICollection<Infragistics.Olap.IAreaItemViewModel> items, ICollection<Infragistics.Olap.IAreaItemViewModel> measures)
        {
            var sets = new List<IQuerySet>();

            if (items.Count > 0)
            {
                foreach (var areaItem in items)
                {
                    var tuples = new List<ITuple>();
                    var members = new List<IMember>();
                    var exceptMembers = new List<IMember>();

                    var filterViewModel = areaItem as Infragistics.Olap.IFilterViewModel;
                    if (filterViewModel != null)
                    {
                        if (filterViewModel.FilterMembers != null)
                        {
                            FillMembers(exceptMembers, members, filterViewModel.FilterMembers);
                        }
                        else
                        {
                            // With no filter members, the item falls back to a single member whose
                            // unique name is the hierarchy's default member, placed at the first
                            // level with depth 0.
                            var member = new Member(null, filterViewModel.Hierarchy.DefaultMember, null, null, filterViewModel.Hierarchy.Levels[0].UniqueName, 0,
                                                    filterViewModel.Hierarchy.Levels[0], 0, false, false, false);
                            members.Add(member);
                        }

                        if (members.Count > 0)
                        {
                            // All members of one item go into a single tuple, giving one set per
                            // item. That set carries the except members and the item's
                            // ParentInFront flag.
                            var tuple = new Tuple(new OlapElementCollection<IMember>(members));
                            tuples.Add(tuple);
                        }

                        if (tuples.Count > 0)
                        {
                            var set = new QueryMemberSet(new System.Collections.ObjectModel.ReadOnlyCollection<ITuple>(tuples), new OlapElementCollection<IMember>(exceptMembers), filterViewModel.ParentInFront);
                            sets.Add(set);
                        }
                        // This skips the measure branch, so a filter item never also yields a
                        // measure set.
                        continue;
                    }

                    // With one measure or none, measure-list items add nothing here, because a
                    // single measure goes to the slicer instead.
                    if (measures.Count > 1)
                    {
                        var measureListViewModel = areaItem as Infragistics.Olap.IMeasureListViewModel;
                        if (measureListViewModel == null)
                            continue;
                        var set = new QueryMeasureSet(measureListViewModel.Measures);
                        sets.Add(set);
                    }

                }

                if (sets.Count > 0)
                {
                    return new QueryAxis(new System.Collections.ObjectModel.ReadOnlyCollection<IQuerySet>(sets), null);
                }

            }
            return null;
        }

        /// <summary>
        /// Returns null when there are no measures or filter items, or when neither produced a set.
        /// </summary>
        static IQueryAxis GetSlicerAxis(ICollection<Infragistics.Olap.IAreaItemViewModel> measures, ICollection<Infragistics.Olap.IAreaItemViewModel> filterItems)
        {
            if (measures.Count > 0 || filterItems.Count > 0)
            {
                var sets = new List<IQuerySet>();
                if (filterItems.Count() > 0)
                {
                    //Filter Members
                    foreach (Infragistics.Olap.IFilterViewModel filterItem in filterItems)
                    {
                        var tuples = new List<ITuple>();
                        var members = new List<IMember>();

                        if (filterItem.FilterMembers != null)
                        {
                            // Only explicitly selected members are taken, searched through the
                            // whole tree. This differs from the row and column axes, which also
                            // take partially selected ones.
                            FillMembersSelected(members, (filterItem.FilterMembers));
                        }

                        if (members.Count > 0)
                        {
                            var tuple = new Tuple(new OlapElementCollection<IMember>(members));
                            tuples.Add(tuple);
                        }

                        if (tuples.Count > 0)
                        {
                            // Slicer sets carry no except members.
                            var set = new QueryMemberSet(new System.Collections.ObjectModel.ReadOnlyCollection<ITuple>(tuples), null, filterItem.ParentInFront);
                            sets.Add(set);
                        }
                    }
                }

                // Exactly one measure becomes a slicer set holding a one-member tuple named by the
                // measure's unique name. Two or more measures go to the row or column axes
                // instead.
                if (measures.Count == 1)
                {
                    //Measures
                    foreach (Infragistics.Olap.IMeasureViewModel measureItem in measures)
                    {
                        var tuples = new List<ITuple>();
                        var members = new List<IMember>();

                        var member = new Member(null, measureItem.Measure.UniqueName, null, null, null, 0, null, 0, false, false, false);
                        members.Add(member);

                        var tuple = new Tuple(new OlapElementCollection<IMember>(members));
                        tuples.Add(tuple);

                        var set = new QueryMemberSet(new System.Collections.ObjectModel.ReadOnlyCollection<ITuple>(tuples), null, true);
                        sets.Add(set);
                    }
                }

                if (sets.Count > 0)
                {
                    return new QueryAxis(new System.Collections.ObjectModel.ReadOnlyCollection<IQuerySet>(sets), null);
                }

            }
            return null;
        }

        /// <summary>
        /// Top-level entries that are selected (true) or partially selected (null) go into the flat
        /// list. Unselected top-level entries are skipped entirely, and are not added to the except
        /// list. Children are explored when an entry is expanded or partially selected.
        /// </summary>
        static void FillMembers(ICollection<IMember> exceptMembers, ICollection<IMember> members, IEnumerable<IFilterMember> filterMembers)
        {
            foreach (Infragistics.Olap.Data.IFilterMember filterMember in filterMembers)
            {
                if (filterMember.IsSelected == true || filterMember.IsSelected == null)
                {
                    var member = new Member(filterMember.Member.Name, filterMember.Member.UniqueName, filterMember.Member.Caption, filterMember.Member.ParentUniqueName, filterMember.Member.LevelName, filterMember.Member.LevelDepth, filterMember.Member.ParentLevel, filterMember.Member.ChildCount, filterMember.Member.DrilledDown, filterMember.Member.ParentSameAsPrevious, filterMember.Member.IsTotal);
                    members.Add(member);
                    if ((filterMember.IsExpanded || filterMember.IsSelected == null) && filterMember.FilterMembers != null)
                    {
                        // Descends with the new member as parent, so deeper selections are
                        // attached under it rather than added to the flat list.
                        FillMembers(exceptMembers, member, filterMember.FilterMembers);
                    }
                }
            }
        }

        /// <summary>
        /// Below the top level, selected or partial children are attached under their parent's
        /// copy, and unselected children go to the except list. For example, a partial parent P
        /// with child A selected and B unselected puts P in members, A under P, and B in the except
        /// list.
        /// </summary>
        static void FillMembers(ICollection<IMember> exceptMembers, Member parentMember, IEnumerable<IFilterMember> filterMembers)
        {
            foreach (Infragistics.Olap.Data.IFilterMember filterMember in filterMembers)
            {
                var member = new Member(filterMember.Member.Name, filterMember.Member.UniqueName, filterMember.Member.Caption, filterMember.Member.ParentUniqueName, filterMember.Member.LevelName, filterMember.Member.LevelDepth, filterMember.Member.ParentLevel, filterMember.Member.ChildCount, filterMember.Member.DrilledDown, filterMember.Member.ParentSameAsPrevious, filterMember.Member.IsTotal);
                if (filterMember.IsSelected == true || filterMember.IsSelected == null)
                {
                    if ((filterMember.IsExpanded || filterMember.IsSelected == null) && filterMember.FilterMembers != null)
                    {
                        // The recursion runs before AddMember, so a child's own subtree is
                        // complete before the child is attached to its parent.
                        FillMembers(exceptMembers, member, filterMember.FilterMembers);
                    }
                    AddMember(parentMember, member);
                }
                else
                {
                    exceptMembers.Add(member);
                }
            }
        }

        /// <summary>
        /// Flattens every selected member at any depth into one list. It recurses into all child
        /// lists whatever the selection or expansion state, so an unselected parent with one
        /// selected child contributes just that child.
        /// </summary>
        static void FillMembersSelected(ICollection<IMember> members, IEnumerable<IFilterMember> filterMembers)
        {
            foreach (Infragistics.Olap.Data.IFilterMember filterMember in filterMembers)
            {
                if (filterMember.IsSelected == true)
                {
                    var member = new Member(filterMember.Member.Name, filterMember.Member.UniqueName, filterMember.Member.Caption, filterMember.Member.ParentUniqueName, filterMember.Member.LevelName, filterMember.Member.LevelDepth, filterMember.Member.ParentLevel, filterMember.Member.ChildCount, filterMember.Member.DrilledDown, filterMember.Member.ParentSameAsPrevious, filterMember.Member.IsTotal);
                    members.Add(member);
                }
                if (filterMember.FilterMembers != null)
                {
                    FillMembersSelected(members, filterMember.FilterMembers);
                }
            }
        }
        #endregion // Helper methods
    }
}
