// Stand-in for the OLAP model library's pivot data-source base: loads the schema, the cubes of a
// database and the metadata of the chosen cube through the data provider, holds the rows,
// columns, filters and measures of the pivot layout, and builds the data on a background worker.
// Querying, restoring a saved layout and drilling are left to the derived data source.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using Infragistics.Olap.Data;
using Infragistics.Olap.Data.Xmla;

namespace Infragistics.Olap
{
	/// <summary>
	/// The items of one area of a pivot layout, with the saved value it is restored from.
	/// </summary>
	public class AreaItemsCollection : ObservableCollection<IAreaItemViewModel>
	{
		/// <summary>
		/// The saved hierarchies of the area, as "[Dimension].[Hierarchy]" each followed by the
		/// unique names of its selected members in braces.
		/// </summary>
		public string InitialValue { get; set; }
	}

	public abstract class DataSourceBase : IOlapViewModel, INotifyPropertyChanged
	{
		#region Fields

		private ICube _cube;
		private IDatabase _database;
		private int _pendingCubeLoads;
		private BackgroundWorker _worker;

		#endregion Fields

		#region Constructor

		protected DataSourceBase(IDataProvider dataProvider)
		{
			DataProvider = dataProvider;
			IsSchemaDirty = true;
			SortDescriptors = new ObservableCollection<object>();
			Rows = Area(e => OnRowsChanged(e));
			Columns = Area(e => OnColumnsChanged(e));
			Filters = Area(e => OnFiltersChanged(e));
			Measures = Area(e => OnMeasuresChanged(e));
			dataProvider.LoadSchemaCompleted += (sender, e) =>
			{
				IsSchemaDirty = e.Error != null || e.Cancelled;
				OnSchemaLoaded(e);
			};
			dataProvider.LoadCubesCompleted += (sender, e) =>
			{
				if (e.Error == null && !e.Cancelled)
				{
					Cubes = e.Result.Cubes;
					OnPropertyChanged("Cubes");
				}
			};
			dataProvider.LoadDimensionsCompleted += CubeMetadataLoaded;
			dataProvider.LoadMeasuresCompleted += CubeMetadataLoaded;
		}

		#endregion Constructor

		#region Events

		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Raised when a build of the data completes and is not cancelled; its result is the
		/// <see cref="IResult"/>, or its error the failure of the build.
		/// </summary>
		public event EventHandler<RunWorkerCompletedEventArgs> BuildDataCompleted;

		#endregion Events

		#region Properties

		public IDataProvider DataProvider { get; private set; }

		public bool IsSchemaDirty { get; private set; }

		/// <summary>
		/// Gets or sets the database; setting it loads its cubes.
		/// </summary>
		public IDatabase Database
		{
			get { return _database; }
			set
			{
				_database = value;
				LoadCubesAsync(value.Name);
			}
		}

		/// <summary>
		/// The cubes of the database, once they are loaded.
		/// </summary>
		public OlapElementCollection<ICube> Cubes { get; private set; }

		/// <summary>
		/// Gets or sets the cube; setting it loads its dimensions and measures, then restores the
		/// saved rows, columns and filters and calls <see cref="OnCubeChanged"/>.
		/// </summary>
		public ICube Cube
		{
			get { return _cube; }
			set
			{
				_cube = value;
				_pendingCubeLoads = 2;
				DataProvider.LoadDimensionsAsync(value);
				DataProvider.LoadMeasuresAsync(value);
			}
		}

		public AreaItemsCollection Rows { get; private set; }
		public AreaItemsCollection Columns { get; private set; }
		public AreaItemsCollection Filters { get; private set; }
		public AreaItemsCollection Measures { get; private set; }
		public ObservableCollection<object> SortDescriptors { get; private set; }

		/// <summary>
		/// While true, changes of the layout areas are not passed on to the On...Changed methods.
		/// </summary>
		public bool ChangesSuppressed { get; set; }

		public bool ParentInFront { get; set; }

