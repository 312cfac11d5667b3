// Stand-in for the OLAP model library's view models of the items of a pivot layout: a filter
// (the members of one hierarchy, loaded through the data provider, with their selection and
// expansion), a measure and the list of measures on an axis.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using Infragistics.Olap.Data;

namespace Infragistics.Olap
{
	#region Interfaces

	/// <summary>
	/// A view model that loads an OLAP schema and can hold back its change notifications.
	/// </summary>
	public interface IOlapViewModel
	{
		bool ChangesSuppressed { get; set; }
		void LoadSchemaAsync();
	}

	/// <summary>
	/// An item of the rows, columns, filters or measures of a pivot layout.
	/// </summary>
	public interface IAreaItemViewModel
	{
	}

	public interface IFilterViewModel : IAreaItemViewModel
	{
		IDataProvider DataProvider { get; }
		IHierarchy Hierarchy { get; }
		bool ParentInFront { get; }
		/// <summary>
		/// The filter members of the hierarchy's top level; null until they are loaded.
		/// </summary>
		ObservableCollection<IFilterMember> FilterMembers { get; }
		void LoadFilterMembersAsync();
		/// <summary>
		/// Raised when filter members are loaded; the user state is null for the top level, or
		/// the filter member whose children were loaded.
		/// </summary>
		event EventHandler<AsyncCompletedEventArgs> LoadFilterMembersCompleted;
	}

	public interface IMeasureViewModel : IAreaItemViewModel
	{
		IMeasure Measure { get; }
	}

	public interface IMeasureListViewModel : IAreaItemViewModel
	{
		OlapElementCollection<IMeasure> Measures { get; }
	}

	#endregion Interfaces

	#region FilterViewModelBase

	public class FilterViewModelBase : IFilterViewModel
	{
		public FilterViewModelBase(IDataProvider dataProvider, ICube cube, IHierarchy hierarchy, bool parentInFront)
		{
			DataProvider = dataProvider;
			Cube = cube;
			Hierarchy = hierarchy;
			ParentInFront = parentInFront;
			// Subscribed at construction, so the filter members are in place before later
			// listeners of the same completion read them.
			dataProvider.LoadMembersCompleted += DataProviderLoadMembersCompleted;
		}

		public event EventHandler<AsyncCompletedEventArgs> LoadFilterMembersCompleted;

		public IDataProvider DataProvider { get; private set; }
		public ICube Cube { get; private set; }
		public IHierarchy Hierarchy { get; private set; }
		public bool ParentInFront { get; private set; }
		public ObservableCollection<IFilterMember> FilterMembers { get; private set; }

		/// <summary>
		/// Loads the members of the hierarchy's top level (depth 0) as the filter members.
		/// </summary>
		public void LoadFilterMembersAsync()
		{
			DataProvider.LoadMembersAsync(Cube, Hierarchy.Levels[0]);
		}

		private void DataProviderLoadMembersCompleted(object sender, AsyncCompletedEventArgs e)
		{
			FilterMember parent = e.UserState as FilterMember;
			if (e.UserState != Hierarchy.Levels[0] && (parent == null || parent.FilterViewModel != this))
				return;

			if (e.Error == null && !e.Cancelled)
			{
				IEnumerable<IMember> members = parent == null ? Hierarchy.Levels[0].Members : parent.Member.Members;
				var filterMembers = new ObservableCollection<IFilterMember>(members.Select(m => new FilterMember(this, parent, m)));
				if (parent == null)
					FilterMembers = filterMembers;
				else
					parent.FilterMembers = filterMembers;
			}
			LoadFilterMembersCompleted?.Invoke(this, new AsyncCompletedEventArgs(e.Error, e.Cancelled, parent));
		}
	}

	/// <summary>
	/// A member in a filter view model. A new member is selected when its parent is.
	/// </summary>
	public class FilterMember : IFilterMember
	{
		private readonly FilterViewModelBase _filterViewModel;
		private readonly FilterMember _parent;
		private bool? _isSelected;
		private bool _isExpanded;

		public FilterMember(FilterViewModelBase filterViewModel, FilterMember parent, IMember member)
		{
			_filterViewModel = filterViewModel;
			_parent = parent;
			_isSelected = parent == null || parent.IsSelected == true;
			Member = member;
		}

		public IMember Member { get; private set; }

		public IFilterViewModel FilterViewModel
		{
			get { return _filterViewModel; }
		}

		public ObservableCollection<IFilterMember> FilterMembers { get; internal set; }

		/// <summary>
		/// Selecting or unselecting a member does the same to its loaded descendants; a parent is
		/// then selected when all its children are, unselected when none are, and null otherwise.
		/// </summary>
		public bool? IsSelected
		{
			get { return _isSelected; }
			set
			{
				Select(value);
				for (FilterMember parent = _parent; parent != null; parent = parent._parent)
					parent._isSelected = parent.FilterMembers.All(m => m.IsSelected == true) ? true
						: parent.FilterMembers.All(m => m.IsSelected == false) ? false : (bool?)null;
			}
		}

		/// <summary>
		/// Expanding a member whose children are not loaded loads them through the data provider.
		/// </summary>
		public bool IsExpanded
		{
			get { return _isExpanded; }
			set
			{
				_isExpanded = value;
				if (value && FilterMembers == null)
					_filterViewModel.DataProvider.LoadMembersAsync(_filterViewModel.Cube, this);
			}
		}

		private void Select(bool? value)
		{
			_isSelected = value;
			if (value != null && FilterMembers != null)
				foreach (FilterMember child in FilterMembers)
					child.Select(value);
		}
	}

	#endregion FilterViewModelBase

	#region Measure view models

	public class BaseMeasureViewModel : IMeasureViewModel
	{
		public BaseMeasureViewModel(IOlapViewModel dataSource, IDataProvider dataProvider, ICube cube, IMeasure measure)
		{
			Measure = measure;
		}

		public IMeasure Measure { get; private set; }
	}

	/// <summary>
	/// Several measures as one item of the rows or columns.
	/// </summary>
	public class MeasureListViewModel : IMeasureListViewModel
	{
		public MeasureListViewModel(IList<IMeasure> measures)
		{
			Measures = new OlapElementCollection<IMeasure>(measures);
		}

		public OlapElementCollection<IMeasure> Measures { get; private set; }
	}

	#endregion Measure view models
}
