namespace Infragistics.AutomationPeers
{
    using System;
    using System.Windows;
    using System.Windows.Automation;
    using System.Windows.Automation.Peers;
    using System.Windows.Automation.Provider;
    using Infragistics.Controls.Lists;
    using Infragistics.Controls.Lists.Primitives;

    /// <summary>
    /// Exposes <see cref="Infragistics.Controls.Lists.TilePane"/> types to UI
    /// automation.
    /// </summary>
    public class TilePaneAutomationPeer : FrameworkElementAutomationPeer, IGridItemProvider
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the 
        /// <see cref="TilePaneAutomationPeer"/> class
        /// with the specified parameters.
        /// </summary>
        /// <param name="owner">The <see cref="Infragistics.Controls.Lists.TilePane"/>
        /// owner.</param>
        public TilePaneAutomationPeer(TilePane owner)
            : base(owner)
        {
            // The base constructor has already run with owner before this check.
            if (owner == null)
            {
                throw new ArgumentNullException("owner");
            }

            // Subscribes only when the pane is already inside a TilePanel with a tile view; a pane
            // added later never subscribes.
            if (this.OwningTileView != null)
            {
                this.OwningTileView.TileDragCompleted += new EventHandler<TileDragCompletedEventArgs>(this.OwningTileView_TileDragCompleted);
            }
        }

        #endregion //Constructors

        #region Base Class Overrides

