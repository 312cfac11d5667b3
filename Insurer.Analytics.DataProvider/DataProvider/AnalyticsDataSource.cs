/*
 * Pivot data source that loads the schema's databases, turns the filter, row, column and measure
 * areas into a query and runs it with an AnalyticsCommand on the base class's background worker.
 * The worker thread polls a flag that the command's completion handler clears after copying the
 * result or error into the worker's arguments. Saved hierarchy text is parsed into filter view
 * models whose members load asynchronously. Each saved member chain waits in a per-view-model list
 * until drilling resolves it. When the last list empties, the grid is refreshed.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Controls;
using Infragistics.Olap;
using Infragistics.Olap.Data;
using Infragistics.Olap.Data.Base;
using Infragistics.Olap.Data.Xmla;
using Insurer.Analytics.DataProvider.Model;

namespace Insurer.Analytics.DataProvider.DataProvider
{
	public class AnalyticsDataSource : DataSourceBase
	{
	    /// <summary>
	    /// Holds the unresolved root chains of each filter view model. An entry lives from the
	    /// first chain queued until UnsubscribeLoadMembersNotifications empties its list, and an
	    /// empty dictionary triggers RefreshGrid.
	    /// </summary>
	    private readonly Dictionary<IFilterViewModel, List<PrefilteredMemberInfo>> _filterViewModelPreFilteredMembers;
		/// <summary>
		/// These three fields are shared between BuildDataInternal and the completion handler. The
		/// handler fills the event args and error, then clears _buildDataWorking to end the polling
		/// loop.
		/// </summary>
		private DoWorkEventArgs _buildDataEventArgs;
		private Exception _buildDataException;
		private bool _buildDataWorking;
		private IQuery _currentQuery;
		private IDatabase _database;
		private OlapElementCollection<IDatabase> _databases;
		/// <summary>
		/// Cleared when a schema reload starts and set once OnSchemaLoaded finds at least one
		/// database; until then the Database setter ignores assignments.
		/// </summary>
		private bool _databasesLoaded;
		private IDatabase _initialDatabaseValue;

		public AnalyticsDataSource(IDataProvider provider) : base(provider)
		{
			_filterViewModelPreFilteredMembers = new Dictionary<IFilterViewModel, List<PrefilteredMemberInfo>>();
		}

		public IQuery CurrentQuery
		{
			get
			{
				return _currentQuery;
			}
			set
			{
				_currentQuery = value;
				OnPropertyChanged( "CurrentQuery" );
			}
		}

		/// <summary>
		/// Hides the base property. An assignment takes effect only when changes are not
		/// suppressed, databases are loaded and the value differs, and a non-null database starts
		/// loading its cubes by name.
		/// </summary>
		public new IDatabase Database
		{
			get
			{
				return _database;
			}
			set
			{
				if ( !ChangesSuppressed )
				{
					if ( _database != value && _databasesLoaded )
					{
						_database = value;
						OnPropertyChanged( "Database" );
						if ( _database != null )
						{
							LoadCubesAsync( _database.Name );
						}
					}
				}
			}
		}

		public OlapElementCollection<IDatabase> Databases
		{
			get
			{
				return _databases;
			}
			set
			{
				_databases = value;
				OnPropertyChanged( "Databases" );
			}
		}

	    protected override void InitializeQuery()
		{
			// With an existing query, a new Query is built from the created query's axes and cube
			// instead of assigning it directly; either branch raises the CurrentQuery change.
			IQuery query = AnalyticsDataProvider.CreateQuery(Filters.ToList(), Rows.ToList(), Columns.ToList(), Measures.ToList(), Cube);
			if ( CurrentQuery != null )
			{
				CurrentQuery = new Query( query.RowAxis, query.ColumnAxis, query.SlicerAxis, Cube );
			}
			else
			{
				CurrentQuery = query;
			}
		}

		public override void PivotGrid()
		{
			base.PivotGrid();
			// The current query's row and column axes trade places, keeping its slicer axis and
			// cube.
			if ( CurrentQuery != null )
			{
				CurrentQuery = new Query( CurrentQuery.ColumnAxis, CurrentQuery.RowAxis, CurrentQuery.SlicerAxis, CurrentQuery.Cube );
			}
		}

		protected override void OnRowsChanged( System.Collections.Specialized.NotifyCollectionChangedEventArgs args )
		{
			// Every layout change here clears the sort descriptors: before the base handler for
			// rows, columns, filters and measures, after it for a cube change.
			SortDescriptors.Clear();
			base.OnRowsChanged( args );
		}

        protected override void OnCubeChanged()
		{
			base.OnCubeChanged();
			SortDescriptors.Clear();
		}

		protected override void OnColumnsChanged( System.Collections.Specialized.NotifyCollectionChangedEventArgs args )
		{
			SortDescriptors.Clear();
			base.OnColumnsChanged( args );
		}

		protected override void OnFiltersChanged( System.Collections.Specialized.NotifyCollectionChangedEventArgs args )
		{
			SortDescriptors.Clear();
			base.OnFiltersChanged( args );
		}

		protected override void OnMeasuresChanged( System.Collections.Specialized.NotifyCollectionChangedEventArgs args )
		{
			SortDescriptors.Clear();
			base.OnMeasuresChanged( args );
		}

		/// <summary>
		/// Toggles expansion of the filter member matching the axis member, with rows searched
		/// before columns, then rebuilds and reruns the query. If that member's children are not
		/// loaded yet, the rerun waits for the view model's load completion carrying this member as
		/// user state.
		/// </summary>
		public override void SwitchAxisMember( IMember axisMember )
		{
			EventHandler<AsyncCompletedEventArgs> eventHandler = null;
			IFilterMember filterMember = FindParentMember( Rows, axisMember ) ?? FindParentMember( Columns, axisMember );
			if ( filterMember != null )
			{
				bool membersLoadRequested = false;
				if ( filterMember.FilterMembers == null )
				{
					membersLoadRequested = true;
					// The handler unsubscribes itself once this member's load completes, so the
					// query is rebuilt and rerun once.
					eventHandler = ( sender, args ) =>
					{
						if ( filterMember.Equals( args.UserState ) )
						{
							filterMember.FilterViewModel.LoadFilterMembersCompleted -= eventHandler;
							CurrentQuery = AnalyticsDataProvider.CreateQuery( Filters.ToList(), Rows.ToList(), Columns.ToList(), Measures.ToList(), Cube );
							BuildDataAsync();
						}
					};
					filterMember.FilterViewModel.LoadFilterMembersCompleted += eventHandler;
				}
				filterMember.IsExpanded = !filterMember.IsExpanded;
				if ( !membersLoadRequested )
				{
					CurrentQuery = AnalyticsDataProvider.CreateQuery( Filters.ToList(), Rows.ToList(), Columns.ToList(), Measures.ToList(), Cube );
					BuildDataAsync();
				}
			}
		}

		/// <summary>
		/// Depth-first search by unique name that returns the first match in a member tree, or null
		/// when the tree is null or holds no match.
		/// </summary>
		private IFilterMember FindParentMember( IEnumerable<IFilterMember> members, IMember requestedMember )
		{
			if ( members != null )
			{
				foreach ( IFilterMember member in members )
				{
				    if ( member.Member.UniqueName == requestedMember.UniqueName )
				    {
				        return member;
				    }
				    IFilterMember specifiedFilterMember = FindParentMember( member.FilterMembers, requestedMember );
				    if ( specifiedFilterMember != null )
				    {
				        return specifiedFilterMember;
				    }
				}
			}
		    return null;
		}

		/// <summary>
		/// Searches every filter view model on an axis, skipping other area items and view models
		/// whose members are not loaded yet.
		/// </summary>
		private IFilterMember FindParentMember( IEnumerable<IAreaItemViewModel> queryAxis, IMember requestedMember )
		{
			foreach ( IAreaItemViewModel areaItemViewModel in queryAxis )
			{
				IFilterViewModel filterViewModel = areaItemViewModel as IFilterViewModel;
				if ( filterViewModel != null && filterViewModel.FilterMembers != null )
				{
					foreach ( IFilterMember member in filterViewModel.FilterMembers )
					{
					    if ( member.Member.UniqueName == requestedMember.UniqueName )
					    {
					        return member;
					    }
					    IFilterMember filterMember = FindParentMember( member.FilterMembers, requestedMember );
					    if ( filterMember != null )
					    {
					        return filterMember;
					    }
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Only a dirty schema is reloaded. Clearing the flag first keeps the Database setter
		/// inactive until the new list arrives.
		/// </summary>
		public override void LoadSchemaAsync()
		{
			if ( IsSchemaDirty )
			{
				_databasesLoaded = false;
				base.LoadSchemaAsync();
			}
		}

		protected override void OnSchemaLoaded( LoadSchemaCompletedEventArgs e )
		{
			// Errors, cancellation and a null result leave the current databases untouched, and an
			// empty database list leaves _databasesLoaded false.
			if ( e.Error == null && !e.Cancelled && e.Result != null )
			{
				ObservableCollection<IDatabase> databases = new ObservableCollection<IDatabase>();
				Model.Schema schema = e.Result as Model.Schema;
				foreach ( IDatabase database in schema.Databases )
				{
					databases.Add( database );
				}
				if ( databases.Count > 0 )
				{
					// Must be set before the Database assignment below, because the setter ignores
					// values until databases are loaded; assigning the first database then starts
					// its cube load.
					_databasesLoaded = true;
					Databases = new OlapElementCollection<IDatabase>( databases );
					Database = Databases[ 0 ];
					if ( _initialDatabaseValue != null && Database == null )
					{
						Database = Databases[ _initialDatabaseValue.Name ];
					}
				}
			}
		}

		protected override void UpdateHierarchiesCollection( AreaItemsCollection hierarchiesCollection )
		{
			// Example text "[Region].[City]{[Region].[City].[North]}[Product].[Type]" yields two
			// matches. The first has hierarchy "[Region].[City]" and member list
			// "{[Region].[City].[North]}"; the second has no braces, so all of its members load.
			// Hierarchies not in the cube are skipped silently.
			string text = hierarchiesCollection.InitialValue;
			if ( text != null )
			{
				foreach ( Match match in Regex.Matches( text, "(\\[.+?\\][\\.]?)+(\\{.+?\\})?" ) )
				{
					string memberValue = match.Value;
					Match hierarchyMatch = Regex.Match( memberValue, "(\\[.+?\\][\\.]?)+" );
					IHierarchy hierarchy = Cube.Dimensions
                        .SelectMany( d => d.Hierarchies )
                        .Where( h => h.UniqueName == hierarchyMatch.Value )
                        .FirstOrDefault();
					if ( hierarchy != null )
					{
						Match memberListMatch = Regex.Match( memberValue, "(\\{.+?\\})" );
						FilterViewModelBase filterViewModel = new FilterViewModelBase( DataProvider, Cube, hierarchy, ParentInFront );
                        HasInitializationData = true;
						if ( !string.IsNullOrEmpty( memberListMatch.Value ) )
						{
						    hierarchiesCollection.Add( filterViewModel );
							// A comma-separated list such as "{[A].[B],[A].[C]}" gives one match
							// per member; the pattern also accepts key parts like ".&[5]". Each
							// match is loaded as a chain handed to ResolveMembersChain.
							foreach ( Match member in Regex.Matches( memberListMatch.Value, "(\\[.+?\\][\\.]?[&]?)+" ) )
							{
								DataProvider.LoadMembers( Cube, filterViewModel, member.Value, MemberTreeOperation.Children, ResolveMembersChain );
							}
						}
						else
						{
							filterViewModel.LoadFilterMembersAsync();
						    hierarchiesCollection.Add( filterViewModel );
						}
					}
				}
			}
		}

		/// <summary>
		/// The first chain for a view model starts the member load and waits for completion; later
		/// chains queue too, and drill immediately if members are present.
		/// </summary>
		private void ResolveMembersChain( IFilterViewModel filterViewModel, PrefilteredMemberInfo rootMember )
		{
			List<PrefilteredMemberInfo> prefilteredMembers;
			// Only the first chain for a view model attaches the completion handler and starts the
			// load, so the handler is attached once per view model.
			if ( !_filterViewModelPreFilteredMembers.TryGetValue( filterViewModel, out prefilteredMembers ) )
			{
				prefilteredMembers = new List<PrefilteredMemberInfo>();
				_filterViewModelPreFilteredMembers.Add( filterViewModel, prefilteredMembers );
				prefilteredMembers.Add( rootMember );
				filterViewModel.LoadFilterMembersCompleted += FilterViewModelLoadFilterMembersCompleted;
				filterViewModel.LoadFilterMembersAsync();
			}
			else if ( filterViewModel.FilterMembers != null )
			{
				prefilteredMembers.Add( rootMember );
				DrillFilterMember( rootMember, filterViewModel, null );
			}
			else
			{
				prefilteredMembers.Add( rootMember );
			}
		}

		/// <summary>
		/// Once top-level members are in, the handler moves to the provider's LoadMembersCompleted
		/// so that later child loads keep drilling. It then retries each queued chain from the
		/// last, because drilling can remove resolved chains from this list.
		/// </summary>
		private void FilterViewModelLoadFilterMembersCompleted( object sender, AsyncCompletedEventArgs e )
		{
			IFilterViewModel filterViewModel = sender as IFilterViewModel;
			if ( filterViewModel != null )
			{
				filterViewModel.DataProvider.LoadMembersCompleted += FilterViewModelLoadMembersCompleted;
				filterViewModel.LoadFilterMembersCompleted -= FilterViewModelLoadFilterMembersCompleted;
				List<PrefilteredMemberInfo> prefilteredMembers;
				if ( _filterViewModelPreFilteredMembers.TryGetValue( filterViewModel, out prefilteredMembers ) )
				{
					for ( int i = prefilteredMembers.Count - 1; i >= 0; i-- )
					{
						PrefilteredMemberInfo rootMember = prefilteredMembers[ i ];
						DrillFilterMember( rootMember, filterViewModel, null );
					}
				}
			}
		}

		/// <summary>
		/// Fires for every member load of the provider. Only loads whose user state is a filter
		/// member of a view model with pending chains re-drill, each chain restarting at the top
		/// level.
		/// </summary>
		private void FilterViewModelLoadMembersCompleted( object sender, AsyncCompletedEventArgs e )
		{
			IFilterMember parentFilterMember = e.UserState as IFilterMember;
			if ( parentFilterMember != null )
			{
				List<PrefilteredMemberInfo> prefilteredMembers;
				IFilterViewModel filterViewModel = parentFilterMember.FilterViewModel;
				if ( filterViewModel != null && _filterViewModelPreFilteredMembers.TryGetValue( filterViewModel, out prefilteredMembers ) )
				{
					for ( int i = prefilteredMembers.Count - 1; i >= 0; i-- )
					{
						PrefilteredMemberInfo rootMember = prefilteredMembers[ i ];
						DrillFilterMember( rootMember, filterViewModel, null );
					}
				}
			}
		}

		/// <summary>
		/// Walks one tree level per call. Example for chain [Region] → [North], with [North]
		/// selected: [Region] has no children yet, so it is expanded. After the load completes, the
		/// re-drill finds its children and recurses with the Child, and [North] is selected, which
		/// ends the chain.
		/// </summary>
		private void DrillFilterMember( PrefilteredMemberInfo rootMember, IFilterViewModel filterViewModel, IFilterMember parentFilterMember )
		{
			IEnumerable<IFilterMember> filterMembers = parentFilterMember == null ? filterViewModel.FilterMembers : parentFilterMember.FilterMembers;
			if ( filterMembers != null )
			{
				bool childMemberResolved = false;
				foreach ( IFilterMember filterMember in filterMembers )
				{
					if ( filterMember.Member.UniqueName != rootMember.UniqueName )
					{
						continue;
					}
					if ( filterMember.FilterMembers == null && !rootMember.IsSelected )
					{
						filterMember.IsSelected = false;
						filterMember.IsExpanded = true;
					}
					else if ( rootMember.IsSelected )
					{
						filterMember.IsSelected = true;
						UnsubscribeLoadMembersNotifications( filterViewModel, rootMember );
					}
					else
					{
						DrillFilterMember( rootMember.Child, filterViewModel, filterMember );
					}
					childMemberResolved = true;
				}
				// No member at this level matched, so the chain ends here; with a parent that is
				// not selected, the parent is selected and collapsed instead.
				if ( !childMemberResolved )
				{
					if ( parentFilterMember != null && parentFilterMember.IsSelected == false )
					{
						// if parentFilterMember.IsSelected == false - it is a 'deadend' member, we should stop at in.
						// for example if rootMember.IsSelected == false (It is neither set nor deselected, but some of members of the hierarchy should be selected),
						// then filterViewModel.FilterMembers will be an empty collection - no selected members were found in the hierarchy.
						// It's a shortcut for bunch of some 'deadend' members (for example lowest tier of time dimension - 'day')
						// They cannot have children, so no need to run 'expand' for them.

						parentFilterMember.IsSelected = true;
						parentFilterMember.IsExpanded = false;
					}
					UnsubscribeLoadMembersNotifications( filterViewModel, rootMember );
					return;
				}
			}
		}

		private void UnsubscribeLoadMembersNotifications( IFilterViewModel filterViewModel, PrefilteredMemberInfo rootMember )
		{
			List<PrefilteredMemberInfo> prefilteredMembers;
			if ( _filterViewModelPreFilteredMembers.TryGetValue( filterViewModel, out prefilteredMembers ) )
			{
				// The lists hold chain roots, so the walk climbs to the root before removing it.
				while ( rootMember.Parent != null )
				{
					rootMember = rootMember.Parent;
				}
				prefilteredMembers.Remove( rootMember );
				// Once a view model has no chains left, its provider handler is detached and its
				// entry dropped; when no view model is pending, the grid is refreshed once.
				if ( prefilteredMembers.Count == 0 )
				{
					filterViewModel.DataProvider.LoadMembersCompleted -= FilterViewModelLoadMembersCompleted;
					_filterViewModelPreFilteredMembers.Remove( filterViewModel );
					if ( _filterViewModelPreFilteredMembers.Count == 0 )
					{
						RefreshGrid();
					}
				}
			}
		}

		public override IFilterViewModel CreateFilterViewModel( IHierarchy hierarchy )
		{
			// Returns null for a missing hierarchy, cube or parent dimension, or for a dimension
			// absent from the current cube; otherwise member loading starts at once.
			if ( hierarchy == null || Cube == null || hierarchy.ParentDimension == null || Cube.Dimensions[ hierarchy.ParentDimension.UniqueName ] == null )
			{
				return null;
			}
			IFilterViewModel filterViewModel = new FilterViewModelBase( DataProvider, Cube, hierarchy, ParentInFront );
			filterViewModel.LoadFilterMembersAsync();
			return filterViewModel;
		}

		public override IMeasureViewModel CreateMeasureViewModel( IMeasure measure )
		{
			// Null unless the measure exists in the current cube.
			if ( measure == null || Cube == null || Cube.Measures[ measure.UniqueName ] == null )
			{
				return null;
			}
			return new BaseMeasureViewModel( this, DataProvider, Cube, measure );
		}

		/// <summary>
		/// Runs on the background worker's thread. It starts the command asynchronously and polls
		/// every 300 ms until the completion handler clears the flag.
		/// </summary>
		protected override void BuildDataInternal( BackgroundWorker backgroundWorker, DoWorkEventArgs e )
		{
			_buildDataException = null;
			_buildDataEventArgs = e;
			_buildDataWorking = true;
			AnalyticsCommand analyticsCommand = new AnalyticsCommand( Database as Model.Database, DataProvider.ConnectionSettings )
			{
				ParentInFront = ParentInFront
			};
			// The build's fields are shared with the next build, so a reply that comes once this
			// build is cancelled or over is dropped.
			analyticsCommand.ExecuteCommandCompleted += ( sender, args ) => { if ( backgroundWorker.IsBusy && !backgroundWorker.CancellationPending ) AnalyticsCommandExecuteCommandCompleted( sender, args ); };
			analyticsCommand.ExecuteCommandAsync( CurrentQuery );
			while ( _buildDataWorking )
			{
				if ( backgroundWorker.CancellationPending )
				{
					// On cancellation the command is asked to stop and the method returns at once,
					// without waiting for a completion event; the shared flag is left to the next
					// build.
					analyticsCommand.ExecuteCommandCancelAsync();
					return;
				}
				Thread.Sleep( 300 );
			}
			if ( _buildDataException != null )
			{
				// Throwing on the worker thread lets BackgroundWorker report the command's error
				// to its completion.
				throw _buildDataException;
			}
		}

		/// <summary>
		/// Copies the result or the error into the worker's event args, together with the cancelled
		/// flag, and clears the flag last so the polling loop sees the filled args.
		/// </summary>
		private void AnalyticsCommandExecuteCommandCompleted( object sender, ExecuteCommandCompletedEventArgs e )
		{
			if ( e.Error != null )
			{
				_buildDataEventArgs.Cancel = e.Cancelled;
				_buildDataException = e.Error;
			}
			else
			{
				_buildDataEventArgs.Result = e.Result;
				_buildDataEventArgs.Cancel = e.Cancelled;
			}
			_buildDataWorking = false;
		}
	}
}
