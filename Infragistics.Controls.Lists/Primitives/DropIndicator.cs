namespace Infragistics.Controls.Lists.Primitives
{
#region Using

    using System.Windows.Controls;

#endregion // Using
#region DropIndicator

    /// <summary>
    /// Visual represenatation for a tile drag operation.
    /// </summary>
    public class DropIndicator : ContentControl
    {
        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="DropIndicator"/> class.
        /// </summary>
        public DropIndicator()
        {
            // Picks up the default template keyed by this type.
            this.DefaultStyleKey = typeof(DropIndicator);
        }
        #endregion //Constructor
    } 

#endregion // DropIndicator
}
