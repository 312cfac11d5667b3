namespace Insurer.Analytics.DataProvider.DataProvider
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Globalization;
    using System.Linq;
    using System.Text;
    using Infragistics.Olap;
    using Infragistics.Olap.Data;
    using Infragistics.Olap.Data.Base;
    using Infragistics.Olap.Data.Xmla.SqlAnalysisServices2008;
    using Infragistics.Olap.Metadata;
    using Insurer.Analytics.DataProvider.Model;
    using Insurer.Analytics.ServiceReferences.SchemaManagerService;
    using Member = Infragistics.Olap.Data.Xmla.SqlAnalysisServices2008.Member;
    using Tuple = Infragistics.Olap.Data.Xmla.SqlAnalysisServices2008.Tuple;

    /// <summary>
    /// Infragistics command associated to Insurer Data Provider.
    /// </summary>
    public class AnalyticsCommand
    {
        /// <summary>
        /// AddCalculatedMembersStringConstant
        /// </summary>
        protected const string AddCalculatedMembersStringConstant = "AddCalculatedMembers";

        /// <summary>
        /// AggregateStringConstant
        /// </summary>
        protected const string AggregateStringConstant = "Aggregate";

        /// <summary>
        /// AsStringConstant
        /// </summary>
        protected const string AsStringConstant = " AS ";

        /// <summary>
        /// AxisPropertiesStringConstant
        /// </summary>
        protected const string AxisPropertiesStringConstant = " DIMENSION PROPERTIES CHILDREN_CARDINALITY,PARENT_UNIQUE_NAME";

        /// <summary>
        /// CloseBracketStringConstant
        /// </summary>
        protected const string CloseBracketStringConstant = ")";

        /// <summary>
        /// CloseCurlyBracketStringConstant
        /// </summary>
        protected const string CloseCurlyBracketStringConstant = "}";

        /// <summary>
        /// CloseSquareBracketStringConstant
        /// </summary>
        protected const string CloseSquareBracketStringConstant = "]";

        /// <summary>
        /// ColumnsAxisStringConstant
        /// </summary>
        protected const string ColumnsAxisStringConstant = " ON COLUMNS ";

        /// <summary>
        /// CommaStringConstant
        /// </summary>
        protected const string CommaStringConstant = ",";

        /// <summary>
        /// CrossJoinStringConstant
        /// </summary>
        protected const string CrossJoinStringConstant = "CrossJoin";

        /// <summary>
        /// DrilldownLevelStringConstant
        /// </summary>
        protected const string DrilldownLevelStringConstant = "DrilldownLevel";

        /// <summary>
        /// DrilldownMemberStringConstant
        /// </summary>
        protected const string DrilldownMemberStringConstant = "DrilldownMember";

        /// <summary>
        /// ExceptStringConstant
        /// </summary>
        protected const string ExceptStringConstant = "Except";

        /// <summary>
        /// FromStringConstant
        /// </summary>
        protected const string FromStringConstant = " FROM ";

        /// <summary>
        /// HierarchizeStringConstant
        /// </summary>
        protected const string HierarchizeStringConstant = "Hierarchize";

        /// <summary>
        /// MemberNameTemplate
        /// </summary>
        protected const string MemberNameTemplate = "{0}.{1}.[Set{2}_{3}]";

        /// <summary>
        /// MemberStringConstant
        /// </summary>
        protected const string MemberStringConstant = "MEMBER ";

        /// <summary>
        /// NonEmptyStringConstant
        /// </summary>
        protected const string NonEmptyStringConstant = " NON EMPTY ";

        /// <summary>
        /// OpenBracketStringConstant
        /// </summary>
        protected const string OpenBracketStringConstant = "(";

        /// <summary>
        /// OpenCurlyBracketStringConstant
        /// </summary>
        protected const string OpenCurlyBracketStringConstant = "{";

        /// <summary>
        /// OpenSquareBracketStringConstant
        /// </summary>
        protected const string OpenSquareBracketStringConstant = "[";

        /// <summary>
        /// PostStringConstant
        /// </summary>
        protected const string PostStringConstant = "POST";

        /// <summary>
        /// RowsAxisStringConstant
        /// </summary>
        protected const string RowsAxisStringConstant = " ON ROWS ";

        /// <summary>
        /// SelectStringConstant
        /// </summary>
        protected const string SelectStringConstant = "SELECT ";

        /// <summary>
        /// StatementStringConstant
        /// </summary>
        protected const string StatementStringConstant = "Statement";

        /// <summary>
        /// VisualTotalsConstant
        /// </summary>
        protected const string VisualTotalsConstant = "VisualTotals";

        /// <summary>
        /// WhereStringConstant
        /// </summary>
        protected const string WhereStringConstant = " WHERE ";

        /// <summary>
        /// WithStringConstant
        /// </summary>
        protected const string WithStringConstant = "WITH ";

        /// <summary>
        /// analyticsService
        /// </summary>
        private readonly IAsyncSchemaManagerService _analyticsService;

        /// <summary>
        /// Database object.
        /// </summary>
        private readonly Database _database;

        /// <summary>
        /// currentQuery
        /// </summary>
        private IQuery _currentQuery;

        /// <summary>
        /// parentInFront
        /// </summary>
        private bool _parentInFront;

        /// <summary>
        /// executeCommand cancel pending.
        /// </summary>
        private bool _cancelPending;

        /// <summary>
        /// ExecuteCommandCompleted
        /// </summary>
        private EventHandler<Infragistics.Olap.ExecuteCommandCompletedEventArgs> _executeCommandCompleted;

        /// <summary>
        /// Gets or sets a value indicating whether [parent in front].
        /// </summary>
        /// <value><c>true</c> if [parent in front]; otherwise, <c>false</c>.</value>
        public bool ParentInFront
        {
            get { return _parentInFront; }
            set { _parentInFront = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [cancel pending].
        /// </summary>
        /// <value><c>true</c> if [cancel pending]; otherwise, <c>false</c>.</value>
        protected bool CancelPending
        {
            get { return _cancelPending; }
            set { _cancelPending = value; }
        }

        /// <summary>
        /// Gets or sets the execute command completed.
        /// </summary>
        /// <value>The execute command completed.</value>
        public EventHandler<Infragistics.Olap.ExecuteCommandCompletedEventArgs> ExecuteCommandCompleted
        {
            get { return _executeCommandCompleted; }
            set { _executeCommandCompleted = value; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AnalyticsCommand" /> class.
        /// </summary>
        /// <param name="connectionSettings">The connection settings.</param>
        public AnalyticsCommand(IConnectionSettings connectionSettings)
        {
            AnalyticsConnectionSettings analyticsConnectionSettings = connectionSettings as AnalyticsConnectionSettings;

            if (analyticsConnectionSettings != null)
            {
                _analyticsService = analyticsConnectionSettings.SchemaManagerService;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AnalyticsCommand" /> class.
        /// </summary>
        /// <param name="database">Database object parameter.</param>
        /// <param name="connectionSettings">The connection settings.</param>
        public AnalyticsCommand(Database database, IConnectionSettings connectionSettings)
            : this(connectionSettings)
        {
            _database = database;
        }

        /// <summary>
        /// Executes the command asynchronous.
        /// </summary>
        /// <param name="currentQuery">The current query.</param>
        public void ExecuteCommandAsync(IQuery currentQuery)
        {
            // The query is also kept in this field, but the handler reads the axes from the
            // argument of its own call, so a later call does not change how an earlier reply is
            // read.
            _currentQuery = currentQuery;
            CancelPending = false;
            string commandText = GenerateCommand(currentQuery);

            // A cancel requested while the command text is generated stops this call here; each
            // call starts with the flag cleared.
            if (CancelPending)
            {
                return;
            }

            EventHandler<Insurer.Analytics.ServiceReferences.SchemaManagerService.ExecuteCommandCompletedEventArgs> handler = null;
            handler = (s, args) =>
            {
                IResult result = null;

                if (args.Error == null && !args.Cancelled)
                {
                    // Do not process results from outdated commands. Each call's text is its own
                    // string instance, so a rerun of the same statement takes only its own reply.
                    if (!ReferenceEquals(args.UserState, commandText))
                    { 
                        return;
                    }

                    // Generate column axis.
                    AxisDataDto columnAxis = null;

                    if (currentQuery.ColumnAxis != null)
                    {
                        columnAxis = args.Result.Axes[0];
                    }

                    // Generate row axis.
                    AxisDataDto rowAxis = null;

                    if (currentQuery.RowAxis != null)
                    {
                        // When the query has a column axis it comes first in the reply, so the row
                        // axis moves to index 1; with no column axis the rows are the only axis
                        // and sit at index 0.
                        rowAxis = args.Result.Axes[columnAxis == null ? 0 : 1];
                    }

                    result = GenerateResult(columnAxis, rowAxis, args.Result.Cells);

                    // The handler detaches itself once its own reply is handled, so outdated
                    // replies leave it attached.
                    _analyticsService.ExecuteCommandCompleted -= handler;

                    ExecuteCommandCompleted(this, new Infragistics.Olap.ExecuteCommandCompletedEventArgs(result, null, false, null));
                }
                else if (ReferenceEquals(args.UserState, commandText))
                {
                    _analyticsService.ExecuteCommandCompleted -= handler;
                    ExecuteCommandCompleted(this, new Infragistics.Olap.ExecuteCommandCompletedEventArgs(null, args.Error, args.Cancelled, null));
                }
            };

            _analyticsService.ExecuteCommandCompleted += handler;
            // The command text is passed twice, once as the statement and once as the user state
            // whose instance the handler compares on return.
            _analyticsService.ExecuteCommandAsync(_database.ServerRegistration, commandText, commandText);
        }

        /// <summary>
        /// Generates the result.
        /// </summary>
        /// <param name="columnAxis">The column axis.</param>
        /// <param name="rowAxis">The row axis.</param>
        /// <param name="cellsData">The cells data.</param>
        /// <returns>Result object.</returns>
        private static Result GenerateResult(AxisDataDto columnAxis, AxisDataDto rowAxis, IList<CellDataDto> cellsData)
        {
            // Generate axes.
            ResultAxis columnResultAxis = GenerateAxis(columnAxis);
            ResultAxis rowResultAxis = GenerateAxis(rowAxis);

            // Create result cells.
            ICell[,] cells = new ICell[rowResultAxis.Tuples.Count, columnResultAxis.Tuples.Count];

            FillCellData(cells, cellsData);

            return new Result(rowResultAxis, columnResultAxis, cells);
        }

        /// <summary>
        /// Fills the result cells data.
        /// </summary>
        /// <param name="cells">The cells.</param>
        /// <param name="cellsData">The cells data.</param>
        private static void FillCellData(ICell[,] cells, IList<CellDataDto> cellsData)
        {
            if (cellsData == null)
            {
                return;
            }

            // If the cells list has more entries than rows times columns, the row index runs past
            // the array bounds.
            int columnCount = cells.GetLength(1);
            for (int i = 0; i < cellsData.Count; i++)
            {
                CellDataDto cellData = cellsData[i];
                
                // Compute the current cell's column and row.
                int column = i % columnCount;
                int row = i / columnCount;

                cells[row, column] = new Cell(cellData.Value, cellData.FormattedValue);
            }
        }

        /// <summary>
        /// Generates the axis.
        /// </summary>
        /// <param name="axis">The axis.</param>
        /// <returns>ResultAxis object.</returns>
        private static ResultAxis GenerateAxis(AxisDataDto axis)
        {
            var tuples = new List<ITuple>(); 
            int[] hierarchyOrigins;

            // A missing axis becomes a single tuple holding one empty member with origins {1}, so
            // the cell array keeps a length of 1 in that dimension.
            if (axis == null)
            {
                var members = new List<IMember>();
                var tuple = new Tuple(new OlapElementCollection<IMember>(members));
                var member = new Member(string.Empty, string.Empty, string.Empty, 
                    string.Empty, string.Empty, 0, null, 
                    0, false, false, false);
                members.Add(member);
                tuples.Add(tuple);

                hierarchyOrigins = new[] { 1 };
            }
            else
            {
                PositionDataDto previousPosition = null;
                foreach (PositionDataDto position in axis.Positions)
                {
                    var members = new List<IMember>();
                    int memberIndex = 0;
                    foreach (MemberDto memberData in position.Members)
                    {
                        bool isTotal = false;
                        if (memberData.DrilledDown)
                        {
                            isTotal = true;
                        }
                        else if (!memberData.ParentSameAsPrevious && previousPosition != null)
                        {
                            // This assumes the previous position has at least as many members as
                            // the current one.
                            if (previousPosition.Members[memberIndex].ParentUniqueName == memberData.UniqueName)
                            {
                                isTotal = true;
                            }
                        }

                        Member member = new Member(memberData.Name, memberData.UniqueName, memberData.Caption,
                            memberData.ParentUniqueName, memberData.LevelName, memberData.LevelDepth, null,
                            memberData.ChildCount, memberData.DrilledDown, memberData.ParentSameAsPrevious, isTotal);

                        members.Add(member);
                        memberIndex++;
                    }

                    previousPosition = position;
                    Tuple tuple = new Tuple(new OlapElementCollection<IMember>(members));
                    tuples.Add(tuple);
                }

                if (axis.Positions.Count > 0)
                {
                    // Every position is taken to have the same number of members as the first, one
                    // per hierarchy.
                    var hierarchiesCount = axis.Positions[0].Members.Count;
                    hierarchyOrigins = new int[hierarchiesCount];

                    // Compute hierarchy origins as defined in Infragistics documentation http://help.infragistics.com/NetAdvantage/Silverlight/2010.3/CLR4.0/html/Infragistics4.Olap.IResult.HierarchyOrigins.html
                    for (int i = 0; i < hierarchiesCount; i++)
                    {
                        // Take the depth from all tuples for current hierarchy.
                        foreach (ITuple tuple in tuples)
                        {
                            // This keeps the largest depth plus one for each hierarchy. Depths of
                            // 0 and 2 give 3.
                            if (tuple.Members[i].LevelDepth >= hierarchyOrigins[i])
                            {
                                // If the computed depth is less than the depth for current level plus one, then use depth + 1.
                                hierarchyOrigins[i] = tuple.Members[i].LevelDepth + 1;
                            }
                        }
                    }

                    // Prefix sum the result.
                    int runningTotal = 0;
                    // Running totals turn the per-hierarchy widths into cumulative origins. Widths
                    // {3, 2} become {3, 5}.
                    for (int i = 0; i < hierarchyOrigins.Length; i++)
                    {
                        runningTotal += hierarchyOrigins[i];
                        hierarchyOrigins[i] = runningTotal;
                    }
                }
                else
                {
                    hierarchyOrigins = new[] { 1 };
                }
            }

            return new ResultAxis(new ReadOnlyCollection<ITuple>(tuples), hierarchyOrigins);
        }

        /// <summary>
        /// Executes the command cancel asynchronous.
        /// </summary>
        public void ExecuteCommandCancelAsync()
        {
            // Only command building checks this flag. A request that has already been sent still
            // gets its reply processed.
            CancelPending = true;
        }

        /// <summary>
        /// Generates the command.
        /// </summary>
        /// <param name="query">The query.</param>
        /// <returns>The command text.</returns>
        protected static string GenerateCommand(IQuery query)
        {
            var commandText = new StringBuilder(SelectStringConstant);

            if (query.ColumnAxis != null)
            {
                commandText.Append(NonEmptyStringConstant);
            
                if (query.ColumnAxis.Sets != null)
                {
                    // NON EMPTY is written first and removed again when the axis holds a measure
                    // set, so axes that carry measures keep their empty cells.
                    if (query.ColumnAxis.Sets.OfType<IMeasureSet>().FirstOrDefault() != null)
                    { 
                        // The suffix just appended is removed, which works only because nothing
                        // has been written after it yet.
                        commandText.Remove(commandText.Length - NonEmptyStringConstant.Length, NonEmptyStringConstant.Length);
                    }

                    RenderSets(commandText, query.ColumnAxis.Sets);
                }

                commandText.Append(AxisPropertiesStringConstant);
                commandText.Append(ColumnsAxisStringConstant);
            }

            if (query.RowAxis != null)
            {
                if (query.ColumnAxis != null)
                {
                    commandText.Append(CommaStringConstant);
                }

                commandText.Append(NonEmptyStringConstant);
            
                if (query.RowAxis.Sets != null && query.RowAxis.Sets.OfType<IMeasureSet>().FirstOrDefault() != null)
                {
                    commandText.Remove(commandText.Length - NonEmptyStringConstant.Length, NonEmptyStringConstant.Length);
                }

                if (query.RowAxis.Sets != null)
                {
                    RenderSets(commandText, query.RowAxis.Sets);
                }

                commandText.Append(AxisPropertiesStringConstant);

                // A lone row axis is sent as COLUMNS, because an MDX query cannot use ROWS without
                // COLUMNS.
                if (query.ColumnAxis == null)
                {
                    commandText.Append(ColumnsAxisStringConstant);
                }
                else
                {
                    commandText.Append(RowsAxisStringConstant);
                }
            }

            // Render cube name
            commandText.Append(FromStringConstant);
            commandText.Append(OpenSquareBracketStringConstant);
            commandText.Append(query.Cube.Name);
            commandText.Append(CloseSquareBracketStringConstant);

            // The WHERE clause is added only when the slicer has at least one set. RenderSliceSets
            // may also prepend a WITH clause to the whole text.
            if (query.SlicerAxis != null && query.SlicerAxis.Sets != null && query.SlicerAxis.Sets.Count > 0)
            {
                // Render slicer clause.
                commandText.Append(WhereStringConstant);
                commandText.Append(OpenBracketStringConstant);
                RenderSliceSets(commandText, query.SlicerAxis.Sets);
                commandText.Append(CloseBracketStringConstant);
            }

            return commandText.ToString();
        }

        /// <summary>
        /// Renders the member.
        /// </summary>
        /// <param name="commandText">The command text.</param>
        /// <param name="member">The member.</param>
        private static void RenderMember(StringBuilder commandText, IMember member)
        {
            var builder = new StringBuilder();

            builder.Append(OpenCurlyBracketStringConstant);

            // A member with no children, or with no level name, is written as its unique name.
            // Otherwise the whole level is drilled.
            if (member.LevelName == null || member.Members.Count == 0)
            {
                builder.Append(member.UniqueName);
            }
            else
            {
                builder.Append(DrilldownLevelStringConstant);
                builder.Append(OpenBracketStringConstant);
                builder.Append(member.LevelName);
                builder.Append(CloseBracketStringConstant);
            }

            builder.Append(CloseCurlyBracketStringConstant);

            // The curly-bracketed text is built in its own builder, so RenderMembers can wrap it
            // from the front without touching the earlier command text.
            RenderMembers(builder, member.Members);
            commandText.Append(builder);
        }

        /// <summary>
        /// Renders the members.
        /// </summary>
        /// <param name="commandText">The command text.</param>
        /// <param name="members">The members.</param>
        private static void RenderMembers(StringBuilder commandText, ICollection<IMember> members)
        {
            if (members != null && members.Count > 0)
            {
                List<IMember> newMembers = new List<IMember>();

                // These inserts go at position 0, so they are written in reverse: the result reads
                // DrilldownMember({ and then the text already built.
                commandText.Insert(0, OpenCurlyBracketStringConstant);
                commandText.Insert(0, OpenBracketStringConstant);
                commandText.Insert(0, DrilldownMemberStringConstant);
                commandText.Append(CloseCurlyBracketStringConstant);
                commandText.Append(CommaStringConstant);
                commandText.Append(OpenCurlyBracketStringConstant);

                bool addComma = false;
                
                foreach (IMember member in members)
                {
                    if (addComma)
                    {
                        commandText.Append(CommaStringConstant);
                    }

                    commandText.Append(member.UniqueName);
                    newMembers.AddRange(member.Members);
                    addComma = true;
                }

                commandText.Append(CloseCurlyBracketStringConstant);
                commandText.Append(CloseBracketStringConstant);

                // Each level of children wraps the previous expression in one more
                // DrilldownMember, and this recursion stops at the first level that has no
                // children.
                RenderMembers(commandText, newMembers);
            }
        }

        /// <summary>
        /// Renders the members list.
        /// </summary>
        /// <param name="commandText">The command text.</param>
        /// <param name="members">The members.</param>
        private static void RenderMembersList(StringBuilder commandText, ICollection<IMember> members)
        {
            // This writes each level's unique names and then recurses into their children, with a
            // comma between one level and the next.
            if (members != null && members.Count > 0)
            {
                List<IMember> newMembers = new List<IMember>();

                bool addComma = false;

                foreach (IMember member in members)
                {
                    if (addComma)
                    {
                        commandText.Append(CommaStringConstant);
                    }

                    commandText.Append(member.UniqueName);
                    newMembers.AddRange(member.Members);
                    addComma = true;
                }

                if (newMembers.Count > 0)
                {
                    commandText.Append(CommaStringConstant);
                }

                RenderMembersList(commandText, newMembers);
            }
        }

        /// <summary>
        /// Renders the next level members.
        /// </summary>
        /// <param name="commandText">The command text.</param>
        /// <param name="member">The member.</param>
        private static void RenderNextLevelMembers(StringBuilder commandText, IMember member)
        {
            // Only descendants that have children of their own are listed, because they are the
            // members DrilldownMember must expand. Leaf members appear through the drilldown
            // itself.
            foreach (IMember currentMember in member.Members)
            {
                if (currentMember.Members.Count > 0)
                {
                    commandText.Append(CommaStringConstant);
                    commandText.Append(currentMember.UniqueName);
                    RenderNextLevelMembers(commandText, currentMember);
                }
            }
        }

        /// <summary>
        /// Renders the measure.
        /// </summary>
        /// <param name="commandText">The command text.</param>
        /// <param name="measure">The measure.</param>
        private static void RenderMeasure(StringBuilder commandText, IMeasure measure)
        {
            var builder = new StringBuilder();

            builder.Append(measure.UniqueName);
            commandText.Append(builder);
        }

        /// <summary>
        /// Renders the measure set.
        /// </summary>
        /// <param name="commandText">The command text.</param>
        /// <param name="set">The set.</param>
        private static void RenderMeasureSet(StringBuilder commandText, IMeasureSet set)
        {
            if (set != null && set.Measures.Count > 0)
            {
                var addComma = false;

                // hierarchize out parent rows
                commandText.Append(VisualTotalsConstant).Append(OpenBracketStringConstant);
                commandText.Append(HierarchizeStringConstant).Append(OpenBracketStringConstant);

                // hierarchize out parent columns
                commandText.Append(OpenCurlyBracketStringConstant);

                foreach (IMeasure measure in set.Measures)
                {
                    if (addComma)
                    {
                        commandText.Append(CommaStringConstant);
                    }

                    RenderMeasure(commandText, measure);
                    addComma = true;
                }

                commandText.Append(CloseCurlyBracketStringConstant);
                commandText.Append(CloseBracketStringConstant);
                commandText.Append(CloseBracketStringConstant);
            }
        }

        /// <summary>
        /// Renders the set.
        /// </summary>
        /// <param name="commandText">The command text.</param>
        /// <param name="set">The set.</param>
        private static void RenderSet(StringBuilder commandText, IMemberSet set)
        {
            if (set != null && set.Tuples != null && set.Tuples.Count > 0)
            {
                // Without ParentInFront the set gets an outer Hierarchize(..., POST), which puts
                // parent members after their children.
                if (!set.ParentInFront)
                {
                    // hierarchize out parent rows
                    commandText.Append(HierarchizeStringConstant).Append(OpenBracketStringConstant);
                }

                // hierarchize out parent columns
                commandText.Append(VisualTotalsConstant).Append(OpenBracketStringConstant);
                commandText.Append(HierarchizeStringConstant).Append(OpenBracketStringConstant);

                // Except( is opened here and closed after the tuples, once the excluded members
                // are added.
                if (set.ExceptMembers.Count > 0)
                {
                    commandText.Append(ExceptStringConstant);
                    commandText.Append(OpenBracketStringConstant);
                }

                // Several tuples are written as one set, {AddCalculatedMembers(...),...}; a single
                // tuple is written alone.
                if (set.Tuples.Count > 1)
                {
                    commandText.Append(OpenCurlyBracketStringConstant);
                }

                var addComma = false;

                foreach (var tuple in set.Tuples)
                {
                    if (addComma)
                    {
                        commandText.Append(CommaStringConstant);
                    }

                    commandText.Append(AddCalculatedMembersStringConstant).Append(OpenBracketStringConstant);
                    RenderTuple(commandText, tuple);
                    commandText.Append(CloseBracketStringConstant);
                    addComma = true;
                }

                if (set.Tuples.Count > 1)
                {
                    commandText.Append(CloseCurlyBracketStringConstant);
                }

                if (set.ExceptMembers.Count > 0)
                {
                    commandText.Append(CommaStringConstant);
                    commandText.Append(OpenCurlyBracketStringConstant);
                    RenderMembersList(commandText, set.ExceptMembers);
                    commandText.Append(CloseCurlyBracketStringConstant);
                    commandText.Append(CloseBracketStringConstant);
                }

                commandText.Append(CloseBracketStringConstant);

                if (!set.ParentInFront)
                {
                    commandText.Append(CloseBracketStringConstant);
                    commandText.Append(CommaStringConstant);
                    commandText.Append(PostStringConstant);
                }

                commandText.Append(CloseBracketStringConstant);
            }
        }

        /// <summary>
        /// Renders the sets.
        /// </summary>
        /// <param name="commandText">The command text.</param>
        /// <param name="sets">The sets.</param>
        private static void RenderSets(StringBuilder commandText, IEnumerable<IQuerySet> sets)
        {
            bool requiresComma = false;
            // CrossJoin is inserted at the front once, at the second set, so every set ends up
            // inside one CrossJoin(...). With a single set the text stays a plain bracketed
            // expression.
            bool requiresCrossJoin = true;
            StringBuilder builder = new StringBuilder();
            builder.Append(OpenBracketStringConstant);

            foreach (var querySet in sets)
            {
                if (requiresComma)
                {
                    if (requiresCrossJoin)
                    {
                        builder.Insert(0, CrossJoinStringConstant);
                        requiresCrossJoin = false;
                    }

                    builder.Append(CommaStringConstant);
                }

                var set = querySet as IMemberSet;
                if (set != null)
                {
                    RenderSet(builder, set);
                }
                else
                {
                    IMeasureSet measureSet = querySet as IMeasureSet;
                    if (measureSet != null)
                    {
                        RenderMeasureSet(builder, measureSet);
                    }
                }

                requiresComma = true;
            }

            builder.Append(CloseBracketStringConstant);
            commandText.Append(builder);
        }

        /// <summary>
        /// Renders the slice set.
        /// </summary>
        /// <param name="commandText">The command text.</param>
        /// <param name="withClause">The with clause.</param>
        /// <param name="set">The set.</param>
        /// <param name="setIndex">Index of the set.</param>
        private static void RenderSliceSet(StringBuilder commandText, StringBuilder withClause, IQuerySet set, int setIndex)
        {
            var addComma = false;

            commandText.Append(OpenBracketStringConstant);

            int memberIndex = 1;

            // This cast assumes every slicer set is a member set. Any other set type throws here.
            foreach (var tuple in ((IMemberSet)set).Tuples)
            {
                if (addComma)
                {
                    commandText.Append(CommaStringConstant);
                }

                if (tuple.Members.Count > 0)
                {
                    // A tuple with one member is written directly. A tuple with several members
                    // becomes a calculated member that aggregates them and is defined in the WITH
                    // clause.
                    if (tuple.Members.Count == 1)
                    {
                        RenderMember(commandText, tuple.Members[0]);
                    }
                    else if (tuple.Members.Count > 1)
                    {
                        // The new member is named within the first member's dimension and
                        // hierarchy, the first two dot-separated parts, using the set and tuple
                        // counters. Set 0, tuple 1 gives [Set0_1].
                        var uniqueNameParts = tuple.Members[0].UniqueName.Split(new[] { '.' });
                        var setMemberName = string.Format(CultureInfo.InvariantCulture, MemberNameTemplate, uniqueNameParts[0], uniqueNameParts[1], setIndex, memberIndex);
                        memberIndex++;
                        withClause.Append(MemberStringConstant);
                        withClause.Append(setMemberName);
                        withClause.Append(AsStringConstant);
                        withClause.Append(AggregateStringConstant);
                        withClause.Append(OpenBracketStringConstant);
                        withClause.Append(OpenCurlyBracketStringConstant);
                        RenderMembersList(withClause, tuple.Members);
                        withClause.Append(CloseCurlyBracketStringConstant);
                        withClause.Append(CloseBracketStringConstant);

                        commandText.Append(setMemberName);
                    }

                    addComma = true;
                }
            }

            commandText.Append(CloseBracketStringConstant);
        }

        /// <summary>
        /// Renders the slice sets.
        /// </summary>
        /// <param name="commandText">The command text.</param>
        /// <param name="sets">The sets.</param>
        private static void RenderSliceSets(StringBuilder commandText, ReadOnlyCollection<IQuerySet> sets)
        {
            var addComma = false;
            StringBuilder withClause = new StringBuilder();

            commandText.Append(OpenBracketStringConstant);

            for (int i = 0; i < sets.Count; i++)
            {
                IQuerySet set = sets[i];

                if (addComma)
                {
                    commandText.Append(CommaStringConstant);
                }

                RenderSliceSet(commandText, withClause, set, i);
                addComma = true;
            }

            commandText.Append(CloseBracketStringConstant);

            if (withClause.Length > 0)
            {
                // Insert the WITH clause to the command text.
                commandText.Insert(0, withClause.ToString());
                commandText.Insert(0, WithStringConstant);
            }
        }

        /// <summary>
        /// Renders the tuple.
        /// </summary>
        /// <param name="commandText">The command text.</param>
        /// <param name="tuple">The tuple.</param>
        private static void RenderTuple(StringBuilder commandText, ITuple tuple)
        {
            var addComma = false;

            commandText.Append(OpenCurlyBracketStringConstant);
            
            foreach (IMember member in tuple.Members)
            {
                if (addComma)
                {
                    commandText.Append(CommaStringConstant);
                }

                if (member.Members.Count > 0)
                {
                    // A member with expanded children becomes DrilldownMember({m}, {m, expanded
                    // descendants}, RECURSIVE), which opens every listed level.
                    commandText.Append(DrilldownMemberStringConstant);
                    commandText.Append(OpenBracketStringConstant);
                    commandText.Append(OpenCurlyBracketStringConstant);
                    commandText.Append(member.UniqueName);
                    commandText.Append(CloseCurlyBracketStringConstant);
                    commandText.Append(CommaStringConstant);
                    commandText.Append(OpenCurlyBracketStringConstant);
                    commandText.Append(member.UniqueName);
                    RenderNextLevelMembers(commandText, member);
                    commandText.Append(CloseCurlyBracketStringConstant);
                    commandText.Append(CommaStringConstant);
                    commandText.Append("RECURSIVE");
                    commandText.Append(CloseBracketStringConstant);
                }
                else
                {
                    commandText.Append(member.UniqueName);
                }

                addComma = true;
            }

            commandText.Append(CloseCurlyBracketStringConstant);
        }
    }
}
