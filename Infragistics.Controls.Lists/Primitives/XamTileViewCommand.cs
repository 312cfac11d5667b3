using Infragistics.Controls.Lists;
namespace Infragistics.Controls.Lists.Primitives
{
    /// <summary>
    /// Abstract base class for XamTileView commands.
    /// </summary>
    public abstract class XamTileViewCommandBase : CommandBase
    {
        #region Methods

        #region Protected

        #region ExecuteCommand abstract

        /// <summary>
        /// Executes the command for a XamTileView.
        /// </summary>
        /// <param name="xamTileView">The XamTileView on which to execute the command.</param>
        protected abstract void ExecuteCommand(XamTileView xamTileView);
        #endregion ExecuteCommand abstract


        #region CanExecuteCommand abstract

        /// <summary>
        /// Determines whether the XamTileView command can be executed.
        /// </summary>
        /// <param name="xamTileView">The XamTileView to check for the command.</param>
        /// <returns>True when the command can be executed and false otherwise.</returns>
        protected abstract bool CanExecuteCommand(XamTileView xamTileView);
        #endregion CanExecuteCommand abstract

        #region ParameterStepPage

        /// <summary>
        /// Gets the number of items per page step taken from the command source.
        /// </summary>
        protected int ParameterStepPage
        {
            // The command reads its step from the source's property, so the value must be set
            // through Parameter before the command executes.
            get
            {
                // The step is only available when the command was resolved by a
                // XamTileViewCommandSource.
                XamTileViewCommandSource commandSource = this.CommandSource as XamTileViewCommandSource;
                // With a valid source this is never negative, because OnPropertyChanged clamps it
                // to 0 or more.
                return commandSource.NumberOfItemsForPageCommands;
            }
        } 
        #endregion //ParameterStepPage

        #endregion Protected

        #region Public

        #region CanExecute override

        /// <summary>
        /// Verifies that the command can execute on the given XamTileView.
        /// </summary>
        /// <param name="parameter">The XamTileView on which the command would execute.</param>
        /// <returns>The result of CanExecuteCommand when the parameter is a XamTileView; otherwise the result of the base implementation.</returns>
        public override bool CanExecute(object parameter)
        {
            // The parameter is expected to be the XamTileView itself, not the step count. The step
            // travels separately through the command source.
            XamTileView xamTileView = parameter as XamTileView;
            // Only a XamTileView parameter reaches the page checks.
            if (xamTileView != null)
            {
                return this.CanExecuteCommand(xamTileView);
            }

            // For any other parameter, including null, the result comes from the base
            // implementation.
            return base.CanExecute(parameter);
        } 
        #endregion //CanExecute override


        #region Execute override

        /// <summary>
        /// Executes the command when the parameter is a XamTileView, also marks the command source as handled.
        /// </summary>
        /// <param name="parameter">The XamTileView on which to execute the command.</param>
        public override void Execute(object parameter)
        {
            // A parameter that is not a XamTileView skips the page move and leaves Handled
            // unchanged.
            XamTileView xamTileView = parameter as XamTileView;
            if (xamTileView != null)
            {
                // If the page move throws, Handled is never set and the base Execute is not
                // reached.
                this.ExecuteCommand(xamTileView);
                // the command was handled so it will prevent repeating the same command on other controls
                this.CommandSource.Handled = true;
            }

            // The base Execute always runs, even after the command was handled here.
            base.Execute(parameter);
        } 

        #endregion //Execute override

        #endregion Public

        #endregion //Methods
    }



    /// <summary>
    /// Provides a Command that can be used to show the next TileViewPage.
    /// </summary>
    public class NextPageCommand : XamTileViewCommandBase
    {
        #region Overrides

        #region ExecuteCommand

        /// <summary>
        /// Executes the command on a target element.
        /// </summary>
        /// <param name="xamTileView">The XamTileView on which to execute the command.</param>
        protected override void ExecuteCommand(XamTileView xamTileView)
        {
            // The step comes from the command source, where unparsable or negative input was
            // reduced to 0. What a step of 0 means is left to MoveToNextPage.
            xamTileView.MoveToNextPage(this.ParameterStepPage);
        }
        #endregion ExecuteCommand

        #region CanExecuteCommand