        #region GetAutomationControlTypeCore
        /// <summary>
        /// Returns the AutomationControlType for the TilePane
        /// </summary>
        /// <returns>An AutomationControlType value.</returns>
        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            return AutomationControlType.Pane;
        }
        #endregion

        #region GetClassNameCore
        /// <summary>
        /// Returns the name of the owner's type.
        /// </summary>
        /// <returns></returns>
        protected override string GetClassNameCore()
        {
            return this.Owner.GetType().Name;
        }
        #endregion

        #region GetNameCore
        /// <summary>
        /// Gets the name.
        /// </summary>
        /// <returns></returns>
        protected override string GetNameCore()
        {
            string name = base.GetNameCore();

            // Name falls back from the base name to the labeling element's name and then to the
            // Header text.
            if (string.IsNullOrEmpty(name))
            {
                AutomationPeer peer = this.GetLabeledByCore();
                if (peer != null)
                {
                    name = peer.GetName();
                }

                if (string.IsNullOrEmpty(name) &&
                    this.OwningTilePane.Header != null)
                {
                    name = this.OwningTilePane.Header.ToString();
                }
            }

            return name;
        }
        #endregion

        #region GetPattern
        /// <summary>
        /// Retrieves an object that supports the specified control pattern, if
        /// the pattern is implemented in the class.
        /// </summary>
        /// <param name="patternInterface">The GridItemPatternIdentifiers instance.</param>
        /// <returns>If the patternInterface is GridItemPatternIdentifiers.Pattern,
        /// then returns IGridItemProvider instance. If patternInterface is not a
        /// member of GridItemPatternIdentifiers, then the base provider is
        /// returned.</returns>	
        public override object GetPattern(PatternInterface patternInterface)
        {
            if (patternInterface == PatternInterface.GridItem)
            {
                return this;
            }

            return base.GetPattern(patternInterface);
        }
        #endregion

        #endregion //Base Class Overrides

        #region Methods

        #region Private Methods

        #region GetTilePanel
        /// <summary>
        /// Null when the pane's parent is not a TilePanel; Row and Column then return -1.
        /// </summary>
        private TilePanel GetTilePanel()
        {
            return this.OwningTilePane.Parent as TilePanel;
        }
        #endregion //GetTilePanel

        #endregion //Private Methods

        #region Internal Methods
        internal void RaiseColumnPropertyChangedEvent(int oldValue, int newValue)
        {
            if (oldValue != newValue &&
                AutomationPeer.ListenerExists(AutomationEvents.PropertyChanged))
            {
                this.RaisePropertyChangedEvent(GridItemPatternIdentifiers.ColumnProperty, oldValue, newValue);
            }
        }

        internal void RaiseRowPropertyChangedEvent(int oldValue, int newValue)
        {
            if (oldValue != newValue &&
                AutomationPeer.ListenerExists(AutomationEvents.PropertyChanged))
            {
                this.RaisePropertyChangedEvent(GridItemPatternIdentifiers.RowProperty, oldValue, newValue);
            }
        }
        #endregion //Internal Methods

        #endregion //Methods

        #region Event Handlers

        #region OwningTileView_TileDragCompleted
        /// <summary>
        /// Every pane's peer receives each completed drag, canceled or not; only the target's own
        /// peer reports the target's old cell changing to the dragged pane's cell as read now.
        /// </summary>
        private void OwningTileView_TileDragCompleted(object sender, TileDragCompletedEventArgs e)
        {
            TilePane dragged = e.DragElement as TilePane;
            TilePane target = e.TargetElement as TilePane;
            if (dragged != null && target != null && target == this.OwningTilePane)
            {
                // Reuses an existing peer and creates one only when the element has none.
                TilePaneAutomationPeer draggedPeer = FromElement(dragged) as TilePaneAutomationPeer ??
                        CreatePeerForElement(dragged) as TilePaneAutomationPeer;

                TilePaneAutomationPeer targetPeer = FromElement(target) as TilePaneAutomationPeer ??
                        CreatePeerForElement(target) as TilePaneAutomationPeer;

                if (draggedPeer != null && targetPeer != null)
                {
                    int oldTargetRow = targetPeer.Row;
                    int oldTargetColumn = targetPeer.Column;

                    int newDraggedRow = draggedPeer.Row;
                    int newDraggedColumn = draggedPeer.Column;

                    this.RaiseColumnPropertyChangedEvent(oldTargetColumn, newDraggedColumn);
                    this.RaiseRowPropertyChangedEvent(oldTargetRow, newDraggedRow);
                }
            }
        }
        #endregion //OwningTileView_TileDragCompleted

        #endregion //Event Handlers

        #region Properties

        #region Private

        private TilePane OwningTilePane
        {
            get
            {
                return (TilePane)this.Owner;
            }
        }
        private XamTileView OwningTileView
        {
            get
            {
                XamTileView view = null;
                TilePanel panel = this.GetTilePanel();
                if (panel != null)
                {
                    view = panel.TileView;
                }

                return view;
            }
        }
        #endregion //Private

        #region Public

        #region Column

        /// <summary>
        /// Indicates the ordinal number of the column that contains the cell or item.
        /// </summary>
        public int Column
        {
            get
            {
                TilePanel panel = this.GetTilePanel();
                if (panel != null)
                {
                    // Row and column come from the child index; the final false argument is passed
                    // to GetRowColFromIndex unchanged.
                    int index = panel.GetIndexOfChild(this.OwningTilePane);

                    int row, column;
                    panel.GetRowColFromIndex(index, out row, out column, false);
                    return column;
                }

                return -1;
            }
        }
        #endregion //Column

        #region ColumnSpan

        /// <summary>
        /// A value equal to zero or greater but does not exceed the total 
        /// number of columns in the grid, which represents the number of 
        /// columns that are spanned by the particular cell or item.
        /// </summary>
        public int ColumnSpan
        {
            // Each tile is reported as spanning exactly one column.
            get
            {
                return 1;
            }
        }
        #endregion //ColumnSpan

        #region ContainingGrid

        /// <summary>
        /// Receives the provider of the <see cref="XamTileView"/> that contains the tile.
        /// </summary>
        public IRawElementProviderSimple ContainingGrid
        {
            get
            {
                TilePanel panel = this.GetTilePanel();
                if (panel != null)
                {
                    XamTileView view = panel.TileView;
                    AutomationPeer peer = FromElement(view) ??
                        CreatePeerForElement(view);

                    return ProviderFromPeer(peer);
                }

                return null;
            }
        }
        #endregion //ContainingGrid

        #region Row

        /// <summary>
        /// Indicates the ordinal number of the row that contains the cell or item.
        /// </summary>
        public int Row
        {
            get
            {
                TilePanel panel = this.GetTilePanel();
                if (panel != null)
                {
                    int index = panel.GetIndexOfChild(this.OwningTilePane);

                    int row, column;
                    panel.GetRowColFromIndex(index, out row, out column, false);
                    return row;
                }

                return -1;
            }
        }
        #endregion //Row

        #region RowSpan

        /// <summary>
        /// A value equal to zero or greater but does not exceed the total number
        /// of rows in the grid, which represents the number of rows spanned by
        /// the particular cell or item.
        /// </summary>
        public int RowSpan
        {
            // Each tile is reported as spanning exactly one row.
            get
            {
                return 1;
            }
        }
        #endregion //RowSpan

        #endregion //Public
        #endregion //Properties
    }
}
