// Stand-in for the OLAP model library's base metadata classes (cube, dimension, hierarchy, level,
// measure, measure group, member). Data providers derive from them and fill them through the
// helpers of DataProviderBase.
using System.Collections.Generic;

namespace Infragistics.Olap.Data.Base
{
	/// <summary>
	/// A cube with its dimensions, measures and measure groups.
	/// </summary>
	public class Cube : ICube
	{
		internal readonly List<IDimension> DimensionList = new List<IDimension>();
		internal readonly List<IMeasure> MeasureList = new List<IMeasure>();
		internal readonly List<IMeasureGroup> MeasureGroupList = new List<IMeasureGroup>();

		public Cube(string name, string catalogName, string caption, string description)
		{
			Name = name;
			CatalogName = catalogName;
			Caption = caption;
			Description = description;
		}

		public string Name { get; private set; }
		public string UniqueName { get { return Name; } }
		public string CatalogName { get; private set; }
		public string Caption { get; private set; }
		public string Description { get; private set; }
		public OlapElementCollection<IDimension> Dimensions { get { return new OlapElementCollection<IDimension>(DimensionList); } }
		public OlapElementCollection<IMeasure> Measures { get { return new OlapElementCollection<IMeasure>(MeasureList); } }
		public OlapElementCollection<IMeasureGroup> MeasureGroups { get { return new OlapElementCollection<IMeasureGroup>(MeasureGroupList); } }
	}

	public class Dimension : IDimension
	{
		internal readonly List<IHierarchy> HierarchyList = new List<IHierarchy>();

		public Dimension(string name, string uniqueName, string caption, string description)
		{
			Name = name;
			UniqueName = uniqueName;
			Caption = caption;
			Description = description;
		}

		public string Name { get; private set; }
		public string UniqueName { get; private set; }
		public string Caption { get; private set; }
		public string Description { get; private set; }
		public DimensionType DimensionType { get; protected set; }
		public OlapElementCollection<IHierarchy> Hierarchies { get { return new OlapElementCollection<IHierarchy>(HierarchyList); } }
	}

	public class Hierarchy : IHierarchy
	{
		internal readonly List<ILevel> LevelList = new List<ILevel>();

		public Hierarchy(string name, string uniqueName, string caption, string description, string defaultMember, string allMember, IDimension parentDimension, string displayFolder, HierarchyOrigin origin)
		{
			Name = name;
			UniqueName = uniqueName;
			Caption = caption;
			Description = description;
			DefaultMember = defaultMember;
			AllMember = allMember;
			ParentDimension = parentDimension;
			DisplayFolder = displayFolder;
			Origin = origin;
		}

		public string Name { get; private set; }
		public string UniqueName { get; private set; }
		public string Caption { get; private set; }
		public string Description { get; private set; }
		public string DefaultMember { get; private set; }
		public string AllMember { get; private set; }
		public IDimension ParentDimension { get; private set; }
		public string DisplayFolder { get; private set; }
		public HierarchyOrigin Origin { get; private set; }
		public OlapElementCollection<ILevel> Levels { get { return new OlapElementCollection<ILevel>(LevelList); } }
	}

	public class Level : ILevel
	{
		internal readonly List<IMember> MemberList = new List<IMember>();

		public Level(string name, string caption, string uniqueName, string description, int depth, IHierarchy parentHierarchy)
		{
			Name = name;
			Caption = caption;
			UniqueName = uniqueName;
			Description = description;
			Depth = depth;
			ParentHierarchy = parentHierarchy;
		}

		public string Name { get; private set; }
		public string UniqueName { get; private set; }
		public string Caption { get; private set; }
		public string Description { get; private set; }
		public int Depth { get; private set; }
		public IHierarchy ParentHierarchy { get; private set; }
		public OlapElementCollection<IMember> Members { get { return new OlapElementCollection<IMember>(MemberList); } }
	}

	public class Measure : IMeasure
	{
		public Measure(string name, string uniqueName, string caption, string description, string measureGroupName, MeasureAggregator aggregator)
		{
			Name = name;
			UniqueName = uniqueName;
			Caption = caption;
			Description = description;
			MeasureGroupName = measureGroupName;
			Aggregator = aggregator;
		}

		public string Name { get; private set; }
		public string UniqueName { get; private set; }
		public string Caption { get; private set; }
		public string Description { get; private set; }
		public string MeasureGroupName { get; private set; }
		public MeasureAggregator Aggregator { get; private set; }
	}

	public class MeasureGroup : IMeasureGroup
	{
		/// <summary>
		/// The group that holds every measure of a cube.
		/// </summary>
		public static readonly MeasureGroup AllMeasureGroup = new MeasureGroup("All", "All", string.Empty);

		public MeasureGroup(string name, string caption, string description)
		{
			Name = name;
			Caption = caption;
			Description = description;
		}

		public string Name { get; private set; }
		public string UniqueName { get { return Name; } }
		public string Caption { get; private set; }
		public string Description { get; private set; }
	}

	/// <summary>
	/// A member of a level, with the child members loaded under it.
	/// </summary>
	public class Member : IMember
	{
		internal readonly List<IMember> MemberList = new List<IMember>();

		public Member(string name, string uniqueName, string caption, string parentUniqueName, string levelName, int levelDepth, ILevel parentLevel, int childCount, bool drilledDown, bool parentSameAsPrevious, bool isTotal)
		{
			Name = name;
			UniqueName = uniqueName;
			Caption = caption;
			ParentUniqueName = parentUniqueName;
			LevelName = levelName;
			LevelDepth = levelDepth;
			ParentLevel = parentLevel;
			ChildCount = childCount;
			DrilledDown = drilledDown;
			ParentSameAsPrevious = parentSameAsPrevious;
			IsTotal = isTotal;
		}

		public string Name { get; private set; }
		public string UniqueName { get; private set; }
		public string Caption { get; private set; }
		public string ParentUniqueName { get; private set; }
		public string LevelName { get; private set; }
		public int LevelDepth { get; private set; }
		public ILevel ParentLevel { get; private set; }
		public int ChildCount { get; private set; }
		public bool DrilledDown { get; private set; }
		public bool ParentSameAsPrevious { get; private set; }
		public bool IsTotal { get; private set; }
		public OlapElementCollection<IMember> Members { get { return new OlapElementCollection<IMember>(MemberList); } }
	}
}