        /// <summary>
        /// Determines whether the XamTileView command can be executed.
        /// </summary>
        /// <param name="xamTileView">The XamTileView to check for the command.</param>
        /// <returns>True when the command can be executed and false otherwise.</returns>
        protected override bool CanExecuteCommand(XamTileView xamTileView)
        {
            // Execution is refused on the last page. The null test also guards direct calls, since
            // CanExecute only passes non-null views.
            return xamTileView != null && !xamTileView.IsLastPage;
        }
        #endregion CanExecuteCommand

        #endregion //Overrides
    }


    /// <summary>
    /// Provides a Command that can be used to show the previous TileViewPage.
    /// </summary>
    public class PreviousPageCommand : XamTileViewCommandBase
    {
        #region Overrides

        #region ExecuteCommand

        /// <summary>
        /// Executes the command on a target element.
        /// </summary>
        /// <param name="xamTileView">The XamTileView on which to execute the command.</param>
        protected override void ExecuteCommand(XamTileView xamTileView)
        {
            // This uses the same step rules as the next-page command: 0 when the parameter was
            // missing, unparsable or negative.
            xamTileView.MoveToPreviousPage(this.ParameterStepPage);
        }
        #endregion ExecuteCommand

        #region CanExecuteCommand

        /// <summary>
        /// Determines whether the XamTileView command can be executed.
        /// </summary>
        /// <param name="xamTileView">The XamTileView to check for the command.</param>
        /// <returns>True when the command can be executed and false otherwise.</returns>
        protected override bool CanExecuteCommand(XamTileView xamTileView)
        {
            // Execution is refused on the first page, which mirrors the last-page check of the
            // next-page command.
            return xamTileView != null && !xamTileView.IsFirstPage;
        }
        #endregion CanExecuteCommand

        #endregion //Overrides
    }

}
namespace Infragistics
{
    /// <summary>
    /// Provides the visual state constants for the DropIndicator control.
    /// </summary>
    internal static class DropIndicatorVisualStates
    {
        #region Orientation

        /// <summary>
        /// State constants for the Orientation states of the DropIndicator.
        /// </summary>
        public static class Orientation
        {
            /// <summary>
            /// Visual State Group
            /// </summary>
            public const string GroupName = "Orientation";

            /// <summary>
            /// Visual State: Horizontal
            /// </summary>
            public const string Horizontal = "Horizontal";

            /// <summary>
            /// Visual State: Vertical
            /// </summary>
            public const string Vertical = "Vertical";
        } 
        #endregion //Orientation
    }
}
namespace Infragistics
{
    /// <summary>
    /// Provides the visual state constants for the TilePane control.
    /// </summary>
    internal static class TilePaneVisualStates
    {
        #region CommonStates

        /// <summary>
        /// State constants for the CommonStates of the CommonVisualStates.
        /// </summary>
        public static class TileCommonStates
        {
            /// <summary>
            /// Visual State Group
            /// </summary>
            public const string GroupName = "CommonStates";

            /// <summary>
            /// Visual State: Common
            /// </summary>
            public const string Common = "Common";

            /// <summary>
            /// Visual State: MouseOver
            /// </summary>
            public const string MouseOver = "MouseOver";
        }
        #endregion //CommonStates

        #region DragStates

        /// <summary>
        /// State constants for the DragStates of the GroupStates.
        /// </summary>
        public static class TileDragStates
        {
            /// <summary>
            /// Visual State Group
            /// </summary>
            public const string GroupName = "TileDragStates";

            /// <summary>
            /// Visual State: Dragging
            /// </summary>
            public const string Dragging = "Dragging";

            /// <summary>
            /// Visual State: DropTarget
            /// </summary>
            public const string DropTarget = "DropTarget";

            /// <summary>
            /// Visual State: NoDrag
            /// </summary>
            public const string NoDrag = "NoDrag";
        }
        #endregion //DragStates

        #region ItemState

        /// <summary>
        /// State constants for the TilePaneStates of the ItemStates VisualStates for the ItemContainer.
        /// </summary>
        public static class TileItemStates
        {
            /// <summary>
            /// Visual State Group
            /// </summary>
            public const string GroupName = "TileItemStates";

            /// <summary>
            /// Visual State: EmptyTile
            /// </summary>
            public const string EmptyTile = "EmptyTile";

