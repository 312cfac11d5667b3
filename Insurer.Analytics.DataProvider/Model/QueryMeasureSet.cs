/*
 * Wraps the library's measure set so it can render itself as an MDX fragment, joining each
 * measure's own rendered text, in collection order, inside VisualTotals(Hierarchize({...})).
 */
namespace Insurer.Analytics.DataProvider.Model
{
    using System.Text;

    using Infragistics.Olap;
    using Infragistics.Olap.Data;
    using Infragistics.Olap.Data.Base;

    /// <summary>
    /// Infragistics Custom QueryMeasureSet
    /// </summary>
    public class QueryMeasureSet : Infragistics.Olap.Data.Base.QueryMeasureSet,
        IQueryRenderer
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="QueryMeasureSet"/> class.
        /// </summary>
        /// <param name="measures">The measures.</param>
        public QueryMeasureSet(OlapElementCollection<IMeasure> measures)
            : base(measures)
        {
        }

        #endregion Constructors

        #region Public Methods

        /// <summary>
        /// Render MDX clause
        /// </summary>
        /// <returns>
        /// MDX sql
        /// </returns>
        public string Render()
        {
            var commandText = new StringBuilder();

            // An empty measure set yields an empty string rather than an empty VisualTotals call.
            if (this.Measures.Count > 0)
            {
                commandText.Append("VisualTotals").Append("(");
                commandText.Append("Hierarchize").Append("(");
                commandText.Append("{");

                // For two measures A and B the result is VisualTotals(Hierarchize({A,B})); the
                // flag puts a comma only between items, never before the first.
                bool addComma = false;
                foreach (IMeasure measure in this.Measures)
                {
                    if (addComma)
                    {
                        commandText.Append(",");
                    }

                    // Each measure must implement IQueryRenderer, since a measure that does not
                    // makes this cast throw InvalidCastException.
                    commandText.Append(((IQueryRenderer)measure).Render());
                    addComma = true;
                }

                commandText.Append("}");
                commandText.Append(")");
                commandText.Append(")");
            }

            return commandText.ToString();
        }

        #endregion Public Methods
    }
}
