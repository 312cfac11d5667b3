/*
 * Keeps a collection of TilePane items, optionally generated from an ItemsSource, and shows them
 * one page at a time in a TilePanel taken from the control template. TileStartIndex (the Items
 * position of the page's first tile) and PageIndex are kept in step with each other: a change to
 * one recomputes the other, and guard flags stop the two callbacks from looping. Each page refresh
 * gathers up to RowsInPage × ColumnsInPage visible tiles into the current-page collection, puts
 * them into the panel, and pads any free slots with empty placeholder tiles. Changes to Items, to
 * the bound source and to tile visibility all end in a page-index check followed by that refresh.
 * Paging commands, drag and drop and maximize notifications reach the control through the command
 * manager and the internal Raise methods.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Resources;
using System.Text;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using Infragistics.AutomationPeers;
using Infragistics.Controls.Lists;
using Infragistics.Controls.Lists.Primitives;
using Infragistics;
using Infragistics.Controls;

#pragma warning disable 1591
namespace Infragistics.Controls.Lists
{
	#region XamTileView

	/// <summary>
	/// Represents a control that displays its items as tiles arranged in pages.
	/// </summary>
	[ComplexBindingProperties("ItemsSource")]
	[ContentProperty("Items")]
    [TemplateVisualState(GroupName = "MinimizedTilesLocation", Name = "None")]
    [TemplateVisualState(GroupName = "MinimizedTilesLocation", Name = "Left")]
    [TemplateVisualState(GroupName = "MinimizedTilesLocation", Name = "Top")]
    [TemplateVisualState(GroupName = "MinimizedTilesLocation", Name = "Right")]
    [TemplateVisualState(GroupName = "MinimizedTilesLocation", Name = "Bottom")]
	[TemplatePart(Name = "PagePanel", Type = typeof(TilePanel))]
	[TemplatePart(Name = "MinimizedTilesScrollBar", Type = typeof(ScrollBar))]
	[StyleTypedProperty(Property = "TilePaneContainerStyle", StyleTargetType = typeof(TilePane))]
	public class XamTileView : Control, ICommandTarget, INotifyPropertyChanged, IProvidePropertyPersistenceSettings
	{
		#region Private members

        /// <summary>
        /// Starting value of the counter that gives InitialIndex to tiles added after
        /// InitItemsOrder has run. InitItemsOrder gives existing tiles their positions 0..Count-1,
        /// so later tiles get numbers above those as long as the list stays smaller than this
        /// constant.
        /// </summary>
        internal const int InitialIndexOffset = 1073741823;

        /// <summary>
        /// Defaults for the page grid: 3 × 3 gives a PageSize of 9 tiles.
        /// </summary>
        private const int DefaultNumberOfRows = 3;
		private const int DefaultNumberOfColumns = 3;

        /// <summary>
        /// Tiles shown on the current page, in Items order. RefreshCurrentPage clears and refills
        /// it. Empty placeholder tiles go only into the panel, not into this collection.
        /// </summary>
        private readonly ObservableCollection<TilePane> _currentPage;
        /// <summary>
        /// Read-only wrapper over _currentPage. It is created once, so VisibleTiles follows every
        /// change to the page without being reassigned.
        /// </summary>
        private readonly ReadOnlyObservableCollection<TilePane> _visibleTiles;
        /// <summary>
        /// Stays null until OnApplyTemplate finds the "PagePanel" part. Most paging and refresh
        /// methods return early while it is null.
        /// </summary>
        private TilePanel _pagePanel;
        private ScrollBar _minimizedTilesScrollBar;
        private readonly TilePaneCollection _items;
        /// <summary>
        /// Set by the first Loaded event. Until then, page-size changes do not reset
        /// TileStartIndex, and an invalid PageIndex does not throw in ChangePageIndex.
        /// </summary>
        private bool _isLoaded;
        /// <summary>
        /// Cached result of the last-page test, written by UpdatePageCommands and EnsurePageIndex
        /// and read through IsLastPage.
        /// </summary>
        private bool _isLastPage;
        /// <summary>
        /// While true, ChangePageIndex returns at once. This lets PageIndex be set back to an old
        /// value without raising PageIndexChanging again.
        /// </summary>
        private bool _ignorePageChange;
        /// <summary>
        /// While true, a Cancel set by a PageIndexChanging handler is ignored, and UpdatePageIndex
        /// does not restore the old TileStartIndex. It is used for forced page moves after layout
        /// or item changes.
        /// </summary>
        private bool _ignoreCancelPage;
        /// <summary>
        /// Set by UpdatePageIndex while it writes PageIndex from TileStartIndex, so that
        /// ChangePageIndex does not compute TileStartIndex back from the page and loop.
        /// </summary>
        private bool _doNotUpdateStartIndex;
        /// <summary>
        /// While true, OnItemsChanged only prepares new tiles and skips page updates. It is used
        /// during bulk reorders of Items.
        /// </summary>
        private bool _doNotUpdatePage;
        /// <summary>
        /// Next InitialIndex to give a tile added after loading. CheckForNewTiles increments it
        /// once for each new tile.
        /// </summary>
        private int  _initialIndexOffset;
        /// <summary>
        /// Set by GetCurrentItems when a tile on the page is maximized. UpdateVisualStates reads
        /// it, and RefreshCurrentPage clears it at the end of each refresh.
        /// </summary>
        private bool _pageHasSelection;
        /// <summary>
        /// Set when an ItemsSource is assigned while Items already holds tiles. The callback for
        /// the reset to null sees it and throws.
        /// </summary>
        private bool _throwCannotSetItemsSource;
        
		#endregion // Private members

		#region Constructor

		/// <summary>
		/// Initializes <see cref="XamTileView"/>
		/// </summary>
        public XamTileView()
		{
			this.DefaultStyleKey = typeof(XamTileView);

            // The page collection has to exist before the wrapper is built over it on the next
            // line.
            this._currentPage = new ObservableCollection<TilePane>();
            this._visibleTiles = new ReadOnlyObservableCollection<TilePane>(this._currentPage);

            CommandSourceManager.RegisterCommandTarget(this);
            // Setting this property runs OnTilePanelSettingsChanged, which points the settings
            // object back at this control.
            this.TilePanelSettings = new TilePanelSettings();

            this._items = new TilePaneCollection(this);
            // Every change to Items, whether made directly or generated from ItemsSource, goes
            // through OnItemsChanged.
            this._items.CollectionChanged += Items_CollectionChanged;
            
			// Items from ItemsSource are created only on the first Loaded event. SizeChanged
			// re-evaluates the visual state for the minimized strip.
			this.Loaded += new RoutedEventHandler(XamTileView_Loaded);
            this.SizeChanged += new SizeChangedEventHandler(XamTileView_SizeChanged);
		}

		#endregion //Constructor

		#region Base class overrides

		public override void OnApplyTemplate()
		{
            base.OnApplyTemplate();

            // If a template was applied before, the old panel's children and the current page are
            // cleared before the panel reference is replaced.
            if (this._pagePanel != null)
            {
                this.ClearCurrentPage();
            }

            this._pagePanel = this.GetTemplateChild("PagePanel") as TilePanel;
            if (this._pagePanel != null)
            {
                // The panel keeps a back reference to this control.
                this._pagePanel.TileView = this;
            }
            
            this._minimizedTilesScrollBar = this.GetTemplateChild("MinimizedTilesScrollBar") as ScrollBar;

            // Fills the new panel with the current page. This does nothing if the template has no
            // "PagePanel" part.
            this.RefreshCurrentPage();
		}

		protected override AutomationPeer OnCreateAutomationPeer()
		{
            return new XamTileViewAutomationPeer(this);
		}


		#endregion // Base class overrides

        #region Public properties

        #region ColumnsInPage

        /// <summary>
        /// Identifies the <see cref="ColumnsInPage"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ColumnsInPageProperty = DependencyProperty.Register("ColumnsInPage",
    		typeof(int),
    		typeof(XamTileView),
    		new PropertyMetadata(DefaultNumberOfColumns, new PropertyChangedCallback(XamTileView.OnColumnsInPageChanged)));

    	private static void OnColumnsInPageChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
    	{
    		XamTileView tileView = target as XamTileView;
            if (tileView != null)
            {
                // -1 is accepted, and PageSize then treats the page as holding every item.
                // Anything lower restores the old value (which runs this callback again with a
                // valid value) and then throws.
                if ((int)e.NewValue < -1)
                {
                    tileView.ColumnsInPage = (int)e.OldValue;
                    throw new System.ArgumentOutOfRangeException("ColumnsInPage");
                }

                // After loading, a change to the grid size moves to the first visible tile from
                // index 0. _ignoreCancelPage stops a PageIndexChanging handler from blocking that
                // move.
                if (tileView._isLoaded)
                {
                    tileView._ignoreCancelPage = true;
                    tileView.TileStartIndex = tileView.EnsureTileStartIndex(0, false);
                    tileView._ignoreCancelPage = false;
                }

                // Rebuilds the page with the new column count. This also sets the panel's
                // StripSize when ordering is horizontal.
                tileView.RefreshCurrentPage();
                tileView.OnPropertyChanged("ColumnsInPage");
            }
    	}
    	
        /// <summary>
        /// Gets or sets the number of columns in the page.
        /// </summary>
        public int ColumnsInPage
        {
            get 
    		{ 
    			return (int)this.GetValue(ColumnsInPageProperty); 
    		}
            set 
    		{
    			this.SetValue(ColumnsInPageProperty, value); 
    		}
        }

        #endregion // ColumnsInPage

        #region RowsInPage

        /// <summary>
        /// Identifies the <see cref="RowsInPage"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty RowsInPageProperty = DependencyProperty.Register("RowsInPage",
    		typeof(int),
    		typeof(XamTileView),
    		new PropertyMetadata(DefaultNumberOfRows, new PropertyChangedCallback(XamTileView.OnRowsInPageChanged)));

    	private static void OnRowsInPageChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
    	{
    		XamTileView tileView = target as XamTileView;
            if (tileView != null)
            {
                // Same rule as for ColumnsInPage: -1 means unbounded, and values below -1 are
                // rolled back and throw.
                if ((int)e.NewValue < -1)
                {
                    tileView.RowsInPage = (int)e.OldValue;
                    throw new System.ArgumentOutOfRangeException("RowsInPage");
                }

                if (tileView._isLoaded)
                {
                    // Goes back to the first visible tile, as in OnColumnsInPageChanged, so a
                    // handler cannot cancel it.
                    tileView._ignoreCancelPage = true;
                    tileView.TileStartIndex = tileView.EnsureTileStartIndex(0, false);
                    tileView._ignoreCancelPage = false;
                }
                
                tileView.RefreshCurrentPage();
                tileView.OnPropertyChanged("RowsInPage");
            }
    	}
    	
        /// <summary>
        /// Gets or sets the number of rows in the page.
        /// </summary>
        public int RowsInPage
        {
            get 
    		{ 
    			return (int)this.GetValue(RowsInPageProperty); 
    		}
            set 
    		{
    			this.SetValue(RowsInPageProperty, value); 
    		}
        }

        #endregion // RowsInPage

        #region VisibleTiles

        /// <summary>
        /// Gets the collection of visible <see cref="TilePane"/> items on the current page.
        /// </summary>
        public ReadOnlyObservableCollection<TilePane> VisibleTiles
        {
            get { return this._visibleTiles; }
        }

        #endregion //VisibleTiles

        #region PageIndex

        /// <summary>
        /// Identifies the <see cref="PageIndex"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty PageIndexProperty = DependencyProperty.Register("PageIndex",
    		typeof(int),
    		typeof(XamTileView),
    		new PropertyMetadata(0, new PropertyChangedCallback(XamTileView.OnPageIndexChanged)));

    	private static void OnPageIndexChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
    	{
    		XamTileView tileView = target as XamTileView;
            if (tileView != null)
            {
                tileView.ChangePageIndex((int)e.OldValue, (int)e.NewValue);
            }
    	}

        private void ChangePageIndex(int oldPageIndex, int newPageIndex)
        {
            // Set while PageIndex is being rolled back, so the rollback raises no events and does
            // no work.
            if (this._ignorePageChange)
            {
                return;
            }

            // An unreachable page throws only after loading, and never for page 0.
            // IsValidPageIndex(0, true) is false when Items is empty, so page 0 has to stay
            // allowed.
            if (!IsValidPageIndex(newPageIndex, true) && this._isLoaded && newPageIndex != 0)
            {
                this._ignorePageChange = true;
                this.PageIndex = oldPageIndex;
                this._ignorePageChange = false;
                throw new System.ArgumentOutOfRangeException("PageIndex");
            }

            PageIndexChangingEventArgs changingArgs = new PageIndexChangingEventArgs(oldPageIndex, newPageIndex);
            // Handlers may cancel. The cancel is honoured unless the change was forced with
            // _ignoreCancelPage.
            this.RaisePageIndexChanging(changingArgs);
            if (changingArgs.Cancel && !this._ignoreCancelPage)
            {
                // The rollback happens only if the old page is still reachable. Otherwise
                // PageIndex keeps the new value, but the start index is not updated.
                if (this.IsValidPageIndex(oldPageIndex, true))
                {
                    this._ignorePageChange = true;
                    this.PageIndex = oldPageIndex;
                    this._ignorePageChange = false;
                }
                return;
            }

            // When the change came from TileStartIndex (through UpdatePageIndex), the start index
            // is already right and is not computed again.
            if (!this._doNotUpdateStartIndex)
            {
                this.UpdateStartIndex();
            }
            if (this._pagePanel != null)
            {
                // Each new page starts with the minimized strip scrolled to its start.
                this._pagePanel.MinimizedTilesScrollOffset = 0;
            }

            this.RaisePageIndexChanged(new PageIndexChangedEventArgs(oldPageIndex, newPageIndex));
        }

    	/// <summary>
        /// Gets or sets the 0-based index of the current page.
        /// </summary>
        public int PageIndex
        {
            get 
    		{ 
    			return (int)this.GetValue(PageIndexProperty); 
    		}
            set 
    		{
    			this.SetValue(PageIndexProperty, value); 
    		}
        }

        #endregion // PageIndex

        #region KeepMaximizedTilesInCurrentPage

        /// <summary>
        /// Identifies the <see cref="KeepMaximizedTilesInCurrentPage"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty KeepMaximizedTilesInCurrentPageProperty = DependencyProperty.Register("KeepMaximizedTilesInCurrentPage",
    		typeof(bool),
    		typeof(XamTileView),
    		new PropertyMetadata(new PropertyChangedCallback(XamTileView.OnKeepMaximizedTilesChanged)));

    	private static void OnKeepMaximizedTilesChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
    	{
    		XamTileView tileView = target as XamTileView;
            if (tileView != null)
            {
                tileView.OnKeepMaximizedTilesChanged();
            }
    	}

        private void OnKeepMaximizedTilesChanged()
        {
            // Turning the option on returns to normal state every maximized tile that is not on
            // the current page, then rebuilds the page. Turning it off does nothing here.
            if (this._pagePanel != null && this.KeepMaximizedTilesInCurrentPage)
            {
                this.ClearSelection(true);
                this.RefreshCurrentPage();
            }
        }

        /// <summary>
        /// Gets or sets whether maximized tiles must stay in the current page.
        /// </summary>
        public bool KeepMaximizedTilesInCurrentPage
        {
            get 
    		{ 
    			return (bool)this.GetValue(KeepMaximizedTilesInCurrentPageProperty); 
    		}
            set 
    		{
    			this.SetValue(KeepMaximizedTilesInCurrentPageProperty, value); 
    		}
        }

        #endregion // KeepMaximizedTilesInCurrentPage

        #region Items

        /// <summary>
        /// Gets the items contained in the <see cref="XamTileView"/>.
        /// </summary>
        public TilePaneCollection Items
        {
            get { return this._items; }
        }

        #endregion // Items

        #region ItemsSource

        /// <summary>
        /// Identifies the <see cref="ItemsSource"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ItemsSourceProperty = DependencyProperty.Register("ItemsSource",
    		typeof(IEnumerable),
    		typeof(XamTileView),
    		new PropertyMetadata(null, new PropertyChangedCallback(XamTileView.OnItemsSourceChanged)));

    	private static void OnItemsSourceChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
    	{
    		XamTileView tileView = target as XamTileView;
            if (tileView != null)
            {
                tileView.OnItemsSourceChanged(e.OldValue as IEnumerable, e.NewValue as IEnumerable);
            }
    	}

        private void OnItemsSourceChanged(IEnumerable oldItems, IEnumerable newItems)
        {
            // Second pass: the reset to null made below has re-entered this callback. The flag is
            // cleared and the exception is thrown back through the first assignment.
            if (this._throwCannotSetItemsSource)
            {
                this._throwCannotSetItemsSource = false;
                throw new InvalidOperationException(GetString("LE_CannotSetGroupSource"));
            }

            // Tiles added directly to Items cannot be mixed with a bound source. If there was no
            // source before but Items has tiles, the property is reset to null, and that reset
            // throws.
            if (oldItems == null && this.Items.Count > 0) // cannot set items source because the Items container is not empty
            {                
                this._throwCannotSetItemsSource = true;
                this.ItemsSource = null;
                return;
            }

            // The handler moves from the old source to the new one, so only the current source's
            // changes reach UpdateItemsFromItemsSource.
            INotifyCollectionChanged observableCollection = oldItems as INotifyCollectionChanged;
            if (observableCollection != null)
            {
                observableCollection.CollectionChanged -= ItemsSource_CollectionChanged;
            }

            observableCollection = newItems as INotifyCollectionChanged;
            if (observableCollection != null)
            {
                observableCollection.CollectionChanged += ItemsSource_CollectionChanged;
            }

            // Old generated tiles go away and paging restarts at page 0. New tiles are built now
            // only if Loaded has already run; otherwise XamTileView_Loaded builds them.
            this.ClearItems();
            this.PageIndex = 0;
            if (this._isLoaded)
            {
                this.CreateItems();
            }
        }

    	/// <summary>
        /// Gets or sets the collection of items that is used to generate the contents for the <see cref="XamTileView"/>.
        /// </summary>
        public IEnumerable ItemsSource
        {
            get 
    		{ 
    			return (IEnumerable)this.GetValue(ItemsSourceProperty); 
    		}
            set 
    		{
    			this.SetValue(ItemsSourceProperty, value); 
    		}
        }

        #endregion // ItemsSource

        #region TilePaneContainerStyle

        /// <summary>
        /// Identifies the <see cref="TilePaneContainerStyle"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty TilePaneContainerStyleProperty = DependencyProperty.Register("TilePaneContainerStyle",
    		typeof(Style),
    		typeof(XamTileView),
    		new PropertyMetadata(new PropertyChangedCallback(XamTileView.OnTilePaneContainerStyleChanged)));

    	private static void OnTilePaneContainerStyleChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
    	{
    		XamTileView tileView = target as XamTileView;
            if (tileView != null)
            {
                tileView.ApplyContainerStyle(e.OldValue as Style);
            }
    	}
    	
        /// <summary>
        /// Gets or sets a style used when a <see cref="TilePane"/>
        /// is displayed in this <see cref="XamTileView"/> if the item is not itself a <see cref="TilePane"/>.
        /// </summary>
        public Style TilePaneContainerStyle
        {
            get 
    		{ 
    			return (Style)this.GetValue(TilePaneContainerStyleProperty); 
    		}
            set 
    		{
    			this.SetValue(TilePaneContainerStyleProperty, value); 
    		}
        }

        #endregion // TilePaneContainerStyle

        #region TilePaneContentTemplate

        /// <summary>
        /// Identifies the <see cref="TilePaneContentTemplate"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty TilePaneContentTemplateProperty = DependencyProperty.Register("TilePaneContentTemplate",
    		typeof(DataTemplate),
    		typeof(XamTileView),
    		new PropertyMetadata(new PropertyChangedCallback(XamTileView.OnTilePaneContentTemplateChanged)));

    	private static void OnTilePaneContentTemplateChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
    	{
    		XamTileView tileView = target as XamTileView;
            if (tileView != null)
            {
                tileView.ApplyContentTemplate(e.OldValue as DataTemplate);
            }
    	}

        /// <summary>
        /// Gets or sets a data template for the content of the tiles.
        /// </summary>
        /// <seealso cref="TilePane.ContentTemplate"/>
        public DataTemplate TilePaneContentTemplate
        {
            get 
    		{ 
    			return (DataTemplate)this.GetValue(TilePaneContentTemplateProperty); 
    		}
            set 
    		{
    			this.SetValue(TilePaneContentTemplateProperty, value); 
    		}
        }

        #endregion // TilePaneContentTemplate

        #region TilePaneHeaderTemplate

        /// <summary>
        /// Identifies the <see cref="TilePaneHeaderTemplate"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty TilePaneHeaderTemplateProperty = DependencyProperty.Register("TilePaneHeaderTemplate",
    		typeof(DataTemplate),
    		typeof(XamTileView),
    		new PropertyMetadata(new PropertyChangedCallback(XamTileView.OnTilePaneHeaderTemplateChanged)));

    	private static void OnTilePaneHeaderTemplateChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
    	{
    		XamTileView tileView = target as XamTileView;
            if (tileView != null)
            {
                tileView.ApplyHeaderTemplate(e.OldValue as DataTemplate);
            }
    	}

        /// <summary>
        /// Gets or sets a data template for the headers of the tiles.
        /// </summary>
        /// <seealso cref="TilePane.HeaderTemplate"/>
        public DataTemplate TilePaneHeaderTemplate
        {
            get 
    		{ 
    			return (DataTemplate)this.GetValue(TilePaneHeaderTemplateProperty); 
    		}
            set 
    		{
    			this.SetValue(TilePaneHeaderTemplateProperty, value); 
    		}
        }

        #endregion // TilePaneHeaderTemplate

        #region DefaultItemsContainer

        /// <summary>
        /// Identifies the <see cref="DefaultItemsContainer"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty DefaultItemsContainerProperty = DependencyProperty.Register("DefaultItemsContainer",
    		typeof(DataTemplate),
    		typeof(XamTileView),
    		null);

        /// <summary>
        /// Gets or sets a data template that will be used by the creation of tiles.
        /// </summary>
        public DataTemplate DefaultItemsContainer
        {
            get 
    		{ 
    			return (DataTemplate)this.GetValue(DefaultItemsContainerProperty); 
    		}
            set 
    		{
    			this.SetValue(DefaultItemsContainerProperty, value); 
    		}
        }

        #endregion // DefaultItemsContainer

        #region TilePanelSettings

        /// <summary>
        /// Identifies the <see cref="TilePanelSettings"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty TilePanelSettingsProperty = DependencyProperty.Register("TilePanelSettings",
    		typeof(TilePanelSettings),
    		typeof(XamTileView),
    		new PropertyMetadata(null, new PropertyChangedCallback(XamTileView.OnTilePanelSettingsChanged)));

    	private static void OnTilePanelSettingsChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
    	{
            // Only non-null settings are linked. The old settings object keeps its TileView
            // reference.
            TilePanelSettings settings = e.NewValue as TilePanelSettings;
            if (settings != null)
            {
                settings.TileView = target as XamTileView;
            }
        }

        /// <summary>
        /// Represents the settings of the tiles.
        /// </summary>
        public TilePanelSettings TilePanelSettings
        {
            get 
            {
                return (TilePanelSettings)this.GetValue(TilePanelSettingsProperty);
            }
            set 
            {
                this.SetValue(TilePanelSettingsProperty, value);
            }
        }

        #endregion // TilePanelSettings

        #region TileStartIndex

        /// <summary>
        /// Identifies the <see cref="TileStartIndex"/> dependency property.
        /// </summary>
        protected internal static readonly DependencyProperty TileStartIndexProperty = DependencyProperty.Register("TileStartIndex",
    		typeof(int),
    		typeof(XamTileView),
    		new PropertyMetadata(0, new PropertyChangedCallback(XamTileView.OnTileStartIndexChanged)));

    	private static void OnTileStartIndexChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
    	{
            XamTileView tileView = target as XamTileView;
    		if (tileView != null)
            {
                // A new start index sets PageIndex first, which may be vetoed and roll the start
                // index back. The page is then rebuilt from whatever start index is left.
                tileView.UpdatePageIndex((int)e.OldValue);
                tileView.RefreshCurrentPage();
            }
    	}

        /// <summary>
        /// Gets or sets the index of the first tile to display on the current page.
        /// </summary>
        protected internal int TileStartIndex
        {
            get 
    		{ 
    			return (int)this.GetValue(TileStartIndexProperty); 
    		}
            set 
    		{
    			this.SetValue(TileStartIndexProperty, value); 
    		}
        }

        #endregion // TileStartIndex

        #endregion // Public properties

		#region Internal properties

        internal TilePanel TilePanel
        {
            get { return this._pagePanel; } 
        }

        internal bool IsLastPage
        {
            get { return this._isLastPage; } 
        }

        internal bool IsFirstPage
        {
            get
            {
                // Start index 0 is the first page. Otherwise it is the first page if no visible
                // tile lies before the start index, checked from TileStartIndex-1 back to 0.
                if (this.TileStartIndex == 0)
                {
                    return true;
                }
                int index = this.FindFirstVisible(this.TileStartIndex - 1, 0);
                return index < 0 || index >= this.TileStartIndex;
            }
        }

        internal int PageSize
        {
            get
            {
                // A negative (that is, -1) row or column count means one page holds every item.
                // For example, RowsInPage -1 with 20 items gives 20.
                if (this.RowsInPage < 0 || this.ColumnsInPage < 0)
                {
                    return this.Items.Count;
                }

                return this.RowsInPage * this.ColumnsInPage;
            }
        }

        internal int PageSizeWithSelection
        {
            get
            {
                if (this.RowsInPage < 0 || this.ColumnsInPage < 0)
                {
                    return this.Items.Count;
                }

                int size = this.PageSize;
                // When maximized tiles are kept on the current page, they use up slots. For
                // example, a 3 × 3 page with 2 maximized tiles pages by 7.
                if (this._pagePanel != null && 
                    this.KeepMaximizedTilesInCurrentPage && 
                    this._pagePanel.HasSelection)
                {
                    size -= this._pagePanel.MaximizedTiles.Count;
                }
                return size;
            }
        }

        internal int CurrentPageItemsCount
        {
            // Counts the current-page tiles minus the EmptyTilesCount recorded by
            // RefreshCurrentPage.
            get { return this._currentPage.Count - this.EmptyTilesCount; }
        }

        internal int EmptyTilesCount { get; set; }

		#endregion // Internal properties

        #region Methods


        /// <summary>
        /// Reset the order of the tiles in the <see cref="XamTileView.Items"/> collection.
        /// </summary>
        /// <param name="resetCurrentPageOnly">Whether only the tiles of the current page are reset.</param>      
        public void ResetTilesOrder(bool resetCurrentPageOnly)
        {
            if (!resetCurrentPageOnly)
            {
                // Items allows edits only while CanEdit is true. The previous setting is saved so
                // it can be put back after the rebuild.
                bool itemsCanEdit = this.Items.CanEdit;
                // _doNotUpdatePage stops OnItemsChanged from refreshing the page for each Clear
                // and Add in the loop. The page is refreshed once at the end instead.
                this.Items.CanEdit = this._doNotUpdatePage = true;
                List<TilePane> collection = new List<TilePane>(this.Items);
                // The sort works on a copy, because Items is then cleared and refilled in the
                // sorted order.
                collection.Sort(new TilesOrderComparer());
                this.Items.Clear();
                for (int i = 0; i < collection.Count; i++)
                {
                    this.Items.Add(collection[i]);
                }
                this.Items.CanEdit = itemsCanEdit;
                // Refreshes before _doNotUpdatePage is reset. Items added in the loop still went
                // through UpdateNewItems.
                this.RefreshCurrentPage();
                this._doNotUpdatePage = false;
            }
            else if (this._pagePanel != null)
            {
                // Only the panel's children are put back in order. UpdateItemsOrder then copies
                // that order into the matching part of Items.
                this._pagePanel.ResetChildrenOrder();
                this.UpdateItemsOrder(true);
            }
        }

        /// <summary>
        /// Move to next page with the specified tiles count.
        /// </summary>
        /// <remarks>
        /// <para class="body">
        /// If tiles count is not provided the traversal is with the entire page.
        /// </para>
        /// </remarks>
        /// <param name="step">The number of tiles to move per step.</param>
        internal void MoveToNextPage(int step)
        {
            // Step 0 means a whole page. A non-positive page size, or having no panel, stops the
            // move.
            int moveTiles = step == 0 ? this.PageSize : step;
            if (moveTiles <= 0 || this._pagePanel == null)
            {
                return;
            }

            // When paging by whole pages with maximized tiles kept on the page, those tiles stay
            // put. So the start moves by PageSize minus their count, for example 9 - 2 = 7.
            if (this.KeepMaximizedTilesInCurrentPage && this._pagePanel.HasSelection && step == 0)
            {
                moveTiles -= this._pagePanel.MaximizedTiles.Count;
            }
            int startIndex = this.TileStartIndex + moveTiles;
            // The target is clamped to the last item (or 0 when empty) and then moved forward to a
            // visible tile. Setting TileStartIndex updates PageIndex and rebuilds the page.
            int lastItemIndex = this.Items.Count - 1;
            if (lastItemIndex < 0)
            {
                lastItemIndex = 0;
            }
            this.TileStartIndex = this.EnsureTileStartIndex(Math.Min(startIndex, lastItemIndex), false);
        }

        /// <summary>
        /// Move to previous page with the specified tiles count.
        /// </summary>
        /// <remarks>
        /// <para class="body">
        /// If tiles count is not provided the traversal is with the entire page.
        /// </para>
        /// </remarks>
        /// <param name="step">The number of tiles to move per step.</param>
        internal void MoveToPreviousPage(int step)
        {
            int moveTiles = step == 0 ? this.PageSize : step;
            if (moveTiles <= 0 || this._pagePanel == null)
            {
                return;
            }
            if (this.KeepMaximizedTilesInCurrentPage && this._pagePanel.HasSelection && step == 0)
            {
                moveTiles -= this._pagePanel.MaximizedTiles.Count;
            }
            // Moves back by the same amount as MoveToNextPage, stopping at 0. EnsureTileStartIndex
            // then looks forward for a visible tile if index 0 is collapsed.
            int startIndex = this.TileStartIndex - moveTiles;
            if (startIndex < 0)
            {
                startIndex = 0;
            }
            this.TileStartIndex = this.EnsureTileStartIndex(startIndex, false);
        }

        #endregion

        #region internal

        internal static string GetString(string resourceName)
        {
            // Returns what global::SR.GetString gives for the resource name. It is used for the
            // ItemsSource exception message.
            return global::SR.GetString(resourceName);
        }

        internal void UpdateVisualStates()
        {
            bool movePages = true;
            if (this._pagePanel != null)
            {
                // A strip state is chosen only when there are minimized tiles or the last page
                // refresh found a maximized tile.
                if (this._pagePanel.MinimizedTiles.Count > 0 || this._pageHasSelection)
                {
                    // The strip state is used only when minimized tiles are not sized by
                    // MinimizedTilePaneSizing and a strip location is set. Every other case falls
                    // back to "None".
                    if (!this.TilePanelSettings.MinimizedTilePaneSizing &&
                        this._pagePanel.MinimizedStripLocation != MinimizedStripLocation.None)
                    {
                        // Forces a layout pass on the panel before its minimized tile counts are
                        // read below.
                        this._pagePanel.UpdateLayout();

                        // Going to "None" first resets the group before the location state is
                        // applied. With MinimizedStripLocation.None, the state stays "None".
                        VisualStateManager.GoToState(this, "None", false);
                        switch (this._pagePanel.MinimizedStripLocation)
                        {
                            case MinimizedStripLocation.Top :
                                VisualStateManager.GoToState(this, "Top", false);
                                break;
                            case MinimizedStripLocation.Bottom:
                                VisualStateManager.GoToState(this, "Bottom", false);
                                break;
                            case MinimizedStripLocation.Left:
                                VisualStateManager.GoToState(this, "Left", false);
                                break;
                            case MinimizedStripLocation.Right:
                                VisualStateManager.GoToState(this, "Right", false);
                                break;
                            default:
                                break;
                        }

                        if (this._minimizedTilesScrollBar != null && movePages)
                        {
                            // One scroll step for each minimized tile that does not fit. For
                            // example, 8 minimized with 5 visible gives a maximum of 3. When all
                            // fit, the scroll bar is collapsed.
                            int maxScroll = this._pagePanel.MinimizedTiles.Count - this._pagePanel.VisibleMinimizedTilesCount;
                            if (maxScroll > 0)
                            {
                                this._minimizedTilesScrollBar.Maximum = maxScroll;
                                this._minimizedTilesScrollBar.Visibility = Visibility.Visible;
                            }
                            else
                            {
                                this._minimizedTilesScrollBar.Visibility = Visibility.Collapsed;
                            }
                        }
                    }
                    else
                    {
                        VisualStateManager.GoToState(this, "None", false);
                    }
                }
                else
                {
                    VisualStateManager.GoToState(this, "None", false);
                }              
            }          
            else
            {
                VisualStateManager.GoToState(this, "None", false);
            }
        }

        internal void ApplySettings()
        {
            if (this._pagePanel == null)
            {
                return;
            }

            // Copies each setting onto the panel, then updates the visual state, because the strip
            // location or sizing may have changed.
            TilePanelSettings settings = this.TilePanelSettings;
        
            this._pagePanel.AllowAnimation = settings.AllowAnimation;
            this._pagePanel.AnimationDuration = settings.AnimationDuration;
            this._pagePanel.EasingFunction = settings.EasingFunction;
            this._pagePanel.MaxMaximizedTiles = settings.MaxMaximizedTiles;
            this._pagePanel.MinimizedStripHeight = settings.MinimizedStripHeight;
            this._pagePanel.MinimizedStripLocation = settings.MinimizedStripLocation;
            this._pagePanel.MinimizedStripWidth = settings.MinimizedStripWidth;
            this._pagePanel.TilePaneTransition = settings.TilePaneTransition;
            this._pagePanel.MinimizedTilePaneSizing = settings.MinimizedTilePaneSizing;
            this._pagePanel.TilePaneSizing = settings.TilePaneSizing;
            this._pagePanel.TilePaneOrdering = settings.TilePaneOrdering;
            
            this.UpdateVisualStates();
        }



        internal void UpdateItemsOrder(bool doNotUsePanelOrder)
        {
            if (this._pagePanel == null)
            {
                return;
            }
            
            
            // Reorders Items to match the panel, with page refreshes held off through
            // _doNotUpdatePage and CanEdit on.
            bool itemsCanEdit = this.Items.CanEdit;
            this.Items.CanEdit = this._doNotUpdatePage = true;

            TilePane tile;
            for (int i = 0; i < this._pagePanel.ChildrenCount; i++)
            {
                // With doNotUsePanelOrder, the raw Children order is used, which
                // ResetChildrenOrder has just reset. Otherwise the panel's GetChild(i) order is
                // used.
                tile = doNotUsePanelOrder ?
                            this._pagePanel.Children[i] as TilePane :
                            this._pagePanel.GetChild(i) as TilePane;
                // Empty placeholder tiles are not in Items, so they are skipped.
                if (tile.IsEmptyTile)
                {
                    continue;
                }
                int previousIndex = this.Items.IndexOf(tile);
                // Panel slot i maps to Items position TileStartIndex + i. For example, with start
                // 9, the tile in slot 2 is moved to position 11.
                int newIndex = i + this.TileStartIndex;
                if (newIndex != previousIndex)
                {
                    this.Items.Move(previousIndex, newIndex);
                }
            }
            // Runs the page collection again from the same start, adding any page tile that is not
            // already in it.
            this.GetCurrentItems(this.TileStartIndex);
            this._doNotUpdatePage = false;
            this.Items.CanEdit = itemsCanEdit;
        }

        internal void UpdatePage()
        {
            // Checks the start index first, searching backward for a visible tile. Setting a new
            // value refreshes through its callback, so an explicit refresh is needed only when the
            // value did not change.
            int newStartIndex = this.EnsureTileStartIndex(this.TileStartIndex, true);
            if (this.TileStartIndex != newStartIndex)
            {
                this.TileStartIndex = newStartIndex;
            }
            else
            {
                this.RefreshCurrentPage();
            }
        }

        internal void OnItemPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            TilePane tile = sender as TilePane;
            // Only Visibility changes of TilePane senders are handled here.
            if (e.PropertyName == "Visibility" && tile != null)
            {
                if (this.TilePanel != null)
                {
                    Panel mainPanel = this.TilePanel.Parent as Panel;
                    if (mainPanel != null)
                    {
                        // A tile that becomes collapsed leaves the page panel and is parked in the
                        // panel's parent Panel.
                        if (tile.Visibility == Visibility.Collapsed)
                        {
                            this.TilePanel.Children.Remove(tile);
                            if (!mainPanel.Children.Contains(tile))
                            {
                                mainPanel.Children.Add(tile);
                            }
                        }

                        // Tiles in Items that are visible again are taken out of the parent panel,
                        // so the refresh below can put them back on the page. The index steps back
                        // after each removal.
                        for (int i = 0; i < mainPanel.Children.Count; i++)
                        {
                            TilePane visible = mainPanel.Children[i] as TilePane;
                            if (visible != null && visible.Visibility == Visibility.Visible && this.Items.Contains(visible))
                            {
                                mainPanel.Children.Remove(visible);
                                i--;
                            }
                        }
                    }
                }

                // The page index is checked and the page rebuilt only for tiles that belong to
                // Items. Paging commands are updated either way.
                int index = this.Items.IndexOf(tile);
                if (index >= 0)
                {
                    this.EnsurePageIndex();
                    this.RefreshCurrentPage();
                }
                this.UpdatePageCommands();
            }
        }

        #endregion

        #region Protected members

        #region Methods

        #region GetContainerForItemOverride

        /// <summary>
        /// Returns the container object for an item.
        /// </summary>
        protected virtual DependencyObject GetContainerForItemOverride()
        {
            // Starts from a new TilePane carrying the container style.
            TilePane tile = new TilePane();
            if (this.TilePaneContainerStyle != null)
            {
                tile.Style = this.TilePaneContainerStyle;
            }
            // If DefaultItemsContainer builds a TilePane, that tile replaces the styled one and is
            // marked as a default container. ApplyContainerStyle then never overwrites its style.
            if (this.DefaultItemsContainer != null)
            {
                TilePane defaultTile = this.DefaultItemsContainer.LoadContent() as TilePane;
                if (defaultTile != null)
                {
                    tile = defaultTile;
                    tile.IsDefaultContainer = true;
                }
            }
            // The header and content templates are applied to whichever tile was chosen.
            if (this.TilePaneHeaderTemplate != null)
            {
                tile.HeaderTemplate = this.TilePaneHeaderTemplate;
            }
            if (this.TilePaneContentTemplate != null)
            {
                tile.ContentTemplate = this.TilePaneContentTemplate;
            }
            
            return tile;
        }

        #endregion //GetContainerForItemOverride

        #region IsItemItsOwnContainerOverride

        /// <summary>
        /// Determines whether the specified item is its own container.
        /// </summary>
        protected virtual bool IsItemItsOwnContainerOverride(object item)
        {
            return item is TilePane;
        }

        #endregion //IsItemItsOwnContainerOverride

        #region PrepareContainerForItemOverride

        /// <summary>
        /// Called when a newly created element is ready to have item information applied.
        /// </summary>
        protected virtual void PrepareContainerForItemOverride(DependencyObject element, object item)
        {
            // An item that is its own container needs no binding.
            if (object.ReferenceEquals(element, item))
            {
                return;
            }
            TilePane tile = element as TilePane;
            if (tile != null)
            {
                // A UIElement item becomes the tile's content only. Any other item becomes both
                // content and header. A binding with a Source and no Path gives the source object
                // itself.
                UIElement uiElem = item as UIElement;
                if (uiElem != null)
                {
                    Binding bind = new Binding()
                    {
                        Source = uiElem
                    };
                    tile.SetBinding(TilePane.ContentProperty, bind);
                }
                else
                {
                    Binding bind = new Binding()
                    {
                        Source = item
                    };
                    tile.SetBinding(TilePane.ContentProperty, bind);
                    bind = new Binding()
                    {
                        Source = item
                    };
                    tile.SetBinding(TilePane.HeaderProperty, bind);
                }
            }
        }

        #endregion //PrepareContainerForItemOverride

        #region OnItemsChanged

        /// <summary>
        /// Called when the items in the collection have changed.
        /// </summary>
        protected virtual void OnItemsChanged(NotifyCollectionChangedEventArgs e)
        {
            // New tiles always get their visibility binding, style and templates, even during bulk
            // reorders.
            UpdateNewItems(e.NewItems);
            // While _doNotUpdatePage is set, the page index, current page and command state are
            // left alone. The caller refreshes once at the end.
            if (!this._doNotUpdatePage)
            {
                this.EnsurePageIndex();
                this.UpdateCurrentPage(e);
                this.UpdatePageCommands();
            }
        }

        #endregion //OnItemsChanged

        #endregion //Methods

        #endregion // Protected members

        #region Private

        #region Event handlers

        private void XamTileView_Loaded(object sender, RoutedEventArgs e)
        {
            if (!this._isLoaded)
            {
                // Items from a source assigned before loading are built here, because
                // OnItemsSourceChanged builds them only after loading.
                if (this.ItemsSource != null)
                {
                    this.Items.CanEdit = true;
                    this.CreateItems();
                    this.Items.CanEdit = false;
                }

                // Gives InitialIndex values in load order, which ResetTilesOrder can sort back to.
                this.InitItemsOrder();

                // Only positive page indexes are checked, because page 0 is not valid for an empty
                // list. An unreachable starting page throws.
                if (!this.IsValidPageIndex(this.PageIndex, true) && 
                    this.PageIndex > 0)
                {
                    throw new System.ArgumentOutOfRangeException("PageIndex");
                }

                this.RefreshCurrentPage();
            }
            // Set after the first-load work, so later Loaded events skip it.
            this._isLoaded = true;
        }

        void XamTileView_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // A resize may change how many minimized tiles fit, so the state and scroll bar are
            // re-evaluated.
            this.UpdateVisualStates();
        }

        private void Items_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            this.OnItemsChanged(e);
        }

        private void ItemsSource_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            UpdateItemsFromItemsSource(e);
        }

        #endregion //Event handlers

        private void ClearItems()
        {
            // Items are cleared with CanEdit on, then CanEdit is set off again. Clearing raises a
            // Reset, which OnItemsChanged handles by filling the page.
            this.Items.CanEdit = true;
            if (this.Items.Count > 0)
            {
                this.Items.Clear();
            }
            this.Items.CanEdit = false;
        }

        private void CreateItems()
        {
            this.InsertItems(0, this.ItemsSource);
        }

        private TilePane GetContainerFromItem(object item)
        {
            TilePane tile;
            // A TilePane item is used as it is. Any other item gets a new container whose
            // DataContext and Data are the item. Data is what later style and template updates
            // look at.
            if (this.IsItemItsOwnContainerOverride(item))
            {
                tile = item as TilePane;
            }
            else
            {
                tile = this.GetContainerForItemOverride() as TilePane;
                if (tile != null)
                {
                    tile.DataContext = item;
                    this.PrepareContainerForItemOverride(tile, item);
                    tile.Data = item;
                }
            }
            return tile;
        }

        private void UpdateItemsFromItemsSource(NotifyCollectionChangedEventArgs e)
        {
            // The try/finally makes sure Items goes back to read-only even if a change fails
            // partway.
            this.Items.CanEdit = true;
            try
            {
                switch (e.Action)
                {
                    case NotifyCollectionChangedAction.Add:
                        // New source items are inserted at the source's NewStartingIndex, so
                        // generated tiles keep the source order.
                        this.InsertItems(e.NewStartingIndex, e.NewItems);
                        break;
                    case NotifyCollectionChangedAction.Remove:
                        this.RemoveItems(e.OldItems);
                        break;
                    case NotifyCollectionChangedAction.Replace:
                        // A replace is handled as a removal of the old items and an insertion of
                        // the new ones at the new index.
                        this.ReplaceItems(e.OldItems, e.NewStartingIndex, e.NewItems);
                        break;
                    case NotifyCollectionChangedAction.Reset:
                        // On Reset, every tile is rebuilt from the whole source.
                        this.ClearItems();
                        this.CreateItems();
                        break;
                }
            }
            finally
            {
                this.Items.CanEdit = false;
            }
        }

        private void ReplaceItems(IList oldItems, int newIndex, IList newItems)
        {
            this.RemoveItems(oldItems);
            this.InsertItems(newIndex, newItems);
        }

        private void RemoveItems(IList items)
        {
            this.Items.CanEdit = true;
            for (int i = 0, count = items.Count; i < count; i++)
            {
                object item = items[i];
                // A TilePane item is removed directly. A data item is looked up through
                // ContainerFromItem, and is ignored if no container is found.
                TilePane containerItem = item as TilePane;
                if (containerItem == null)
                {
                    containerItem = this.Items.ContainerFromItem(item);
                    if (containerItem != null)
                    {
                        this.Items.Remove(containerItem);
                    }
                }
                else
                {
                    this.Items.Remove(containerItem);
                }
            }
            this.Items.CanEdit = false;
        }

        private void InsertItems(int startIndex, IEnumerable items)
        {
            // A null source adds nothing.
            if (items == null)
                return;

            this.Items.CanEdit = true;
            foreach (object item in items)
            {
                TilePane tile = this.GetContainerFromItem(item);
                if (tile != null)
                {
                    // The insert position moves only after a tile is inserted. Items that produce
                    // no container are skipped without leaving a gap.
                    this.Items.Insert(startIndex, tile);
                    startIndex++;
                }
            }
            this.Items.CanEdit = false;
        }

        private void UpdateNewItems(IList newItems)
        {
            if (newItems != null)
            {
                // Every new item is treated as a TilePane, since Items holds tiles.
                foreach (TilePane tile in newItems)
                {
                    // A two-way binding of TilePaneVisibility to the tile's own Visibility.
                    Binding bind = new Binding()
                    {
                        Source = tile,
                        Path = new PropertyPath("Visibility"),
                        Mode = BindingMode.TwoWay
                    };
                    tile.SetBinding(TilePane.TilePaneVisibilityProperty, bind);
                    // Passing null as the old style gives the container style to tiles that have
                    // no style of their own, or that were generated from data.
                    this.ApplyContainerStyle(tile, null);
                    if (this.TilePaneContentTemplate != null)
                    {
                        this.ApplyContentTemplate(tile, this.TilePaneContentTemplate);
                    }
                    if (this.TilePaneHeaderTemplate != null)
                    {
                        this.ApplyHeaderTemplate(tile, this.TilePaneHeaderTemplate);
                    }
                }
            }
        }

        private void ApplyContainerStyle(TilePane tile, Style oldStyle)
        {
            // A tile is restyled only if it still has the previous container style (or none, when
            // null is passed) or was generated from data. A style set by the user on a direct
            // TilePane is kept.
            if (tile.Style == oldStyle || tile.Data != null)
            {
                // Tiles built from DefaultItemsContainer keep their own style. Tiles that already
                // have the right style are not set again.
                if (!tile.IsDefaultContainer && tile.Style != this.TilePaneContainerStyle)
                {
                    tile.Style = this.TilePaneContainerStyle;
                }
            }
        }

        private void ApplyContentTemplate(TilePane tile, DataTemplate oldTemplate)
        {
            // Same rule as for styles: only tiles that still have the old template, or were
            // generated from data, take the new one.
            if (tile.ContentTemplate == oldTemplate || tile.Data != null)
            {
                tile.ContentTemplate = this.TilePaneContentTemplate;
            }
        }
        
        private void ApplyHeaderTemplate(TilePane tile, DataTemplate oldTemplate)
        {
            if (tile.HeaderTemplate == oldTemplate || tile.Data != null)
            {
                tile.HeaderTemplate = this.TilePaneHeaderTemplate;
            }
        }

        private void ApplyContainerStyle(Style oldStyle)
        {
            foreach (TilePane tile in this.Items)
            {
                this.ApplyContainerStyle(tile, oldStyle);
            }
            // Empty placeholders are not in Items, so they are restyled through the panel's
            // children. EmptyTilesCount is non-zero only after RefreshCurrentPage has filled a
            // panel.
            if (this.EmptyTilesCount > 0)
            {
                foreach (TilePane tile in this._pagePanel.Children)
                {
                    if (tile != null && tile.IsEmptyTile)
                    {
                        tile.Style = this.TilePaneContainerStyle;
                    }
                }
            }
        }

        private void ApplyContentTemplate(DataTemplate oldTemplate)
        {
            foreach (TilePane tile in this.Items)
            {
                this.ApplyContentTemplate(tile, oldTemplate);
            }
        }

        private void ApplyHeaderTemplate(DataTemplate oldTemplate)
        {
            foreach (TilePane tile in this.Items)
            {
                this.ApplyHeaderTemplate(tile, oldTemplate);
            }
        }

        private void UpdatePageCommands()
        {
            // With no items the view is on its last page. Otherwise it is the last page when no
            // visible tile exists after the position of the page's last slot.
            if (this.Items.Count == 0)
            {
                this._isLastPage = true;
            }
            else
            {
                // Position of the page's last slot, for example start 6 with 4 visible tiles gives
                // 9. The backward search from the last item stops there.
                int index = this.TileStartIndex + this.VisibleTiles.Count - 1;
                int lastVisibleIndex = this.FindFirstVisible(this.Items.Count - 1, index);
                this._isLastPage = lastVisibleIndex <= index;
            }
            // Tells command sources that the next and previous page commands may have changed
            // whether they can run.
            CommandSourceManager.NotifyCanExecuteChanged(typeof(NextPageCommand));
            CommandSourceManager.NotifyCanExecuteChanged(typeof(PreviousPageCommand));
        }

        private bool IsValidPageIndex(int pageIndex, bool checkIsEmpty)
        {
            // A page is valid when its first visible tile exists. An empty Items list counts only
            // page 0 at tile 0, which checkIsEmpty then rejects, because PageHasItems finds
            // nothing.
            int tileIndex = this.GetTileIndexForPage(pageIndex);

            bool isValid = pageIndex >= 0 && tileIndex >= 0 &&
                  (tileIndex < this.Items.Count || this.Items.Count == 0 && tileIndex == 0);
            if (isValid)
            {
                if (checkIsEmpty)
                {
                    isValid = this.PageHasItems(tileIndex);
                }
            }
            return isValid;
        }

        private int GetTileIndexForPage(int pageIndex)
        {
            int currentPageIndex = 0;
            int itemsCount = 0;
            int pageSize = this.PageSizeWithSelection;
            int index = -1;

            // With no items, page 0 maps to tile 0. Any other page, or a zero page size, gives -1.
            if (this.Items.Count == 0 && pageIndex == 0)
            {
                return 0;
            }
            if (pageSize > 0)
            {
                // Visible tiles are counted into pages of PageSizeWithSelection. For example, with
                // size 3 and tiles V V C V V, page 1 begins at position 4, because the collapsed
                // tile at 2 is not counted.
                for (int i = 0; i < this.Items.Count; i++)
                {
                    if (this.Items[i].Visibility == Visibility.Visible)
                    {
                        if (pageIndex == currentPageIndex)
                        {
                            index = i;
                            break;
                        }
                        itemsCount++;
                        if (itemsCount == pageSize)
                        {
                            itemsCount = 0;
                            currentPageIndex++;
                        }
                    }
                }
            }
            return index;
        }

        private int GetPageIndexForTileIndex(int tileIndex)
        {
            int currentPageIndex = 0;
            int itemsCount = 0;
            int pageSize = this.PageSizeWithSelection;
            if (pageSize > 0)
            {
                // Counts the visible tiles before tileIndex into whole pages. With size 3 and V V
                // C V V, tile 4 is on page 1. An index past the end returns the page after the
                // last tile counted.
                for (int i = 0; i < this.Items.Count; i++)
                {
                    if (i == tileIndex)
                    {
                        break;
                    }
                    if (this.Items[i].Visibility == Visibility.Visible)
                    {
                        itemsCount++;
                        if (itemsCount == pageSize)
                        {
                            itemsCount = 0;
                            currentPageIndex++;
                        }
                    }
                }
            }
            return currentPageIndex;
        }

        private bool PageHasItems(int startIndex)
        {
            // True if any visible tile exists at or after startIndex.
            for (; startIndex < this.Items.Count; startIndex++)
            {
                if (this.Items[startIndex].Visibility == Visibility.Visible)
                {
                    return true;
                }
            }
            return false;
        }

        private void UpdateStartIndex()
        {
            if (this._pagePanel != null)
            {
                int newStartIndex = this.GetTileIndexForPage(this.PageIndex);
                // The new start is kept only if it is a real Items position. A -1 for an
                // unreachable page leaves TileStartIndex unchanged.
                if (newStartIndex < this.Items.Count && newStartIndex >= 0)
                {
                    this.TileStartIndex = newStartIndex;
                }
            }
        }

        private int EnsureTileStartIndex(int startIndex, bool findFirstVisibleBackward)
        {
            // An empty list has start 0. An out-of-range index is treated as 0.
            if (this.Items.Count == 0)
            {
                return 0;
            }
            if (startIndex < 0 || startIndex >= this.Items.Count)
            {
                startIndex = 0;
            }
            // A collapsed start tile is replaced with the nearest visible tile in the preferred
            // direction, falling back to the other direction. For example, with C V and start 0
            // searching forward, the result is 1.
            if (this.Items[startIndex].Visibility != Visibility.Visible)
            {
                int firstVisible = this.FindFirstVisible(startIndex, this.Items.Count - 1);
                int firstVisibleBackward = this.FindFirstVisible(startIndex, 0);

                // When nothing is visible both searches return -1, and the start index falls back
                // to 0.
                if (firstVisible < 0 && firstVisibleBackward < 0)
                {
                    startIndex = 0;
                }
                else if (findFirstVisibleBackward)
                {
                    startIndex = firstVisibleBackward >= 0 ? firstVisibleBackward : firstVisible;
                }
                else
                {
                    startIndex = firstVisible >= 0 ? firstVisible : firstVisibleBackward;
                }
            }
            return startIndex;
        }

        private int FindFirstVisible(int startIndex, int endIndex)
        {
            if (this.Items.Count == 0)
            {
                return -1;
            }
            // Forward search: the start is clamped up to 0, the end is clamped to the last item,
            // and the first visible position in the range is returned.
            if (startIndex <= endIndex)
            {
                if (startIndex < 0)
                {
                    startIndex = 0;
                }
                if (startIndex >= this.Items.Count)
                {
                    return -1;
                }
                // The end is clamped only when it is positive. A start past the last item returns
                // -1 straight away.
                if (endIndex >= this.Items.Count && endIndex > 0)
                {
                    endIndex = this.Items.Count - 1;
                }
                while (startIndex <= endIndex)
                {
                    if (this.Items[startIndex].Visibility == Visibility.Visible)
                    {
                        return startIndex;
                    }
                    startIndex++;
                }
            }
            else
            {
                // Backward search from startIndex down to endIndex. Both are clamped into range,
                // and a negative end gives -1.
                if (startIndex < 0)
                {
                    startIndex = 0;
                }
                if (startIndex >= this.Items.Count)
                {
                    startIndex = this.Items.Count - 1;
                }
                if (endIndex >= this.Items.Count && endIndex > 0)
                {
                    endIndex = this.Items.Count - 1;
                }
                if (endIndex < 0)
                {
                    return -1;
                }
                while (startIndex >= endIndex)
                {
                    if (this.Items[startIndex].Visibility == Visibility.Visible)
                    {
                        return startIndex;
                    }
                    startIndex--;
                }
            }
            return -1;
        }

        private void UpdatePageIndex(int tileStartIndexOldValue)
        {
            if (this._pagePanel == null)
            {
                return;
            }
            // Guards ChangePageIndex so that writing PageIndex from the start index does not
            // compute the start index back again.
            this._doNotUpdateStartIndex = true;
            int pageSize = this.PageSizeWithSelection;
            if (pageSize > 0)
            {
                // For example, with a page size of 9 and no collapsed tiles, a start of 18 gives
                // page 2.
                int pageIndex = this.GetPageIndexForTileIndex(this.TileStartIndex);
                this.PageIndex = pageIndex;
                // If a PageIndexChanging handler canceled, PageIndex did not change, so the start
                // index goes back to its previous value. Forced changes skip this.
                if (this.PageIndex != pageIndex && !this._ignoreCancelPage)
                {
                   this.TileStartIndex = tileStartIndexOldValue;
                }

                // When maximized tiles stay on the current page, they are moved along with the
                // page.
                if (this.KeepMaximizedTilesInCurrentPage && this._pagePanel.HasSelection)
                {
                    this.MoveSelectedToCurrentPage(tileStartIndexOldValue);
                }
            }
            this._doNotUpdateStartIndex = false;
        }

        private void ClearSelection(bool keepCurrentPageSelection)
        {
            foreach (TilePane tile in this.Items)
            {
                // With keepCurrentPageSelection, maximized tiles on the current page stay
                // maximized. All others go back to Normal.
                if (tile.TileState == TileState.Maximized && 
                    (!keepCurrentPageSelection || !this._currentPage.Contains(tile)))
                {
                    TilePanel.SetTileState(tile, TileState.Normal);
                }
            }
        }

        private void MoveSelectedToCurrentPage(int oldStartIndex)
        {
            bool itemsCanEdit = this.Items.CanEdit;
            // The shift equals how far the start index moved. For example, from 0 to 7, a
            // maximized tile at 2 goes to 9.
            int steps = this.TileStartIndex - oldStartIndex;
            if (steps == 0)
            {
                return;
            }

            // _doNotUpdatePage stops each Remove and Insert from refreshing the page. _currentPage
            // still holds the old page's tiles at this point, because the refresh runs after this.
            this.Items.CanEdit = this._doNotUpdatePage = true;
            
            int index;
            // All targets are computed before anything is removed, so they are based on the
            // positions before the move.
            List<int> indexesToMove = new List<int>();
            foreach (TilePane tile in this._currentPage)
            {
                if (tile.TileState == TileState.Maximized)
                {
                    index = this.Items.IndexOf(tile) + steps;
                    indexesToMove.Add(index);
                }
            }
            // The maximized tiles are removed next, so the later inserts land at the computed
            // positions.
            foreach (TilePane tile in this._currentPage)
            {
                if (tile.TileState == TileState.Maximized)
                {
                    this.Items.Remove(tile);
                }
            }
            // update indexes
            int n = 0;
            foreach (TilePane tile in this._currentPage)
            {
                if (tile.TileState == TileState.Maximized)
                {
                    // Targets are used in the same order they were collected. A target past the
                    // current end appends the tile instead.
                    index = indexesToMove[n++];
                    if (index < this.Items.Count)
                    {
                        this.Items.Insert(index, tile);
                    }
                    else
                    {
                        this.Items.Add(tile);
                    }
                }
            }
            this._doNotUpdatePage = false;
            this.Items.CanEdit = itemsCanEdit;
        }

        private void UpdateCurrentPage(NotifyCollectionChangedEventArgs args)
        {
            switch ( args.Action )
            {
                case NotifyCollectionChangedAction.Add :
                    // An addition only assigns InitialIndex values, and refreshes the page if it
                    // could be affected.
                    this.CheckForNewTiles(args.NewStartingIndex, args.NewItems);
                    break;
                case NotifyCollectionChangedAction.Remove :
                    // A removal rebuilds the page.
                    this.CheckForRemovedTiles(args.OldStartingIndex, args.OldItems);
                    break;
                case NotifyCollectionChangedAction.Replace :
                    // A replace is handled as a removal followed by an addition.
                    this.CheckForRemovedTiles(args.OldStartingIndex, args.OldItems);
                    this.CheckForNewTiles(args.NewStartingIndex, args.NewItems);
                    break;
                case NotifyCollectionChangedAction.Reset :
                    // A Reset rebuilds the page and renumbers InitialIndex for every tile.
                    this.FillCurrentPage();
                    this.InitItemsOrder();
                    break;
            }
        }

        private void EnsurePageIndex()
        {
            int pageIndex = this.PageIndex;
            // With no items, PageIndex is set to 0 before the walk below.
            if (this.Items.Count == 0)
            {
                this.PageIndex = 0;
            }
            // Steps back until a page has visible tiles. For example, with 7 visible items and a
            // page size of 3, page 3 drops to page 2.
            while (!this.IsValidPageIndex(pageIndex, true) && pageIndex > 0)
            {
                pageIndex--;
            }
            if (this.PageIndex != pageIndex)
            {
                // A correction is forced, so handlers cannot cancel it. The previous value of the
                // flag is put back rather than set to false, because callers may already hold it.
                bool oldValue = this._ignoreCancelPage;
                this._ignoreCancelPage = true;
                this.PageIndex = pageIndex;
                this._ignoreCancelPage = oldValue;
            }
            else
            {
                // If the page is unchanged, its first tile may still have moved, so the start
                // index is recomputed.
                this.UpdateStartIndex();
            }
            // It is the last page when the next page index is not valid.
            this._isLastPage = !this.IsValidPageIndex(pageIndex + 1, true);
        }

        private void CheckForRemovedTiles(int startIndex, IList oldTiles)
        {
            if (oldTiles.Count > 0)
            {
                int itemsCount = this.Items.Count;
                // Removals before the page give a negative offset, and removals up to one page
                // past the start are also counted. Both clear the page before the refresh.
                int removedIndex = startIndex - this.TileStartIndex;
                if (itemsCount == 0 || removedIndex <= this.PageSize)
                {
                    this.ClearCurrentPage();
                }
            }
            this.RefreshCurrentPage();
        }

        private void CheckForNewTiles(int startIndex, IList newTiles)
        {
            if (newTiles != null && newTiles.Count > 0)
            {
                bool refreshPage = false;
                // Every new tile gets the next InitialIndex from the counter. The page is
                // refreshed only if at least one new tile is visible.
                foreach (TilePane tile in newTiles)
                {
                    refreshPage |= tile.Visibility == Visibility.Visible;
                    tile.InitialIndex = this._initialIndexOffset++;
                }
                if (refreshPage)
                {
                    // A refresh is needed when the insert lands before the end of the page, or
                    // when the page is not full. For example, start 0 with a size of 9, a full
                    // page and an insert at 12 needs no refresh.
                    bool shouldRefresh = startIndex < this.TileStartIndex + this.PageSize ||
                        this.PageSize != this.VisibleTiles.Count;
                    if (shouldRefresh)
                    {
                        this.RefreshCurrentPage();
                    }
                }
            }
        }

        private void FillCurrentPage()
        {
            if (this._pagePanel == null)
            {
                return;
            }
            // Does nothing without a panel. Otherwise the page and panel are cleared before the
            // rebuild.
            this.ClearCurrentPage();
            this.RefreshCurrentPage();
        }

        private void ClearCurrentPage()
        {
            this.EmptyTilesCount = 0;
            this._currentPage.Clear();
            if (this._pagePanel != null)
            {
                this._pagePanel.ClearChildren();
            }
        }

        private void RefreshCurrentPage()
        {
            if (this._pagePanel == null)
            {
                return;
            }

            // Running animations are stopped before the children are replaced.
            if (this._pagePanel.HasActiveAnimations())
            {
                this._pagePanel.ClearAnimations();
            }

            this._pagePanel.MinimizedTilesScrollOffset = 0;

            int pageSize = this.PageSize;
            if (pageSize < 0)
            {
                 pageSize = this.Items.Count;
            }

            // The page is rebuilt from nothing, then filled from TileStartIndex.
            this.ClearCurrentPage();

            this.GetCurrentItems(this.TileStartIndex);

            int count;
            int pageCount;
            
            // remove items
            count = this._pagePanel.Children.Count;
            // Removes panel children that are not on the new page. The index and count step back
            // after each removal so that no child is skipped.
            for (int i = 0; i < count; i++)
            {
                TilePane tile = this._pagePanel.Children[i] as TilePane;
                if (tile != null && !this._currentPage.Contains(tile))
                {
                    this._pagePanel.RemoveChildAt(i);
                    i--;
                    count--;
                }
            }
            this._pagePanel.ResetChildrenOrder();
            // With horizontal ordering a strip holds ColumnsInPage tiles; otherwise it holds
            // RowsInPage tiles.
            this._pagePanel.StripSize =
                        this._pagePanel.TilePaneOrdering == Orientation.Horizontal ? this.ColumnsInPage : this.RowsInPage;
            // add items
            this._pagePanel.Children.Clear();
            // Page tiles are added in page order, with duplicates skipped.
            foreach (TilePane tile in this._currentPage)
            {
                if (!this._pagePanel.Children.Contains(tile))
                {
                    this._pagePanel.Children.Add(tile);
                }
            }

            if (this._currentPage.Count > 0)
            {
                pageCount = this._currentPage.Count;
                // The remaining slots are filled with empty placeholder tiles, counted in
                // EmptyTilesCount. For example, 7 tiles on a 3 × 3 page add 2. An empty page gets
                // no placeholders.
                for (int i = pageCount; i < pageSize; i++)
                {
                    TilePane tile = new TilePane();
                    this._pagePanel.Children.Add(tile);
                    tile.IsEmptyTile = true;
                    this.ApplyContainerStyle(tile, null);
                    this.EmptyTilesCount++;
                }
            }           

            // The last-page state and visual state are worked out after the panel is filled.
            // _pageHasSelection is cleared only after UpdateVisualStates has read it.
            this.UpdatePageCommands();
            this.UpdateVisualStates();

            this._pageHasSelection = false;
        }

        private void GetCurrentItems(int startIndex)
        {
            int index;
            int pageSize = this.PageSize;
            int lastIndex = this.Items.Count - 1;

            // Uses PageSize, not PageSizeWithSelection, so maximized tiles take their normal slots
            // here.
            this._pageHasSelection = false;
            for (index = startIndex; index <= lastIndex; index++)
            {
                // Stops once the page holds PageSize tiles. Collapsed tiles do not count towards
                // it.
                if (this._currentPage.Count >= pageSize)
                {
                    break;
                }
                TilePane item = this.Items[index];
                if (item.Visibility == Visibility.Visible)
                {
                    // A maximized tile on the page sets the flag that UpdateVisualStates reads.
                    if (item.TileState == TileState.Maximized)
                    {
                        this._pageHasSelection = true;
                    }

                    if (!this._currentPage.Contains(item))
                    {
                        this._currentPage.Add(item);
                    }
                }
            } 
        }

        private void InitItemsOrder()
        {
            // Resets the counter for later additions, then numbers the existing tiles by position.
            this._initialIndexOffset = InitialIndexOffset;
            for (int i = 0; i < this.Items.Count; i++)
            {
                this.Items[i].InitialIndex = i;
            }  
        }

        #endregion //Private

		#region Events

		#region MaximizedStateChanging
		
        /// <summary>
        /// Occurs when the maximized state of a tile is about to change.
        /// </summary>
        public event EventHandler<TileStateChangingEventArgs> MaximizedStateChanging;

        /// <summary>
        /// Raises the <see cref="MaximizedStateChanging"/> event.
        /// </summary>
        protected virtual void OnMaximizedStateChanging(TileStateChangingEventArgs args)
        {
            // Raised only when a handler is attached. The same pattern applies to each On method
            // below.
            if (null != this.MaximizedStateChanging)
                this.MaximizedStateChanging(this, args);
        }

        internal void RaiseMaximizedStateChanging(TileStateChangingEventArgs args)
        {
            this.OnMaximizedStateChanging(args);
        }

		#endregion //MaximizedStateChanging
	
		#region MaximizedStateChanged
		
        /// <summary>
        /// Occurs when the maximized state of a tile has changed.
        /// </summary>
        public event EventHandler<TileStateChangedEventArgs> MaximizedStateChanged;

        /// <summary>
        /// Raises the <see cref="MaximizedStateChanged"/> event.
        /// </summary>
        protected virtual void OnMaximizedStateChanged(TileStateChangedEventArgs args)
        {
            if (null != this.MaximizedStateChanged)
                this.MaximizedStateChanged(this, args);
        }

        internal void RaiseMaximizedStateChanged(TileStateChangedEventArgs args)
        {
            // The visual state is updated before handlers run, so the strip state reflects the new
            // maximized set.
            this.UpdateVisualStates();
            this.OnMaximizedStateChanged(args);
        }


		#endregion //MaximizedStateChanged

		#region TileDragStarted

        /// <summary>
        /// Occurs when dragging of a tile starts.
        /// </summary>
        public event EventHandler<TileDragStartedEventArgs> TileDragStarted;

        /// <summary>
        /// Raises the <see cref="TileDragStarted"/> event.
        /// </summary>
        protected virtual void OnTileDragStarted(TileDragStartedEventArgs args)
        {
            if (null != this.TileDragStarted)
                this.TileDragStarted(this, args);
        }

        internal void RaiseTileDragStarted(TileDragStartedEventArgs args)
        {
            this.OnTileDragStarted(args);
        }


		#endregion //TileDragStarted

		#region TileDrag
		
        /// <summary>
        /// Occurs while a tile is dragged.
        /// </summary>
        public event EventHandler<TileDragEventArgs> TileDrag;

        /// <summary>
        /// Raises the <see cref="TileDrag"/> event.
        /// </summary>
        protected virtual void OnTileDrag(TileDragEventArgs args)
        {
            if (null != this.TileDrag)
                this.TileDrag(this, args);
        }

        internal void RaiseTileDrag(TileDragEventArgs args)
        {
            this.OnTileDrag(args);
        }

		#endregion //TileDrag

		#region TileDragCompleted
		
        /// <summary>
        /// Occurs when dragging of a tile has completed.
        /// </summary>
        public event EventHandler<TileDragCompletedEventArgs> TileDragCompleted;

        /// <summary>
        /// Raises the <see cref="TileDragCompleted"/> event.
        /// </summary>
        protected virtual void OnTileDragCompleted(TileDragCompletedEventArgs args)
        {
            // The panel swaps the dragged and target tiles before handlers are raised. The swap is
            // skipped if the drag was canceled, the target is an empty placeholder, an element is
            // missing, or there is no panel.
            TilePane tile = args.TargetElement as TilePane;
            bool targetIsEmpty = tile != null && tile.IsEmptyTile;
            if (!args.IsCanceled && !targetIsEmpty && TilePanel != null && args.DragElement != null && args.TargetElement != null)
            {
                TilePanel.Swap(args.DragElement, args.TargetElement);
            }

            if (null != this.TileDragCompleted)
                this.TileDragCompleted(this, args);
        }

        internal void RaiseTileDragCompleted(TileDragCompletedEventArgs args)
        {
            this.OnTileDragCompleted(args);
        }

		#endregion //TileDragCompleted

		#region PageIndexChanging
		
        /// <summary>
        /// Occurs when the page index is about to change.
        /// </summary>
        public event EventHandler<PageIndexChangingEventArgs> PageIndexChanging;

        /// <summary>
        /// Raises the <see cref="PageIndexChanging"/> event.
        /// </summary>
        protected virtual void OnPageIndexChanging(PageIndexChangingEventArgs args)
        {
            if (null != this.PageIndexChanging)
                this.PageIndexChanging(this, args);
        }

        internal void RaisePageIndexChanging(PageIndexChangingEventArgs args)
        {
            this.OnPageIndexChanging(args);
        }

		#endregion //PageIndexChanging

		#region PageIndexChanged
		
        /// <summary>
        /// Occurs when the page index has changed.
        /// </summary>
        public event EventHandler<PageIndexChangedEventArgs> PageIndexChanged;

        /// <summary>
        /// Raises the <see cref="PageIndexChanged"/> event.
        /// </summary>
        protected virtual void OnPageIndexChanged(PageIndexChangedEventArgs args)
        {
            if (null != this.PageIndexChanged)
                this.PageIndexChanged(this, args);
        }

        internal void RaisePageIndexChanged(PageIndexChangedEventArgs args)
        {
            this.OnPageIndexChanged(args);
        }

		#endregion //PageIndexChanged

		#endregion // Events

		#region Command/Parameter Look-up Methods via Interface

		#region GetParameter

		/// <summary>
		/// Gets the parameter that should be passed to the command for the specified command source.
		/// </summary>
		protected virtual object GetParameter(CommandSource source)
		{
            // Commands derived from XamTileViewCommandBase receive this control as their
            // parameter. Other commands receive null.
            if (source.Command is XamTileViewCommandBase)
            {
                return this;
            }

			return null;
		}

		#endregion // GetParameter

		#region SupportsCommand

		/// <summary>
		/// Determines whether the specified command is valid when used with the proceeding implementation.
		/// </summary>
		protected virtual bool SupportsCommand(ICommand command)
		{
			// Only commands derived from XamTileViewCommandBase are accepted by this target.
			return command is XamTileViewCommandBase;
		}

		/// <summary>
		/// Internal method -- SHOULD NOT BE USED
		/// </summary>
		bool ICommandTarget.SupportsCommand(ICommand command)
        {
            return this.SupportsCommand(command);
        }

		/// <summary>
		/// Returns the parameter that should be passed to a command.
		/// </summary>
		object ICommandTarget.GetParameter(CommandSource source)
        {
            return this.GetParameter(source);
        }

		#endregion // SupportsCommand

		#endregion // Command/Parameter Look-up Methods via Interface

		#region INotifyPropertyChanged implementation

		/// <summary>
		/// This event is raised to indicate that a property on this object has a new value.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Raises the <see cref="PropertyChanged"/> event for the specified property.
		/// </summary>
		/// <param name="propertyName">The name of the property that changed.</param>
		protected virtual void OnPropertyChanged(string propertyName)
		{
			if ( null != this.PropertyChanged )
			{				
				this.PropertyChanged(this, new PropertyChangedEventArgs( propertyName ) );
			}
		}

		#endregion // INotifyPropertyChanged implementation

        #region IProvidePropertyPersistenceSettings
        /// <summary>
        /// Returns the list of properties that are bound to a source and should not be persisted by default
        /// </summary>
        protected virtual List<string> PropertiesToIgnore
        {
            get
            {
                List<string> result = new List<string>();

                // When a source is bound, Items is rebuilt from it, so neither ItemsSource nor
                // Items is listed for persistence.
                if (this.ItemsSource != null)
                {
                    result.AddRange(new string[] { "ItemsSource", "Items" });
                }

                return result;
            }
        }

        List<string> IProvidePropertyPersistenceSettings.PropertiesToIgnore
        {
            get { return this.PropertiesToIgnore; }
        }

        /// <summary>
        /// Returns the list of properties that should be persisted prior to all other properties when deserializing
        /// </summary>
        protected virtual List<string> PriorityProperties
        {
            // No properties are given priority during deserialization.
            get { return null; }
        }

        List<string> IProvidePropertyPersistenceSettings.PriorityProperties
        {
            get { return this.PriorityProperties; }
        }

        /// <summary>
        /// This event is triggered at the end of the deserialization process when the 
        /// object is hooked up to all it's events
        /// </summary>
        protected virtual void FinishedLoadingPersistence()
        {
        }

        void IProvidePropertyPersistenceSettings.FinishedLoadingPersistence()
        {
            this.FinishedLoadingPersistence();
        }
        #endregion

    }

	#endregion // XamTileView

}

#pragma warning restore 1591
