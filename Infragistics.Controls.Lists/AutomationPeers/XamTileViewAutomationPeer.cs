namespace Infragistics.AutomationPeers
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Windows;
    using System.Windows.Automation;
    using System.Windows.Automation.Peers;
    using System.Windows.Automation.Provider;
    using Infragistics.Controls.Lists;
    using Infragistics.Controls.Lists.Primitives;

    /// <summary>
    /// Exposes <see cref="Infragistics.Controls.Lists.XamTileView"/> types to UI
    /// automation.
    /// </summary>
    public class XamTileViewAutomationPeer : FrameworkElementAutomationPeer, IGridProvider
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the 
        /// <see cref="XamTileViewAutomationPeer"/> class
        /// with the specified parameters.
        /// </summary>
        /// <param name="owner"></param>
        public XamTileViewAutomationPeer(XamTileView owner)
            : base(owner)
        {
            if (owner == null)
            {
                throw new ArgumentNullException("owner");
            }
        }
        #endregion //Constructors

        #region Base Class Overrides

        #region GetAutomationControlTypeCore
        /// <summary>
        /// Returns the AutomationControlType for the XamTileView
        /// </summary>
        /// <returns>An AutomationControlType value.</returns>
        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            return AutomationControlType.Pane;
        }
        #endregion

        #region GetChildrenCore
        /// <summary>
        /// Returns the peers of the children.
        /// </summary>
        protected override List<AutomationPeer> GetChildrenCore()
        {
            // Returns null rather than an empty list when no tiles are visible.
            ReadOnlyObservableCollection<TilePane> tiles = this.OwningTileView.VisibleTiles;
            if (tiles.Count <= 0)
            {
                return null;
            }

            List<AutomationPeer> items = new List<AutomationPeer>(tiles.Count);

            //Retrieve the existing peers
            AutomationPeer peer;
            foreach (TilePane tilePane in this.OwningTileView.VisibleTiles)
            {
                peer = FromElement(tilePane) ??
                        CreatePeerForElement(tilePane);

                if (peer != null)
                {
                    items.Add(peer);
                }
            }

            return items;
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

            if (string.IsNullOrEmpty(name))
            {
                AutomationPeer peer = this.GetLabeledByCore();
                if (peer != null)
                {
                    name = peer.GetName();
                }

                // Falls back to the control's Name when neither the base nor the label gives a
                // name.
                if (string.IsNullOrEmpty(name) &&
                    this.OwningTileView.Name != null)
                {
                    name = this.OwningTileView.Name;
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
        /// <param name="patternInterface">The GridPatternIdentifiers instance.</param>
        /// <returns>If the patternInterface is GridPatternIdentifiers.Pattern,
        /// then returns IGridProvider instance. If patternInterface is not a
        /// member of GridPatternIdentifiers, then the base provider is
        /// returned.</returns>	
        public override object GetPattern(PatternInterface patternInterface)
        {
            if (patternInterface == PatternInterface.Grid)
            {
                return this;
            }

            return base.GetPattern(patternInterface);
        }
        #endregion

        #endregion //Base Class Overrides

        #region Properties

        #region Private

        private XamTileView OwningTileView
        {
            get
            {
                return (XamTileView)this.Owner;
            }
        }
        #endregion //Private

        #endregion //Properties

        #region Methods

        #region Internal Methods 
        internal void RaiseColumnCountPropertyChangedEvent(int oldValue, int newValue)
        {
            if (oldValue != newValue &&
                AutomationPeer.ListenerExists(AutomationEvents.PropertyChanged))
            {
                this.RaisePropertyChangedEvent(GridPatternIdentifiers.ColumnCountProperty, oldValue, newValue);
            }
        }

        internal void RaiseRowCountPropertyChangedEvent(int oldValue, int newValue)
        {
            if (oldValue != newValue &&
                AutomationPeer.ListenerExists(AutomationEvents.PropertyChanged))
            {
                this.RaisePropertyChangedEvent(GridPatternIdentifiers.RowCountProperty, oldValue, newValue);
            }
        }
        #endregion //Internal Methods

        #endregion //Methods

        #region IGridProvider Members

        #region GetItem
        /// <summary>
        /// Retrieves the cell or item at the specified row and column 
        /// coordinates within a grid.
        /// </summary>
        public IRawElementProviderSimple GetItem(int row, int column)
        {
            // Linear search over visible tiles, mapping each to its cell; null when no tile is at
            // the given cell.
            if (this.OwningTileView.TilePanel != null)
            {
                foreach (TilePane pane in this.OwningTileView.TilePanel.TileView.VisibleTiles)
                {
                    int index = this.OwningTileView.TilePanel.GetIndexOfChild(pane);

                    int r, c;
                    this.OwningTileView.TilePanel.GetRowColFromIndex(index, out r, out c, false);

                    if (r == row && c == column)
                    {
                        AutomationPeer peer = FromElement(pane) ??
                            CreatePeerForElement(pane);

                        return ProviderFromPeer(peer);
                    }
                }
            }

            return null;
        }
        #endregion // GetItem

        #region ColumnCount

        /// <summary>
        /// A value that receives the total number of columns within 
        /// the grid.
        /// </summary>
        public int ColumnCount
        {
            get
            {
                // The grid size is that of one page, not of all tiles.
                return this.OwningTileView.ColumnsInPage;
            }
        }
        #endregion // ColumnCount

        #region RowCount

        /// <summary>
        /// A value that receives the total number of rows within the grid.
        /// </summary>
        public int RowCount
        {
            get
            {
                return this.OwningTileView.RowsInPage;
            }
        }
        #endregion // RowCount

        #endregion
    }
}