		/// <summary>
		/// True when the layout is being restored from saved values.
		/// </summary>
		public bool HasInitializationData { get; set; }

		/// <summary>
		/// The result of the last build of the data.
		/// </summary>
		public IResult Result { get; private set; }

		#endregion Properties

		#region Methods

		public virtual void LoadSchemaAsync()
		{
			DataProvider.LoadSchemaAsync();
		}

		protected void LoadCubesAsync(string catalogName)
		{
			DataProvider.LoadCubesAsync(catalogName);
		}

		/// <summary>
		/// Swaps the items of the rows and the columns.
		/// </summary>
		public virtual void PivotGrid()
		{
			List<IAreaItemViewModel> rows = Rows.ToList(), columns = Columns.ToList();
			Rows.Clear();
			Columns.Clear();
			columns.ForEach(Rows.Add);
			rows.ForEach(Columns.Add);
		}

		/// <summary>
		/// Makes the query of the current layout and builds its data.
		/// </summary>
		public void RefreshGrid()
		{
			InitializeQuery();
			BuildDataAsync();
		}

		/// <summary>
		/// Runs <see cref="BuildDataInternal"/> on a background worker and keeps its result; a build
		/// still running is cancelled.
		/// </summary>
		public void BuildDataAsync()
		{
			if (_worker != null && _worker.IsBusy)
				_worker.CancelAsync();
			var worker = _worker = new BackgroundWorker { WorkerSupportsCancellation = true };
			worker.DoWork += (sender, e) =>
			{
				BuildDataInternal(worker, e);
				e.Cancel |= worker.CancellationPending;
			};
			worker.RunWorkerCompleted += (sender, e) =>
			{
				if (e.Cancelled)
					return;
				if (e.Error == null)
				{
					Result = (IResult)e.Result;
					OnPropertyChanged("Result");
				}
				BuildDataCompleted?.Invoke(this, e);
			};
			worker.RunWorkerAsync();
		}

		public abstract void SwitchAxisMember(IMember axisMember);
		public abstract IFilterViewModel CreateFilterViewModel(IHierarchy hierarchy);
		public abstract IMeasureViewModel CreateMeasureViewModel(IMeasure measure);
		protected abstract void InitializeQuery();
		protected abstract void BuildDataInternal(BackgroundWorker backgroundWorker, DoWorkEventArgs e);
		protected abstract void OnSchemaLoaded(LoadSchemaCompletedEventArgs e);

		/// <summary>
		/// Restores the saved items of an area of the layout from its <see cref="AreaItemsCollection.InitialValue"/>.
		/// </summary>
		protected abstract void UpdateHierarchiesCollection(AreaItemsCollection hierarchiesCollection);

		protected virtual void OnCubeChanged()
		{
			OnPropertyChanged("Cube");
		}

		protected virtual void OnRowsChanged(NotifyCollectionChangedEventArgs args)
		{
		}

		protected virtual void OnColumnsChanged(NotifyCollectionChangedEventArgs args)
		{
		}

		protected virtual void OnFiltersChanged(NotifyCollectionChangedEventArgs args)
		{
		}

		protected virtual void OnMeasuresChanged(NotifyCollectionChangedEventArgs args)
		{
		}

		protected void OnPropertyChanged(string propertyName)
		{
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}

		private AreaItemsCollection Area(Action<NotifyCollectionChangedEventArgs> changed)
		{
			var area = new AreaItemsCollection();
			area.CollectionChanged += (sender, e) =>
			{
				if (!ChangesSuppressed)
					changed(e);
			};
			return area;
		}

		private void CubeMetadataLoaded(object sender, AsyncCompletedEventArgs e)
		{
			if (Interlocked.Decrement(ref _pendingCubeLoads) != 0)
				return;
			UpdateHierarchiesCollection(Rows);
			UpdateHierarchiesCollection(Columns);
			UpdateHierarchiesCollection(Filters);
			OnCubeChanged();
		}

		#endregion Methods
	}
}
