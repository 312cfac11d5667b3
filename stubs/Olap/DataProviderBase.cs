// Stand-in for the OLAP model library's data provider base: the operations a data provider
// implements, the completion events it raises through the On...Completed methods, and the
// helpers that fill the model with what it loads; the member chains a pivot data source restores.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Infragistics.Olap.Data;
using Infragistics.Olap.Data.Base;

namespace Infragistics.Olap
{
	/// <summary>
	/// The settings a connection to an OLAP source is made with.
	/// </summary>
	public interface IConnectionSettings
	{
	}

	public interface IOlapConnection
	{
		IConnectionSettings ConnectionSettings { get; }
	}

	/// <summary>
	/// Loads the schema, metadata and members of OLAP cubes asynchronously.
	/// </summary>
	public interface IDataProvider
	{
		IConnectionSettings ConnectionSettings { get; }
		void LoadSchemaAsync();
		void LoadCubesAsync(string catalogName);
		void LoadDimensionsAsync(ICube cube);
		void LoadMeasuresAsync(ICube cube);
		void LoadMembersAsync(ICube cube, ILevel level);
		void LoadMembersAsync(ICube cube, IFilterMember filterMember);
		void LoadMembers(ICube cube, IFilterViewModel filterViewModel, string uniqueName, MemberTreeOperation operation, Action<IFilterViewModel, PrefilteredMemberInfo> membersChainResolved);
		event EventHandler<LoadSchemaCompletedEventArgs> LoadSchemaCompleted;
		event EventHandler<LoadCubesCompletedEventArgs> LoadCubesCompleted;
		event EventHandler<AsyncCompletedEventArgs> LoadDimensionsCompleted;
		event EventHandler<AsyncCompletedEventArgs> LoadMeasuresCompleted;
		/// <summary>
		/// Raised when a LoadMembersAsync completes; its user state is the level, member or filter
		/// member whose members were loaded.
		/// </summary>
		event EventHandler<AsyncCompletedEventArgs> LoadMembersCompleted;
	}

	/// <summary>
	/// The base of data providers.
	/// </summary>
	public abstract class DataProviderBase : IDataProvider
	{
		#region Events

		public event EventHandler<LoadSchemaCompletedEventArgs> LoadSchemaCompleted;
		public event EventHandler<LoadCubesCompletedEventArgs> LoadCubesCompleted;
		public event EventHandler<AsyncCompletedEventArgs> LoadDimensionsCompleted;
		public event EventHandler<AsyncCompletedEventArgs> LoadMeasuresCompleted;
		public event EventHandler<AsyncCompletedEventArgs> LoadMeasureGroupsCompleted;
		public event EventHandler<AsyncCompletedEventArgs> LoadMembersCompleted;

		#endregion Events

		#region Operations

		public abstract IConnectionSettings ConnectionSettings { get; }
		public abstract void LoadSchemaAsync();
		public abstract void LoadCubesAsync(string catalogName);
		public abstract void LoadDimensionsAsync(ICube cube);
		public abstract void LoadMeasuresAsync(ICube cube);
		public abstract void LoadMeasureGroupsAsync(ICube cube);
		public abstract void LoadMeasureGroupDimensionsAsync(ICube cube);
		public abstract void LoadMembersAsync(ICube cube, ILevel level);
		public abstract void LoadMembersAsync(ICube cube, IMember parentMember);
		public abstract void LoadMembersAsync(ICube cube, IFilterMember filterMember);

		/// <summary>
		/// Finds the member with the given unique name in the filter view model's hierarchy and
		/// gives the chain of its ancestors from the top level down to it: every link unselected
		/// but the member itself. The levels below the top are loaded for it; a name that is not
		/// found gives no chain.
		/// </summary>
		public void LoadMembers(ICube cube, IFilterViewModel filterViewModel, string uniqueName, MemberTreeOperation operation, Action<IFilterViewModel, PrefilteredMemberInfo> membersChainResolved)
		{
			List<ILevel> pending = filterViewModel.Hierarchy.Levels.Skip(1).ToList();
			EventHandler<AsyncCompletedEventArgs> handler = null;
			handler = (sender, e) =>
			{
				lock (pending)
					if (!pending.Remove(e.UserState as ILevel) || pending.Count > 0)
						return;
				LoadMembersCompleted -= handler;

				var parents = filterViewModel.Hierarchy.Levels.Skip(1).SelectMany(l => l.Members).ToDictionary(m => m.UniqueName, m => m.ParentUniqueName);
				foreach (string top in parents.Values.Where(p => p != null && !parents.ContainsKey(p)).Distinct().ToList())
					parents[top] = null;
				if (!parents.ContainsKey(uniqueName))
					return;
				PrefilteredMemberInfo link = null;
				for (string name = uniqueName; name != null; name = parents[name])
					link = new PrefilteredMemberInfo(name, link == null, link);
				membersChainResolved(filterViewModel, link);
			};
			LoadMembersCompleted += handler;
			foreach (ILevel level in pending.ToList())
				LoadMembersAsync(cube, level);
		}

