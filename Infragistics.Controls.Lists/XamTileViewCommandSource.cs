using System.Windows.Input;
using Infragistics.Controls.Lists.Primitives;
namespace Infragistics.Controls.Lists
{
    /// <summary>
    /// CommandSource for XamTileView commands.
    /// </summary>
    public class XamTileViewCommandSource : CommandSource
    {
        #region Properties

        #region CommandType
        
        /// <summary>
        /// Gets or sets the TileViewCommand to execute.
        /// </summary>
        public XamTileViewCommand CommandType { get; set; }
        #endregion //CommandType

        #region NumberOfItemsForPageCommands (internal)
        /// <summary>
        /// Gets or sets the number of items for next and previous page commands. 
        /// </summary>
        internal int NumberOfItemsForPageCommands { get; set; }
        #endregion NumberOfItemsForPageCommands (internal)

        #endregion //Properties

        #region Methods

        #region ResolveCommand override
        
        /// <summary>
        /// Resolves the command for XamTileView commands.
        /// </summary>
        protected override ICommand ResolveCommand()
        {
            // Only NextPage and PreviousPage resolve to a command; any other value yields null, so
            // the source has nothing to execute.
            switch (CommandType)
            {
                case XamTileViewCommand.NextPage:
                    return new NextPageCommand();
                case XamTileViewCommand.PreviousPage:
                    return new PreviousPageCommand();
                default:
                    // unknown command type in command source
                    return null;
            }
        } 
        #endregion //ResolveCommand override


        #region OnPropertyChanged override
        
        /// <summary>
        /// Prepare parameters specific to the xamTileView commands.
        /// </summary>
        /// <param name="name">The property name.</param>
        protected override void OnPropertyChanged(string name)
        {
            // The base runs first so it has resolved the new value before ParameterResolved is
            // read below.
            base.OnPropertyChanged(name);

            // The null check also ends the second pass if clearing Parameter at the end raises
            // this override again.
            if (name == "Parameter" && base.Parameter != null)
            {
                // the parameter holds the number of page steps
                int numberOfItems = 0;
                // The text of the resolved value is parsed: "3" gives 3 and "abc" gives 0. A null
                // resolved value leaves the count at 0.
                if (ParameterResolved != null && !int.TryParse(ParameterResolved.ToString(), out numberOfItems))
                {
                    numberOfItems = 0;
                }
                // A negative step such as "-2" is clamped to 0.
                if (numberOfItems < 0)
                {
                    numberOfItems = 0;
                }

                NumberOfItemsForPageCommands = numberOfItems;
                // Parameter is cleared so the step count is not passed on as the command
                // parameter. Only NumberOfItemsForPageCommands keeps it.
                base.Parameter = null;
            }
        } 
        #endregion //OnPropertyChanged override

        #endregion //Methods
    }
}