            /// <summary>
            /// Visual State: ItemTile
            /// </summary>
            public const string ItemTile = "ItemTile";
        } 
        #endregion //ItemState

        #region TileStates

        /// <summary>
        /// State constants for the TileStates of the GroupStates.
        /// </summary>
        public static class TileStates
        {
            /// <summary>
            /// Visual State Group
            /// </summary>
            public const string GroupName = "TileStates";

            /// <summary>
            /// Visual State: Maximized
            /// </summary>
            public const string Maximized = "Maximized";

            /// <summary>
            /// Visual State: Minimized
            /// </summary>
            public const string Minimized = "Minimized";

            /// <summary>
            /// Visual State: Normal
            /// </summary>
            public const string Normal = "Normal";
        }
        #endregion //TileStates
    }
}
namespace Infragistics
{
    /// <summary>
    /// Provides the visual state constants for the XamTileView control.
    /// </summary>
    internal static class TileViewVisualStates
    {
        #region MinimizedTilesLocation

        /// <summary>
        /// State constants for the MinimizedTilesLocation of the GroupStates.
        /// </summary>
        public static class MinimizedTilesLocation
        {
            /// <summary>
            /// Visual State Group
            /// </summary>
            public const string GroupName = "MinimizedTilesLocation";

            /// <summary>
            /// Visual State: Left
            /// </summary>
            public const string Left = "Left";

            /// <summary>
            /// Visual State: Top
            /// </summary>
            public const string Top = "Top";

            /// <summary>
            /// Visual State: Right
            /// </summary>
            public const string Right = "Right";

            /// <summary>
            /// Visual State: Bottom
            /// </summary>
            public const string Bottom = "Bottom";

            /// <summary>
            /// Visual State: None
            /// </summary>
            public const string None = "None";
        }
        #endregion //MinimizedTilesLocation
    }
}
namespace Infragistics.Controls.Lists
{
    #region Enums

    /// <summary>
    /// Defines the supported drop indicator positions of a TilePane.
    /// </summary>
    internal enum DropIndicatorPosition
    {
        /// <summary>
        /// The drop indicator is not visible and will not cause features that rely on the existance of a drop indicator to activate.
        /// </summary>
        None,

        // swap tiles
        /// <summary>
        /// The drag tile and the drop tile will be swapped.
        /// </summary>
        SwapCenter = 10,

        // slide while pushing other tiles in one in row\column
        /// <summary>
        /// The tiles to the left of the drag tile will shift left
        /// </summary>
        SlideLeft = 1,
        /// <summary>
        /// The tiles to the right of the drag tile will shift right.
        /// </summary>
        SlideRight = 2,
        /// <summary>
        /// The tiles above the drag tile will shift up.
        /// </summary>
        SlideTop = 3,
        /// <summary>
        /// The tiles below the drag tile will shift down.
        /// </summary>
        SlideBottom = 4
    }

    /// <summary>
    /// Defines possible sides of the TileView control that can be used to host the minimized tile strips.
    /// </summary>
    public enum MinimizedStripLocation
    {
        /// <summary>
        /// The strip panel will not appear and the minimized tiles will not be visible.
        /// </summary>
        None = 0,

        /// <summary>
        /// The minimized tile strip will display docked to the Top.
        /// </summary>
        Top = 1,

        /// <summary>
        /// The minimized tile strip will display docked to the Bottom.
        /// </summary>
        Bottom = 2,

        /// <summary>
        /// The minimized tile strip will display docked to the Left.
        /// </summary>
        Left = 4,

        /// <summary>
        /// The minimized tile strip will display docked to the Right.
        /// </summary>
        Right = 8
    }

    /// <summary>
    /// Defines the location of a minimized tile strip within its respective panel.
    /// </summary>
    public enum StripHorizontalAlignment
    {
        /// <summary>
        /// The item will be docked to the left-most side of the space available.
        /// </summary>
        Left = 0,

        /// <summary>
        /// The item will be centered in the space available horizontally.
        /// </summary>
        Center = 1,

        /// <summary>
        /// The item will be docked to the right-most side of the space available.
        /// </summary>
        Right = 2
    }