		#endregion Operations

		#region Completion

		protected virtual void OnLoadSchemaCompleted(LoadSchemaCompletedEventArgs e)
		{
			LoadSchemaCompleted?.Invoke(this, e);
		}

		protected virtual void OnLoadCubesCompleted(LoadCubesCompletedEventArgs e)
		{
			LoadCubesCompleted?.Invoke(this, e);
		}

		protected virtual void OnLoadDimensionsCompleted(AsyncCompletedEventArgs e)
		{
			LoadDimensionsCompleted?.Invoke(this, e);
		}

		protected virtual void OnLoadMeasuresCompleted(AsyncCompletedEventArgs e)
		{
			LoadMeasuresCompleted?.Invoke(this, e);
		}

		protected virtual void OnLoadMeasureGroupsCompleted(AsyncCompletedEventArgs e)
		{
			LoadMeasureGroupsCompleted?.Invoke(this, e);
		}

		protected virtual void OnLoadMembersCompleted(AsyncCompletedEventArgs e)
		{
			LoadMembersCompleted?.Invoke(this, e);
		}

		#endregion Completion

		#region Model helpers

		protected static void AddDimension(Cube cube, Dimension dimension)
		{
			cube.DimensionList.Add(dimension);
		}

		protected static void AddHierarchy(Dimension dimension, Hierarchy hierarchy)
		{
			dimension.HierarchyList.Add(hierarchy);
		}

		protected static void AddLevel(Hierarchy hierarchy, Level level)
		{
			hierarchy.LevelList.Add(level);
		}

		protected static void AddMeasure(Cube cube, Measure measure)
		{
			cube.MeasureList.Add(measure);
		}

		protected static void AddMeasureGroup(Cube cube, MeasureGroup measureGroup)
		{
			cube.MeasureGroupList.Add(measureGroup);
		}

		protected static void AddMember(Level level, Member member)
		{
			level.MemberList.Add(member);
		}

		protected static void AddMember(Member parentMember, Member member)
		{
			parentMember.MemberList.Add(member);
		}

		protected static void ClearMemberChildren(Level level)
		{
			level.MemberList.Clear();
		}

		protected static void ClearMemberChildren(Member member)
		{
			member.MemberList.Clear();
		}

		#endregion Model helpers
	}

	/// <summary>
	/// What a member chain stands for in <see cref="IDataProvider.LoadMembers"/>.
	/// </summary>
	public enum MemberTreeOperation
	{
		/// <summary>
		/// The member is selected with all its children.
		/// </summary>
		Children
	}

	/// <summary>
	/// A link of a chain of members from a top-level member down to a member to select.
	/// </summary>
	public class PrefilteredMemberInfo
	{
		public PrefilteredMemberInfo(string uniqueName, bool isSelected, PrefilteredMemberInfo child)
		{
			UniqueName = uniqueName;
			IsSelected = isSelected;
			Child = child;
			if (child != null)
				child.Parent = this;
		}

		public string UniqueName { get; private set; }
		public bool IsSelected { get; private set; }
		public PrefilteredMemberInfo Child { get; private set; }
		public PrefilteredMemberInfo Parent { get; private set; }
	}

	public class LoadSchemaCompletedEventArgs : AsyncCompletedEventArgs
	{
		public LoadSchemaCompletedEventArgs(ISchema result, Exception error, bool cancelled, object userState)
			: base(error, cancelled, userState)
		{
			Result = result;
		}

		public ISchema Result { get; private set; }
	}

	/// <summary>
	/// Completion of a cube load; the result is the schema the cubes were added to.
	/// </summary>
	public class LoadCubesCompletedEventArgs : AsyncCompletedEventArgs
	{
		public LoadCubesCompletedEventArgs(ISchema result, Exception error, bool cancelled, object userState)
			: base(error, cancelled, userState)
		{
			Result = result;
		}

		public ISchema Result { get; private set; }
	}

	public class ExecuteCommandCompletedEventArgs : AsyncCompletedEventArgs
	{
		public ExecuteCommandCompletedEventArgs(IResult result, Exception error, bool cancelled, object userState)
			: base(error, cancelled, userState)
		{
			Result = result;
		}

		public IResult Result { get; private set; }
	}
}
