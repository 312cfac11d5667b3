// Stand-in for the enumerations of the OLAP model library that the pivot data provider reads
// and parses (the names are those the schema manager service sends).
namespace Infragistics.Olap
{
	/// <summary>
	/// How the values of a measure are aggregated.
	/// </summary>
	public enum MeasureAggregator
	{
		None,
		Sum,
		Count
	}

	/// <summary>
	/// The kind of a dimension.
	/// </summary>
	public enum DimensionType
	{
		Regular,
		Time
	}

	/// <summary>
	/// How a hierarchy was defined.
	/// </summary>
	public enum HierarchyOrigin
	{
		UserHierarchy,
		AttributeHierarchy
	}
}
