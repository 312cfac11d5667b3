// Stand-in for the interfaces of the OLAP model library (schema, cube metadata, members, queries
// and results) that the pivot data provider builds and reads.
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Infragistics.Olap.Data
{
	/// <summary>
	/// An element of the OLAP model, found in an <see cref="OlapElementCollection{T}"/> by its name.
	/// </summary>
	public interface IOlapElement
	{
		string Name { get; }
		string UniqueName { get; }
		string Caption { get; }
	}

	/// <summary>
	/// The databases of a server and the cubes loaded from them.
	/// </summary>
	public interface ISchema
	{
		OlapElementCollection<Xmla.IDatabase> Databases { get; }
		OlapElementCollection<ICube> Cubes { get; }
	}

	public interface ICube : IOlapElement
	{
		OlapElementCollection<IDimension> Dimensions { get; }
		OlapElementCollection<IMeasure> Measures { get; }
		OlapElementCollection<IMeasureGroup> MeasureGroups { get; }
	}

	public interface IDimension : IOlapElement
	{
		DimensionType DimensionType { get; }
		OlapElementCollection<IHierarchy> Hierarchies { get; }
	}

	public interface IHierarchy : IOlapElement
	{
		string DefaultMember { get; }
		IDimension ParentDimension { get; }
		/// <summary>
		/// The levels in depth order: index 0 is depth 0.
		/// </summary>
		OlapElementCollection<ILevel> Levels { get; }
	}

	public interface ILevel : IOlapElement
	{
		int Depth { get; }
		IHierarchy ParentHierarchy { get; }
		OlapElementCollection<IMember> Members { get; }
	}

	public interface IMeasure : IOlapElement
	{
		MeasureAggregator Aggregator { get; }
	}

	public interface IMeasureGroup : IOlapElement
	{
	}

	public interface IMember : IOlapElement
	{
		string ParentUniqueName { get; }
		string LevelName { get; }
		int LevelDepth { get; }
		ILevel ParentLevel { get; }
		int ChildCount { get; }
		bool DrilledDown { get; }
		bool ParentSameAsPrevious { get; }
		bool IsTotal { get; }
		/// <summary>
		/// The child members loaded so far.
		/// </summary>
		OlapElementCollection<IMember> Members { get; }
	}

	/// <summary>
	/// A member as a filter view model shows it: selected, partly selected (null) or not, and
	/// expanded into its child filter members once they are loaded.
	/// </summary>
	public interface IFilterMember
	{
		IMember Member { get; }
		IFilterViewModel FilterViewModel { get; }
		bool? IsSelected { get; set; }
		bool IsExpanded { get; set; }
		/// <summary>
		/// Null until the children are loaded.
		/// </summary>
		ObservableCollection<IFilterMember> FilterMembers { get; }
	}

	public interface ITuple
	{
		OlapElementCollection<IMember> Members { get; }
	}

	public interface IQuery
	{
		IQueryAxis RowAxis { get; }
		IQueryAxis ColumnAxis { get; }
		IQueryAxis SlicerAxis { get; }
		ICube Cube { get; }
	}

	public interface IQueryAxis
	{
		ReadOnlyCollection<IQuerySet> Sets { get; }
		ReadOnlyCollection<ITuple> Tuples { get; }
	}

	public interface IQuerySet
	{
	}

	public interface IMemberSet : IQuerySet
	{
		ReadOnlyCollection<ITuple> Tuples { get; }
		OlapElementCollection<IMember> ExceptMembers { get; }
		bool ParentInFront { get; }
	}

	public interface IMeasureSet : IQuerySet
	{
		OlapElementCollection<IMeasure> Measures { get; }
	}

	/// <summary>
	/// The answer to a query: its two axes and the cells, indexed [row, column].
	/// </summary>
	public interface IResult
	{
		IResultAxis RowAxis { get; }
		IResultAxis ColumnAxis { get; }
		ICell[,] Cells { get; }
	}

	public interface IResultAxis
	{
		ReadOnlyCollection<ITuple> Tuples { get; }
		/// <summary>
		/// For each hierarchy on the axis, the index where the next one's columns begin.
		/// </summary>
		int[] HierarchyOrigins { get; }
	}

	public interface ICell
	{
		object Value { get; }
		string FormattedValue { get; }
	}
}

namespace Infragistics.Olap.Data.Xmla
{
	public interface IDatabase : IOlapElement
	{
	}
}