    /// <summary>
    /// Defines the vertical location of a minimized tile strip within its respective panel.
    /// </summary>
    public enum StripVerticalAlignment
    {
        /// <summary>
        /// The item will be docked to the top-most side of the space available.
        /// </summary>
        Top = 0,
        /// <summary>
        /// The item will be centered in the space available vertically.
        /// </summary>
        Center = 1,
        /// <summary>
        /// The item will be docked to the bottom-most side of the space available.
        /// </summary>
        Bottom = 2
    }

    /// <summary>
    /// Defines commands which a TilePane can execute.
    /// </summary>
    public enum TilePaneCommand
    {
        /// <summary>
        /// Requests that the TilePane be maximized within the available space of the XamTileView.
        /// </summary>
        Maximize,
        /// <summary>
        /// Requests that the TilePane be restored from a maximized or minimized without the preferred location being changed.
        /// </summary>
        Restore
    }

    /// <summary>
    /// Defines supported possible ways in which a TilePane can be resized.
    /// </summary>
    public enum TilePaneSizing
    {
        /// <summary>
        /// The Tile will not be resizeable except programatically or in code.
        /// </summary>
        None = 0,

        /// <summary>
        /// The Tile's width will be resizeable.
        /// </summary>
        Width = 1,

        /// <summary>
        /// The Tile's height will be resizeable.
        /// </summary>
        Height = 2,

        /// <summary>
        /// Both the Tile's width and height will be resizeable.
        /// </summary>
        Both = Width | Height
    }

    /// <summary>
    /// Defines a mode that dictates how other tiles will rearranged when dragging and dropping.
    /// </summary>
    public enum TilePaneTransition
    {
        /// <summary>
        /// A drag operation will simply swap the two tiles location.
        /// </summary>
        Swap,

        /// <summary>
        /// A drag operation will push the tiles that exist before the drop target location within their respective columns.
        /// </summary>
        SlideRowColumn,

        /// <summary>
        /// A drag operation will push the tiles that exist after the drop target location within their respective rows.
        /// </summary>
        SlideColumnRow
    }

    /// <summary>
    /// Defines commands which a tile panel can execute.
    /// </summary>
    public enum TilePanelCommand  
    {
        /// <summary>
        /// Requests that the minimized tile next 'page' be displayed.
        /// </summary>
        ScrollDownMinimized,

        /// <summary>
        /// Requests that the minimized tile previous 'page' be displayed.
        /// </summary>
        ScrollUpMinimized
    }

    /// <summary>
    /// Represents the current state of the tile taking into account the programmatic state of IsMaximized and IsMinimized as well as the actual state represented by the Tile's IsSelected, IsMaximized, and/or IsMinimized properties.
    /// </summary>
    public enum TileState
    {
        /// <summary>
        /// The tile is normal; when working with IsMaximized and IsMinimized these states indicate that their value is false.
        /// </summary>
        Normal = 0,
        /// <summary>
        /// The tile is minimized; when working with IsMinimized true, the IsMaximized value on the tile will be false.
        /// </summary>
        Minimized = -1,
        /// <summary>
        /// The tile is maximized; when working the IsMaximized true, the IsMinimized value on the tile will be false.
        /// </summary>
        Maximized = 1
    }

    /// <summary>
    /// Defines that accepted ways a TileStateCommand can function in terms of the peer tile.
    /// </summary>
    public enum TileStateCommandMode
    {
        /// <summary>
        /// Specifies that the same state will be set and the peer is not cared about; when the parameter is a Tile or a TilePane, the state set will be applied to that Tile or the associated Tile of the provided TilePane.
        /// </summary>
        OneWay,

        /// <summary>
        /// Specifies that the toggle behavior where the maintained state of the peer will always be the opposite of the state specified by the command; when the parameter is a Tile or a TilePane, the state set will be applied to that Tile or the associated Tile of the provided TilePane.
        /// </summary>
        Toggle
    }

    /// <summary>
    /// Defines commands which a XamTileView can execute.
    /// </summary>
    public enum XamTileViewCommand
    {
        /// <summary>
        /// Requests that the XamTileView go to next page of maximized tiles.
        /// </summary>
        NextPage,

        /// <summary>
        /// Requests that the XamTileView go to previous page of maximized tiles.
        /// </summary>
        PreviousPage
    }
    #endregion //Enums
}
