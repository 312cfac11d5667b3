// Stand-in for the OLAP model library's query and result classes: tuples, member and measure
// sets, query axes and queries that a data provider renders into a statement, and the result
// axes and cells it builds from the answer.
using System.Collections.ObjectModel;

namespace Infragistics.Olap.Data.Base
{
	public class Tuple : ITuple
	{
		public Tuple(OlapElementCollection<IMember> members)
		{
			Members = members;
		}

		public OlapElementCollection<IMember> Members { get; private set; }
	}

	/// <summary>
	/// Members of one hierarchy for an axis, less the members excepted from their parents'
	/// expansion.
	/// </summary>
	public class QueryMemberSet : IMemberSet
	{
		public QueryMemberSet(ReadOnlyCollection<ITuple> tuples, OlapElementCollection<IMember> exceptMembers, bool parentInFront)
		{
			Tuples = tuples;
			ExceptMembers = exceptMembers;
			ParentInFront = parentInFront;
		}

		public ReadOnlyCollection<ITuple> Tuples { get; private set; }
		public OlapElementCollection<IMember> ExceptMembers { get; private set; }
		public bool ParentInFront { get; private set; }
	}

	public class QueryMeasureSet : IMeasureSet
	{
		public QueryMeasureSet(OlapElementCollection<IMeasure> measures)
		{
			Measures = measures;
		}

		public OlapElementCollection<IMeasure> Measures { get; private set; }
	}

	public class QueryAxis : IQueryAxis
	{
		public QueryAxis(ReadOnlyCollection<IQuerySet> sets, ReadOnlyCollection<ITuple> tuples)
		{
			Sets = sets;
			Tuples = tuples;
		}

		public ReadOnlyCollection<IQuerySet> Sets { get; private set; }
		public ReadOnlyCollection<ITuple> Tuples { get; private set; }
	}

	/// <summary>
	/// A query of a cube: row and column axes and the slicer; an axis that is not used is null.
	/// </summary>
	public class Query : IQuery
	{
		public Query(IQueryAxis rowAxis, IQueryAxis columnAxis, IQueryAxis slicerAxis, ICube cube)
		{
			RowAxis = rowAxis;
			ColumnAxis = columnAxis;
			SlicerAxis = slicerAxis;
			Cube = cube;
		}

		public IQueryAxis RowAxis { get; private set; }
		public IQueryAxis ColumnAxis { get; private set; }
		public IQueryAxis SlicerAxis { get; private set; }
		public ICube Cube { get; private set; }
	}
}

namespace Infragistics.Olap.Data.Xmla.SqlAnalysisServices2008
{
	/// <summary>
	/// A member of a result axis, as the analysis server describes it.
	/// </summary>
	public class Member : Base.Member
	{
		public Member(string name, string uniqueName, string caption, string parentUniqueName, string levelName, int levelDepth, ILevel parentLevel, int childCount, bool drilledDown, bool parentSameAsPrevious, bool isTotal)
			: base(name, uniqueName, caption, parentUniqueName, levelName, levelDepth, parentLevel, childCount, drilledDown, parentSameAsPrevious, isTotal)
		{
		}
	}

	/// <summary>
	/// A position of a result axis.
	/// </summary>
	public class Tuple : Base.Tuple
	{
		public Tuple(OlapElementCollection<IMember> members)
			: base(members)
		{
		}
	}
}

namespace Infragistics.Olap.Metadata
{
	using Infragistics.Olap.Data;

	public class Cell : ICell
	{
		public Cell(object value, string formattedValue)
		{
			Value = value;
			FormattedValue = formattedValue;
		}

		public object Value { get; private set; }
		public string FormattedValue { get; private set; }
	}

	public class ResultAxis : IResultAxis
	{
		public ResultAxis(ReadOnlyCollection<ITuple> tuples, int[] hierarchyOrigins)
		{
			Tuples = tuples;
			HierarchyOrigins = hierarchyOrigins;
		}

		public ReadOnlyCollection<ITuple> Tuples { get; private set; }
		public int[] HierarchyOrigins { get; private set; }
	}

	public class Result : IResult
	{
		public Result(IResultAxis rowAxis, IResultAxis columnAxis, ICell[,] cells)
		{
			RowAxis = rowAxis;
			ColumnAxis = columnAxis;
			Cells = cells;
		}

		public IResultAxis RowAxis { get; private set; }
		public IResultAxis ColumnAxis { get; private set; }
		public ICell[,] Cells { get; private set; }
	}
}
