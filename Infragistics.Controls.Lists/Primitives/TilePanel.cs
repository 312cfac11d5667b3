using System;
using System.Windows;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using Infragistics.Controls.Layouts.Primitives;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace Infragistics.Controls.Lists.Primitives
{
	/// <summary>
	/// Panel that is used for layout of items in XamTileView.
	/// </summary>
	public class TilePanel : AnimatedPanel, ICommandTarget
	{
		#region Private members
		readonly List<UIElement> _maximizedTiles = new List<UIElement>();
		readonly List<UIElement> _minimizedTiles = new List<UIElement>();
		List<int> _children;
		int _visibleChildrenCount;

		Size _cellSize;
		Size _cellDesiredSize;
		Size _minimizedCellSize;

		double _minimizedStripHeightResolved;
		double _minimizedStripWidthResolved;

		int _dragIndex = -1;
		UIElement _dropTarget;
		XamTileView _tileView;

		bool _allowAnimationWhenDrag;
		
		bool _allowAnimation = true;

		bool _dontUseAnimationInThisArrange;

		//to avoid recursion via VSM triggering Selector handling  but do not begin item change 
		bool _ignoreTileStateChange;

		//number of maximized minimized tile that are visible
		int _visibleMinimizedTilesCount;

		// space between minimized items
		Size _scrollSize;

		// index of the first visible minimized item 
		int _scrollOffset;

		// number of all children during last measuring
		int _allChildrenCount;

		//measured sizes
		Size _maximizedDesiredSize;
		Size _minimizedDesiredSize;
		#endregion //Private members

		#region Constructor

		/// <summary>
		/// Initializes the <see cref="TilePanel"/> class
		/// </summary>
		public TilePanel()
		{
			_children = new List<int>();
			CommandSourceManager.RegisterCommandTarget(this);
			this.SizeChanged += new SizeChangedEventHandler(TilePanel_SizeChanged);

			try
			{
				TrialHelper.SetWatermark(this);
			}
			catch { }
		}
		#endregion Constructor

		#region Overrides

		#region MeasureOverride
		/// <summary>
		/// Measures the child elements of a <see cref="T:System.Windows.Controls.Panel"/> in anticipation of arranging them during the <see cref="M:System.Windows.Controls.Panel.ArrangeOverride(System.Windows.Size)"/> pass.
		/// </summary>
		/// <param name="availableSize">Available <see cref="T:System.Windows.Size"/> that this object can give to its children.</param>
		/// <returns>
		/// The <see cref="T:System.Windows.Size"/> that represents the desired size of the child objects in <see cref="T:System.Windows.Controls.Panel"/>, 
		/// given the available size.
		/// </returns>
		protected override Size MeasureOverride(Size availableSize)
		{
			SortChildren();

			Size resultSize;
			// The strip layout is used only when some tile is maximized, there is more than one
			// tile, and a strip location is set. Otherwise everything is laid out as a plain grid.
			if (HasSelection && ChildrenCount > 1 && MinimizedStripLocation != MinimizedStripLocation.None)
			{
				resultSize = MeasureWithSelection(availableSize);
			}
			else
			{
				_cellDesiredSize = MeasureTiles(availableSize, TileState.Normal);
				resultSize = CalculateTiledSize(_cellDesiredSize, availableSize);

				//availableSize may be infinity in case of including the control into a sizing control like StackPanel
				if (resultSize.Width > availableSize.Width || resultSize.Height > availableSize.Height)
				{
					if (TilePaneSizing != TilePaneSizing.None)
					{
						Size tileSize = availableSize;
						if ((TilePaneSizing & TilePaneSizing.Width) != 0) tileSize.Width /= ColumnsResolved;
						if ((TilePaneSizing & TilePaneSizing.Height) != 0) tileSize.Height /= RowsResolved;

						// We should round the size value down so we get whole numbers.
						tileSize.Width = System.Math.Floor(tileSize.Width);
						tileSize.Height = System.Math.Floor(tileSize.Height);

						_cellDesiredSize = MeasureTiles(tileSize, TileState.Normal);
						resultSize = CalculateTiledSize(_cellDesiredSize, availableSize);
					}
				}
			}

			// The returned size never exceeds availableSize. Tiles that do not fit are clipped by
			// ArrangeOverride.
			if (resultSize.Width > availableSize.Width) resultSize.Width = availableSize.Width;
			if (resultSize.Height > availableSize.Height) resultSize.Height = availableSize.Height;

			return resultSize;
		}
		#endregion MeasureOverride

		#region ArrangeOverride
		/// <summary>
		/// When implemented in a derived class, positions child elements and determines a size for a <see cref="T:System.Windows.FrameworkElement"/> derived class.
		/// </summary>
		/// <param name="finalSize">The final area within the parent that this object should use to arrange itself and its children.</param>
		/// <returns>
		/// The actual <paramref name="finalSize"/> that is used after the element is arranged in layout.
		/// </returns>
		protected override Size ArrangeOverride(Size finalSize)
		{
			// Clip to the panel's own bounds so minimized tiles scrolled out of the strip and
			// tiles dragged past the edge are not drawn outside the panel.
			RectangleGeometry clipRect = new RectangleGeometry();
			clipRect.Rect = new Rect(0, 0, finalSize.Width, finalSize.Height);
			this.Clip = clipRect;

			// While this flag is set, OnTileStateChanged cancels every state change, and
			// InvalidateMeasure(bool) and the base call in InvalidateArrange(bool) do nothing, so
			// arranging cannot re-enter layout.
			_arrangeInProgress = true;
			var result = HasSelection && MinimizedStripLocation != MinimizedStripLocation.None
				? ArrangeWithSelection(finalSize)
				: ArrangeWithoutSelection(finalSize);

			_arrangeInProgress = false;
			_layoutUpdated = false;
			_dontUseAnimationInThisArrange = false;

			// The scroll commands depend on _visibleMinimizedTilesCount and _scrollOffset, which
			// arrange recomputes, so their availability is refreshed after every arrange.
			CommandSourceManager.NotifyCanExecuteChanged(typeof(ScrollDownMinimizedCommand));
			CommandSourceManager.NotifyCanExecuteChanged(typeof(ScrollUpMinimizedCommand));

			return result;
		} 
		#endregion ArrangeOverride

		#region OnMouseMove
		/// <summary>
		/// Raises the <see cref="E:System.Windows.UIElement.MouseMove"/> routed event by performing additional actions before calling any OnMouseMove class handlers.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected override void OnMouseMove(object sender, MouseEventArgs e)
		{
			// GetChild returns null for _dragIndex -1, so mouse moves while nothing is dragged
			// leave the tiles alone.
			UIElement element = GetChild(_dragIndex);
			Point newLocation = e.GetPosition(this);
			if (_dragIndex >= 0 && element != null)
				MoveElement(element, newLocation.X - MouseLocation.X, newLocation.Y - MouseLocation.Y);

			base.OnMouseMove(sender, e);
		}
		#endregion OnMouseMove

		#region ArrangeChild
		/// <summary>
		/// Arranged the specified child element.
		/// </summary>
		/// <param name="element">element to be arranged.</param>
		/// <param name="finalRect">Final rectangle that child gets.</param>
		/// <param name="useAnimation">Pass True to play animation for child element.</param>
		protected override void ArrangeChild(UIElement element, Rect finalRect, bool useAnimation)
		{
			// Animation is used only if it is enabled on the panel and requested by the caller,
			// the element is not the one being dragged, the duration is positive, and no drag is
			// running (unless a drag has explicitly allowed it).
			if (_allowAnimation 
				&& useAnimation 
				&& !IsDragging(element) 
				&& AnimationDuration.HasTimeSpan 
				&& AnimationDuration.TimeSpan.TotalMilliseconds > 0 
				&& (_allowAnimationWhenDrag || _dragIndex < 0))
			{
				useAnimation = true;
			}
			else
			{
				useAnimation = false;
			}

			base.ArrangeChild(element, finalRect, useAnimation);
		}
		#endregion

		#region GetChild
		/// <summary>
		/// Gets the child at specified index.
		/// </summary>
		/// <param name="index">Index of child.</param>
		/// <returns></returns>
		protected internal override UIElement GetChild(int index)
		{
			// Indexes here are positions among visible tiles in display order. _children maps such
			// a position to the raw index in Children.
			if (index < 0)
				return null;

			if (_children == null)
				return Children[index];


			// If the map is stale (the children changed and SortChildren has not run yet), fall
			// back to the raw index so the caller still gets an element.
			if (_children.Count != ChildrenCount || ChildrenChanged)
				return Children[index];

			int innerIndex = _children[index];
			return Children[innerIndex];
		}
		#endregion
		#endregion Overrides

		#region Dependency Properties

		#region AllowAnimation Property
		/// <summary>
		/// Identifies the <see cref="AllowAnimation"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty AllowAnimationProperty = DependencyProperty.Register("AllowAnimation",
			typeof(bool), typeof(TilePanel), new PropertyMetadata(true, OnAllowAnimationChanged));

		private static void OnAllowAnimationChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
		{
			TilePanel panel = target as TilePanel;
			if (panel != null)
			{
				// Running animations are cleared so that turning animation off takes effect at
				// once instead of letting current moves finish.
				panel._allowAnimation = (bool)e.NewValue;
				panel.ClearAnimations();
			}
		}

		/// <summary>
		/// Returns or sets if animation is allowed
		/// </summary>
		public bool AllowAnimation
		{
			get { return (bool)GetValue(AllowAnimationProperty); }
			set { SetValue(AllowAnimationProperty, value); }
		}
		#endregion //AllowAnimation

		#region TilePaneTransition Property
		/// <summary>
		/// Identifies the <see cref="TilePaneTransition"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty TilePaneTransitionProperty = DependencyProperty.Register("TilePaneTransition",
			typeof(TilePaneTransition), typeof(TilePanel), null);

		/// <summary>
		/// Returns or sets a value that specifies how the tiles reorganize when dragged.
		/// </summary>
		public TilePaneTransition TilePaneTransition
		{
			get { return (TilePaneTransition)GetValue(TilePaneTransitionProperty); }
			set { SetValue(TilePaneTransitionProperty, value); }
		}
		#endregion //TilePaneTransition

		#region TilePaneOrdering Property
		/// <summary>
		/// Identifies the <see cref="TilePaneOrdering"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty TilePaneOrderingProperty = DependencyProperty.Register("TilePaneOrdering",
			typeof(Orientation), typeof(TilePanel), new PropertyMetadata(Orientation.Vertical, OnTilePaneOrderingChanged));

		private static void OnTilePaneOrderingChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
		{
			TilePanel panel = target as TilePanel;
			if (panel != null)
				panel.InvalidateMeasure(true);
		}

		/// <summary>
		/// Returns or sets value that specifies how items are laid out in the TilePanel.
		/// </summary>
		public Orientation TilePaneOrdering
		{
			get { return (Orientation)GetValue(TilePaneOrderingProperty); }
			set { SetValue(TilePaneOrderingProperty, value); }
		}
		#endregion //TilePaneOrdering

		#region StripHorizontalAlignment Property
		/// <summary>
		/// Identifies the <see cref="StripHorizontalAlignment"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty StripHorizontalAlignmentProperty = DependencyProperty.Register("StripHorizontalAlignment",
			typeof(StripHorizontalAlignment), typeof(TilePanel), new PropertyMetadata(StripHorizontalAlignment.Left, OnStripHorizontalAlignmentChanged));

		private static void OnStripHorizontalAlignmentChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
		{
			TilePanel panel = target as TilePanel;
			if (panel != null)
				panel.InvalidateMeasure(true);
		}

		/// <summary>
		/// Returns or sets Horizontal alignment for tile with state minimized
		/// </summary>
		public StripHorizontalAlignment StripHorizontalAlignment
		{
			get { return (StripHorizontalAlignment)GetValue(StripHorizontalAlignmentProperty); }
			set { SetValue(StripHorizontalAlignmentProperty, value); }
		}
		#endregion StripHorizontalAlignment.

		#region StripVerticalAlignment Property
		/// <summary>
		/// Identifies the <see cref="StripVerticalAlignment"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty StripVerticalAlignmentProperty = DependencyProperty.Register("StripVerticalAlignment",
			typeof(StripVerticalAlignment), typeof(TilePanel), new PropertyMetadata(StripVerticalAlignment.Top, OnStripVerticalAlignmentChanged));

		private static void OnStripVerticalAlignmentChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
		{
			TilePanel panel = target as TilePanel;
			if (panel != null)
				panel.InvalidateMeasure(true);
		}

		/// <summary>
		/// Returns or sets Vertical alignment for tile with state minimized
		/// </summary>
		public StripVerticalAlignment StripVerticalAlignment
		{
			get { return (StripVerticalAlignment)GetValue(StripVerticalAlignmentProperty); }
			set { SetValue(StripVerticalAlignmentProperty, value); }
		}
		#endregion StripVerticalAlignment.

		#region StripSize Property

		/// <summary>
		/// Identifies the <see cref="StripSize"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty StripSizeProperty = DependencyProperty.Register("StripSize",
			typeof(int), typeof(TilePanel), new PropertyMetadata(0, OnStripSizeChanged));

		private static void OnStripSizeChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
		{
			TilePanel panel = target as TilePanel;
			if (panel != null)
			{
				// A negative StripSize is replaced with 0, which means the row or column count is
				// derived from the available space. Setting the value here calls this handler
				// again with 0.
				if (panel.StripSize < 0)
					panel.StripSize = 0;

				panel.InvalidateMeasure(true);
			}
		}

		/// <summary>
		/// Identifies how many column (or rows if TilePaneOrdering is Orientation.Horizontal) will be rendered.
		/// </summary>
        public int StripSize
		{
			get { return (int)GetValue(StripSizeProperty); }
			set { SetValue(StripSizeProperty, value); }
		}
		#endregion StripSize.

		#region TilePaneSizing Property
		/// <summary>
		/// Identifies the <see cref="TilePaneSizing"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty TilePaneSizingProperty = DependencyProperty.Register("TilePaneSizing",
			typeof(TilePaneSizing), typeof(TilePanel), new PropertyMetadata(TilePaneSizing.None, OnTilePaneSizingChanged));

		private static void OnTilePaneSizingChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
		{
			TilePanel panel = target as TilePanel;
			if (panel != null)
				panel.InvalidateMeasure(true);
		}

		/// <summary>
		/// Returns or sets value that indicates direction to size children to fill the inner size.
		/// </summary>
		public TilePaneSizing TilePaneSizing
		{
			get { return (TilePaneSizing)GetValue(TilePaneSizingProperty); }
			set { SetValue(TilePaneSizingProperty, value); }
		}
		#endregion TilePaneSizing

		#region TileState Attached Property

		/// <summary>
		/// Identifies the TilePanel.TileState attached property.
		/// </summary>
		public static readonly DependencyProperty TileStateProperty = DependencyProperty.RegisterAttached("TileState",
			typeof(TileState), typeof(TilePanel), new PropertyMetadata(TileState.Normal, OnTileStateChanged));

		private static void OnTileStateChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
		{
			// Only tiles whose visual parent is a TilePanel are handled. For other elements the
			// attached value changes with no side effects.
			TilePanel panel = VisualTreeHelper.GetParent(target) as TilePanel;
			if (panel != null)
				panel.OnTileStateChanged(target as UIElement, (TileState)e.OldValue, (TileState)e.NewValue);
		}

		/// <summary>
		/// Invoked then TileState of child was changed.
		/// </summary>
		/// <param name="target"></param>
		/// <param name="oldValue"></param>
		/// <param name="newValue"></param>
		protected virtual void OnTileStateChanged(UIElement target, TileState oldValue, TileState newValue)
		{
			var args = new TileStateChangingEventArgs(target, oldValue, newValue);
			// During arrange every change is cancelled and reverted below, so layout never sees
			// the state lists change under it.
			if (_arrangeInProgress)
			{
				args.Cancel = true;
			}
			else if (!_ignoreTileStateChange)
			{
				// A MaxMaximizedTiles of zero or less rejects every user-driven state change.
				if (MaxMaximizedTiles <= 0)
				{
					_ignoreTileStateChange = true;
				}
				else
				{
					RaiseMaximizedStateChanging(args);
					// Handlers of the changing event may cancel it, and then the change is
					// reverted below.
					_ignoreTileStateChange = args.Cancel;
				}
			}
			else
			{
				// _ignoreTileStateChange is already set when the panel itself changes a state
				// (ResolveTileStates, ResolveSelection, the revert below). Then only the lists are
				// updated and no events are raised.
				UpdateStateCollections(target, oldValue, newValue);
				return;
			}

			// cancel request
			if (_ignoreTileStateChange)
			{
				// The pane is sent to the new visual state and then back, so its visual state ends
				// matching the restored old value.
				TilePane tilePane = target as TilePane;
				if (tilePane != null)
				{
					tilePane.GoToState(newValue);
					tilePane.TileState = oldValue;
					tilePane.GoToState(oldValue);
				}

				// This sets the attached value back, which re-enters this handler with the flag
				// set and so only updates the lists. The lists are then rebuilt from scratch to be
				// sure they match the tiles.
				SetTileState(target, oldValue);

				_ignoreTileStateChange = false;
				ReloadStateCollections();
				return;
			}
			UpdateStateCollections(target, oldValue, newValue);

			// Going to Normal resets every tile to Normal. Going to Maximized first trims the
			// maximized tiles to the limit, then turns every Normal tile into Minimized.
			switch (newValue)
			{
				case TileState.Normal:
					ResolveTileStates(newValue, TileState.Normal);
					break;
				case TileState.Maximized:
					ResolveSelection();
					ResolveTileStates(newValue, TileState.Minimized);
					break;
				case TileState.Minimized:
					break;

			}
			_ignoreTileStateChange = false;

			RaiseMaximizedStateChanged(new TileStateChangedEventArgs(target, oldValue, newValue));

			CommandSourceManager.NotifyCanExecuteChanged(typeof(ScrollDownMinimizedCommand));
			CommandSourceManager.NotifyCanExecuteChanged(typeof(ScrollUpMinimizedCommand));

			// A cell smaller than 1 pixel means the grid was never measured with a real cell size,
			// so a full count-checking remeasure is requested.
			if (newValue == TileState.Normal && (_cellDesiredSize.Width < 1 || _cellDesiredSize.Height < 1))
			{
				InvalidateMeasure(true);
			}
			else
			{
				// With no maximized tile left there is no strip, so scrolling restarts at the top.
				if (!HasSelection)
					_scrollOffset = 0;
				base.InvalidateMeasure();
			}
		}

		private void RaiseMaximizedStateChanged(TileStateChangedEventArgs tileStateChangedEventArgs)
		{
			if (_tileView != null)
				_tileView.RaiseMaximizedStateChanged(tileStateChangedEventArgs);
		}

		private void RaiseMaximizedStateChanging(TileStateChangingEventArgs tileStateChangingEventArgs)
		{
			if (_tileView != null)
				_tileView.RaiseMaximizedStateChanging(tileStateChangingEventArgs);
		}

		/// <summary>
		/// Sets the TilePane.TileState property to the specified value.
		/// </summary>
		/// <param name="element"></param>
		/// <param name="value"></param>
		public static void SetTileState(UIElement element, TileState value)
		{
			element.SetValue(TileStateProperty, value);

			TilePane pane = element as TilePane;
			if (pane != null)
			{
				// Keeps the pane's own TileState in step with the attached property.
				pane.TileState = (TileState)pane.GetValue(TileStateProperty);
			}

			// Maximized tiles are drawn above the others. Dragging uses z-index 9 and 10, which
			// are above both.
			if (value == TileState.Maximized)
				Canvas.SetZIndex(element, 1);
			else
				Canvas.SetZIndex(element, 0);
		}

		/// <summary>
		/// Gets current value of the TilePanel.TileState attached property.
		/// </summary>
		/// <param name="element"></param>
		/// <returns></returns>
		public static TileState GetTileState(UIElement element)
		{
			return (TileState)element.GetValue(TileStateProperty);
		}

		#endregion //TileState Attached Property

		#region MinimizedStripLocation Property
		/// <summary>
		/// Identifies the <see cref="MinimizedStripLocation"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty MinimizedStripLocationProperty = DependencyProperty.Register("MinimizedStripLocation",
			typeof(MinimizedStripLocation), typeof(TilePanel), new PropertyMetadata(MinimizedStripLocation.Right, OnMinimizedStripLocationChanged));

		private static void OnMinimizedStripLocationChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
		{
			TilePanel panel = target as TilePanel;
			if (panel != null)
				panel.InvalidateMeasure(true);
		}

		/// <summary>
		/// Returns or sets value that specifies the location of TilePane(s) with state minimized.
		/// </summary>
		public MinimizedStripLocation MinimizedStripLocation
		{
			get { return (MinimizedStripLocation)GetValue(MinimizedStripLocationProperty); }
			set { SetValue(MinimizedStripLocationProperty, value); }
		}
		#endregion MinimizedStripLocation

		#region MinimizedStripWidth Property
		/// <summary>
		/// Identifies the <see cref="MinimizedStripWidth"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty MinimizedStripWidthProperty = DependencyProperty.Register("MinimizedStripWidth",
			typeof(double), typeof(TilePanel), new PropertyMetadata(0.2, OnMinimizedStripWidthChanged));

		private static void OnMinimizedStripWidthChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
		{
			TilePanel panel = target as TilePanel;
			if (panel != null)
			{
				// Values at or below zero fall back to the previous value. A value below 1 is a
				// fraction of the panel size (0.2 of 1000 is 200); 1 or more is an absolute size.
				// NaN means the size is taken from the desired sizes.
				if ((double)e.NewValue <= 0.00001)
					panel.MinimizedStripWidth = (double)e.OldValue;

				panel.InvalidateMeasure(true);
			}
		}

		/// <summary>
		/// Returns or sets width of minimized TilePane in relative or absolute units depending on the value.
		/// </summary>
		public double MinimizedStripWidth
		{
			get { return (double)GetValue(MinimizedStripWidthProperty); }
			set { SetValue(MinimizedStripWidthProperty, value); }
		}
		#endregion MinimizedStripWidth

		#region MinimizedStripHeight Property
		/// <summary>
		/// Identifies the <see cref="MinimizedStripHeight"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty MinimizedStripHeightProperty = DependencyProperty.Register("MinimizedStripHeight",
			typeof(double), typeof(TilePanel), new PropertyMetadata(0.1, OnMinimizedStripHeightChanged));

		private static void OnMinimizedStripHeightChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
		{
			TilePanel panel = target as TilePanel;
			if (panel != null)
			{
				// Uses the same rule as MinimizedStripWidth: non-positive values are rejected,
				// below 1 is a fraction, 1 or more is absolute, and NaN means the size comes from
				// the desired sizes.
				if ((double)e.NewValue <= 0.00001)
					panel.MinimizedStripHeight = (double)e.OldValue;

				panel.InvalidateMeasure(true);
			}
		}

		/// <summary>
		/// Returns or sets height of minimized TilePane in relative or absolute units depending on the value.
		/// </summary>
		public double MinimizedStripHeight
		{
			get { return (double)GetValue(MinimizedStripHeightProperty); }
			set { SetValue(MinimizedStripHeightProperty, value); }
		}
		#endregion MinimizedStripHeight

		#region MaxMaximizedTiles Property
		/// <summary>
		/// Identifies the <see cref="MaxMaximizedTiles"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty MaxMaximizedTilesProperty = DependencyProperty.Register("MaxMaximizedTiles",
			typeof(int), typeof(TilePanel), new PropertyMetadata(1, OnMaxMaximizedTilesChanged));

		private static void OnMaxMaximizedTilesChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
		{
			TilePanel panel = target as TilePanel;
			if (panel != null)
			{
				// Lowering the limit demotes the surplus maximized tiles at once, before the next
				// measure.
				panel.ResolveSelection();
				panel.InvalidateMeasure(true);
			}
		}

		/// <summary>
		/// Returns or sets count of tiles that can be in state maximized.
		/// </summary>
		public int MaxMaximizedTiles
		{
			get { return (int)GetValue(MaxMaximizedTilesProperty); }
			set { SetValue(MaxMaximizedTilesProperty, value); }
		}
		#endregion MaxMaximizedTiles

		#region MinimizedTilePaneSizing Property
		/// <summary>
		/// Identifies the <see cref="MinimizedTilePaneSizing"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty MinimizedTilePaneSizingProperty = DependencyProperty.Register("MinimizedTilePaneSizing",
			typeof(bool), typeof(TilePanel), new PropertyMetadata(true, OnMinimizedTilePaneSizingChanged));

		private static void OnMinimizedTilePaneSizingChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
		{
			TilePanel panel = target as TilePanel;
			if (panel != null)
			{
				// Scrolling makes sense only with fixed-size cells, so switching the sizing mode
				// resets the scroll offset.
				panel.MinimizedTilesScrollOffset = 0;
				panel.InvalidateMeasure(true);
			}
		}

		/// <summary>
		/// Returns or sets a value that indicates the size of the intersection of minimized tiles.
		/// </summary>
		public bool MinimizedTilePaneSizing
		{
			get { return (bool)GetValue(MinimizedTilePaneSizingProperty); }
			set { SetValue(MinimizedTilePaneSizingProperty, value); }
		}
		#endregion MinimizedTilePaneSizing
		#endregion // Dependency Properties.

		#region Internal

		#region ColumnsResolved

		/// <summary>
		/// Returns number of columns calculated during measure pass.
		/// </summary>
		internal int ColumnsResolved { get; private set; }
		#endregion

		#region RowsResolved

		/// <summary>
		/// Returns number of rows calculated during measure pass.
		/// </summary>
		internal int RowsResolved { get; private set; }
		#endregion

		#region HasSelection

		/// <summary>
		/// A selection exists while at least one tile is maximized. It does not depend on the strip
		/// location.
		/// </summary>
		internal bool HasSelection { get { return _maximizedTiles.Count > 0; } }
		#endregion HasSelection

		#region MinimizedStripHeightResolved
		/// <summary>
		/// Gets or sets value that indicates the calculated for which there is MinimizedStripHeight is double.NaN
		/// </summary>
		internal double MinimizedStripHeightResolved
		{
			get { return _minimizedStripHeightResolved; }
			set { _minimizedStripHeightResolved = value; }
		}
		#endregion MinimizedStripHeightResolved

		#region MinimizedStripWidthResolved
		/// <summary>
		/// Gets or sets value that indicates the calculated for which there is MinimizedStripWidth is double.NaN
		/// </summary>
		internal double MinimizedStripWidthResolved
		{
			get { return _minimizedStripWidthResolved; }
			set { _minimizedStripWidthResolved = value; }
		}
		#endregion MinimizedStripWidthResolved

		#region ChildrenCount
		/// <summary>
		/// Indicates children count.
		/// </summary>
		internal int ChildrenCount
		{
			get { return _children.Count; }
		}
		#endregion

		#region VisibleChildrenCount
		/// <summary>
		/// Indicates children count.
		/// </summary>
		internal int VisibleChildrenCount
		{
			get { return _visibleChildrenCount; }
		}
		#endregion VisibleChildrenCount

		#region ChildrenChanged
		internal bool ChildrenChanged { get; set; }
		#endregion

		#region MaximizedTiles
		internal List<UIElement> MaximizedTiles
		{
			get { return _maximizedTiles; }
		}
		#endregion MaximizedTiles
		#region MinimizedTiles
		internal List<UIElement> MinimizedTiles
		{
			get { return _minimizedTiles; }
		}
		#endregion MinimizedTiles

		#region TileView
		internal XamTileView TileView
		{
			get { return _tileView; }
			set { _tileView = value; }
		}
		#endregion //TileView

		#region VisibleMinimizedTilesCount
		internal int VisibleMinimizedTilesCount
		{
			get
			{
				// The count of strip cells that fit completely. Example: ActualHeight 600 with
				// 150-pixel steps gives 4. Only one of the step sizes is non-zero, depending on
				// the strip orientation.
				if (_scrollSize.Height > 0)
					return (int)System.Math.Floor(ActualHeight / _scrollSize.Height);

				if (_scrollSize.Width > 0)
					return (int)System.Math.Floor(ActualWidth / _scrollSize.Width);

				return 0;

			}
		}
		#endregion VisibleMinimizedTilesCount

		#region IsChildVisibilityChanged

		internal bool IsChildVisibilityChanged { get; private set; }
		#endregion //IsChildVisibilityChanged

		#endregion //Internal

		#region Public

		#region StartDrag
		/// <summary>
		/// Starts the dragging of the TilePane.
		/// </summary>
		/// <param name="child">child element (TilePane for instance)</param>
		public static void StartDrag(DependencyObject child)
		{
			if (child == null)
				return;

			TilePanel panel = GetParentOfElement(child, typeof(TilePanel)) as TilePanel;
			if (panel == null)
				return;

			UIElement uiElement = panel.FindChild(child);
			if (uiElement == null)
				return;

			// Prepare for moving
			if (panel._dragIndex == -1 && !panel.HasSelection)
				panel.StartMoving(uiElement);

			if (panel._dropTarget != null)
				panel._dropTarget = null;

			panel.RaiseTileDragStarted(new TileDragStartedEventArgs(uiElement));
		}

		private void RaiseTileDragStarted(TileDragStartedEventArgs tileDragStartedEventArgs)
		{
			if (_tileView != null)
				_tileView.RaiseTileDragStarted(tileDragStartedEventArgs);
		}
		#endregion StartDrag

		#region StopDrag
		/// <summary>
		/// Stops the dragging of the TilePane.
		/// </summary>
		/// <param name="child">child element (TilePane for instance)</param>
		/// <param name="cancel"></param>
		public static void StopDrag(DependencyObject child, bool cancel)
		{
			if (child == null)
				return;

			TilePanel panel = GetParentOfElement(child, typeof(TilePanel)) as TilePanel;
			if (panel == null || panel._dragIndex < 0)
				return;

			// The drop target is taken from the last known mouse location before StopMoving clears
			// _dragIndex, because after that no overlap can be found.
			int replaceIndex = panel.FindOverlapingElementIndex();
			UIElement overlappingElement = panel.GetChild(replaceIndex);

			UIElement tile = panel.FindChild(child);


			TileDragEventArgs args = new TileDragEventArgs(tile, overlappingElement, panel._dropTarget);
			panel.RaiseTileDrag(args);
			// A handler that cancels the target turns the whole drop into a cancellation in the
			// completed event.
			cancel |= args.CancelTarget;
			// Restore defaults
			panel.StopMoving(tile);
			panel.RaiseTileDragCompleted(new TileDragCompletedEventArgs(tile, overlappingElement, cancel));

			if (panel._dropTarget != null)
				panel._dropTarget = null;
		}

		private void RaiseTileDragCompleted(TileDragCompletedEventArgs tileDragCompletedEventArgs)
		{
			if (_tileView != null)
				_tileView.RaiseTileDragCompleted(tileDragCompletedEventArgs);
		}
		#endregion StopDrag

		#region Swap
		/// <summary>
		/// Swaps position of two children.
		/// </summary>
		/// <param name="firstChild"></param>
		/// <param name="secondChild"></param>
		/// <returns></returns>
		public bool Swap(UIElement firstChild, UIElement secondChild)
		{
			// The indices are positions in display order. Collapsed or unknown children give -1,
			// and Swap then returns false.
			int firstIndex = GetIndexOfChild(firstChild);
			int secondIndex = GetIndexOfChild(secondChild);

			bool swapped = Swap(firstIndex, secondIndex);

			// The tile view is told about the new order whether or not the swap happened.
			if (_tileView != null)
				_tileView.UpdateItemsOrder(false);

			return swapped;
		}
		#endregion

		#region ResetChildrenOrder

		/// <summary>
		/// Resets the internal order of children tiles.
		/// </summary>
		public void ResetChildrenOrder()
		{
			// Forcing the cached count to 0 makes the next measure rebuild _children in the order
			// of Children.
			_allChildrenCount = 0;
			InvalidateMeasure(true);
		}
		#endregion

		#region GetChildPosition
		/// <summary>
		/// Returns the position of the child (original, backing store position).
		/// </summary>
		/// <param name="element"></param>
		/// <returns></returns>
		public int GetChildPosition(UIElement element)
		{
			return GetIndexOfChild(element);
		}
		#endregion GetChildPosition

		#region CanScrollMinimizedTiles

		/// <summary>
		/// Indicates if scrolling of minimized tiles is possible.
		/// </summary>
		/// <param name="numberOfTiles"></param>
		/// <returns></returns>
		public bool CanScrollMinimizedTiles(int numberOfTiles)
		{
			if (!HasSelection)
				return false;

			// Example: with 10 minimized tiles, 4 visible and offset 5, a step of +1 is allowed
			// (4+5+1 = 10) but +2 is not.
			if (_visibleMinimizedTilesCount >= _minimizedTiles.Count)
				return false;

			// Scrolling up
			if (_scrollOffset + numberOfTiles < 0)
				return false;

			// Scrolling down
			return _visibleMinimizedTilesCount + _scrollOffset + numberOfTiles <= _minimizedTiles.Count;
		}
		#endregion CanScrollMinimizedTiles

		#region MinimizedTilesScrollOffset
		#region MinimizedTilesScrollOffset Property
		/// <summary>
		/// Identifies the <see cref="MinimizedTilesScrollOffset"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty MinimizedTilesScrollOffsetProperty = DependencyProperty.Register("MinimizedTilesScrollOffset",
			typeof(double), typeof(TilePanel), new PropertyMetadata(0.0, OnMinimizedTilesScrollOffsetChanged));

		private static void OnMinimizedTilesScrollOffsetChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
		{
			TilePanel panel = target as TilePanel;
			if (panel != null)
				panel.ChangeScrollOffset((double)e.OldValue, (double)e.NewValue);
		}

		private void ChangeScrollOffset(double oldValue, double newValue)
		{
			// When every minimized tile already fits, or the offset is negative, the property is
			// set back to 0. That calls this handler again only if the value actually changes.
			if (_visibleMinimizedTilesCount >= _minimizedTiles.Count || newValue < 0)
			{
				MinimizedTilesScrollOffset = 0;
				return;
			}

			// Fractional offsets shift the tiles by a fraction of a step, but _scrollOffset keeps
			// only the whole-tile part.
			_scrollOffset = (int)newValue;

			double deltaX = _scrollSize.Width * newValue;
			double deltaY = _scrollSize.Height * newValue;

			// Absolute mode sets each minimized tile's offset to minus the total distance, so
			// repeated calls do not add up.
			ChangeMinimizedTilesScrollPostion(deltaX, deltaY, true);

			if (HasActiveAnimations())
				ClearAnimations();

			InvalidateArrange(true);
		}

		/// <summary>
		/// Returns or sets value indicate scrolling of minimized tiles with animating
		/// </summary>
		public double MinimizedTilesScrollOffset
		{
			get { return (double)GetValue(MinimizedTilesScrollOffsetProperty); }
			set { SetValue(MinimizedTilesScrollOffsetProperty, value); }
		}
		#endregion MinimizedTilesScrollOffset Property
		#endregion MinimizedTilesScrollOffset

		#region ScrollMinimizedTiles
		/// <summary>
		/// Scrolls minimized tiles for specified count (without animating).
		/// </summary>
		/// <param name="numberOfTiles"></param>
		public void ScrollMinimizedTiles(int numberOfTiles)
		{
			// no need to scroll, all tiles are visible already
			if (_visibleMinimizedTilesCount >= _minimizedTiles.Count)
				return;

			// This is a relative shift with no range check. CanScrollMinimizedTiles is expected to
			// guard the step.
			_scrollOffset += numberOfTiles;

			double deltaX = _scrollSize.Width * numberOfTiles;
			double deltaY = _scrollSize.Height * numberOfTiles;
			ChangeMinimizedTilesScrollPostion(deltaX, deltaY, false);
			InvalidateArrange(true);

			// Storing the new offset in the property calls ChangeScrollOffset, which reapplies the
			// same total shift as an absolute value.
			MinimizedTilesScrollOffset = _scrollOffset;
		}
		#endregion ScrollMinimizedTiles
		#endregion Public

		#region Protected
		#region SortChildren

		/// <summary>
		/// Sorts the children so as TilePane(s) with State maximized are moved last (the ordering of TilePane(s) should be preserved).
		/// </summary>
		protected void SortChildren()
		{
			int totalCount = Children.Count;

			// optimization to avoid extra building the cache
			if (TileView == null)
			{
				IsChildVisibilityChanged = CheckIsChildVisibilityChanged();
			}

			// The order map is rebuilt only when the child count, the visible set or the
			// ChildrenChanged flag differs, or the map holds more entries than there are children
			// (ResetChildrenOrder on an emptied panel). Collapsed children have no entry, so a map
			// shorter than Children is current. Rebuilding drops any order set by Swap or a slide
			// and resets minimized scrolling.
			if (totalCount != _allChildrenCount || ChildrenChanged || _children.Count > totalCount || IsChildVisibilityChanged)
			{
				_scrollOffset = 0;
				_allChildrenCount = totalCount;
				_visibleChildrenCount = 0;
				_children.Clear();

				for (int i = 0; i < totalCount; i++)
				{
					var child = Children[i];
					// Collapsed children get no entry, so every position-based member
					// (ChildrenCount, GetChild, GetIndexOfChild) skips them.
					if (child.Visibility != Visibility.Collapsed)
					{
						_visibleChildrenCount++;
						_children.Add(i);
					}
				}

				// The state lists are filled before ResolveTileStates so HasSelection reflects the
				// tiles' current states. After demoting tiles to Minimized, the lists are loaded
				// again because the states have changed.
				ReloadStateCollections();
				if (HasSelection)
				{
					ResolveTileStates(TileState.Maximized, TileState.Minimized);
					ReloadStateCollections();
				}
				else
				{
					ResolveTileStates(TileState.Normal, TileState.Normal);
				}

				// Trims the maximized tiles to MaxMaximizedTiles once the states have been made
				// consistent.
				ResolveSelection();

				ChildrenChanged = false;
			}
		}
		#endregion SortChildren

		#region IsDragging
		/// <summary>
		/// Indicates if specified child is dragging.
		/// </summary>
		/// <param name="element"></param>
		/// <returns></returns>
		protected bool IsDragging(UIElement element)
		{
			if (_dragIndex < 0)
				return false;

			return GetChild(_dragIndex) == element;

		}
		#endregion IsDragging

		#region InvalidateArrange

		/// <summary>
		/// Marks the TilePanel so as new layout arrangement is required. 
		/// </summary>
		/// <param name="useAnimations"></param>
		protected internal override void InvalidateArrange(bool useAnimations)
		{
			// Requesting no animation also stops any animations in progress, so tiles jump
			// straight to their new positions.
			_dontUseAnimationInThisArrange = !useAnimations;

			if (_dontUseAnimationInThisArrange && HasActiveAnimations())
				ClearAnimations();

			if (!_arrangeInProgress && _layoutUpdated)
				base.InvalidateArrange(useAnimations);

			// A measure is always requested, even when the arrange request is skipped during
			// arrange or before the first layout update.
			base.InvalidateMeasure();
		}
		#endregion InvalidateArrange

		#region InvalidateMeasure
		/// <summary>
		/// Invalidates measurement state (layout) for the TilePanel.
		/// </summary>
		/// <param name="checkCount"></param>
		protected internal override void InvalidateMeasure(bool checkCount)
		{
			// Ignored during arrange and until the first layout update, because a measure then
			// would re-enter layout.
			if (!_arrangeInProgress && _layoutUpdated)
				base.InvalidateMeasure(true);
		}
		#endregion

		#region GetNextPosition

		internal DropIndicatorPosition GetNextPosition(TilePane tilePane)
		{
			if (tilePane == _dropTarget)
			{
				// simple swap without transition
				if (TilePaneTransition == TilePaneTransition.Swap)
					return DropIndicatorPosition.SwapCenter;

				// TilePanes must be placed in consecuting rows as they occupy in row-based mode
				int rowDragged, colDragged, rowReplaced, colReplaced;
				int indexDragged = _dragIndex;
				int indexReplaced = GetIndexOfChild(tilePane);
				GetRowColFromIndex(indexDragged, out rowDragged, out colDragged, false);
				GetRowColFromIndex(indexReplaced, out rowReplaced, out colReplaced, false);
				int tilesCount = ChildrenCount;
				int colsDelta = colReplaced - colDragged;
				int rowsDelta = rowReplaced - rowDragged;

				bool hasPlaces = false;
				if (TilePaneOrdering == Orientation.Vertical)
				{
					// A slide is offered only if every index it touches stays inside the tiles.
					// Otherwise no drop indicator is shown.
					hasPlaces = (indexDragged < tilesCount)
						&& (indexDragged + rowsDelta * ColumnsResolved) < tilesCount &&
						(indexDragged + colsDelta) < tilesCount;
				}
				else
				{
					hasPlaces = (indexDragged < tilesCount)
						&& (indexDragged + colsDelta * RowsResolved) < tilesCount &&
						(indexDragged + rowsDelta) < tilesCount;
				}

				if (!hasPlaces) return DropIndicatorPosition.None;

				// serial transitions
				if (TilePaneTransition == TilePaneTransition.SlideColumnRow)
				{
					if (colDragged > colReplaced) return DropIndicatorPosition.SlideLeft;
					if (colDragged < colReplaced) return DropIndicatorPosition.SlideRight;
					if (rowDragged > rowReplaced) return DropIndicatorPosition.SlideTop;
					if (rowDragged < rowReplaced) return DropIndicatorPosition.SlideBottom;
				}

				// serial transitions row then column
				if (TilePaneTransition == TilePaneTransition.SlideRowColumn)
				{
					if (rowDragged > rowReplaced) return DropIndicatorPosition.SlideTop;
					if (rowDragged < rowReplaced) return DropIndicatorPosition.SlideBottom;

					if (colDragged > colReplaced) return DropIndicatorPosition.SlideLeft;
					if (colDragged < colReplaced) return DropIndicatorPosition.SlideRight;
				}
			}

			return DropIndicatorPosition.None;
		}
		#endregion

		#region ScrollUpMinimized
		internal void ScrollUpMinimized(int step)
		{
			ScrollMinimizedTiles(step);

			CommandSourceManager.NotifyCanExecuteChanged(typeof(ScrollDownMinimizedCommand));
			CommandSourceManager.NotifyCanExecuteChanged(typeof(ScrollUpMinimizedCommand));
		}
		#endregion ScrollUpMinimized

		#region ScrollDownMinimized
		internal void ScrollDownMinimized(int step)
		{
			ScrollMinimizedTiles(step);

			CommandSourceManager.NotifyCanExecuteChanged(typeof(ScrollDownMinimizedCommand));
			CommandSourceManager.NotifyCanExecuteChanged(typeof(ScrollUpMinimizedCommand));
		}
		#endregion ScrollDownMinimized

		#region CheckIsChildVisibilityChanged
		/// <summary>
		/// Indicates if the visibility of a child no longer matches the cached order of visible children.
		/// </summary>
		internal bool CheckIsChildVisibilityChanged()
		{
			// Returns true as soon as a visible child has no position in the order map, or a
			// collapsed child still has one.
			foreach (UIElement child in Children)
			{
				int index = GetIndexOfChild(child);

				if (child.Visibility != Visibility.Collapsed)
				{
					if (index < 0)
						return true;
				}
				else if (index >= 0)
				{
					return true;
				}
			}

			return false;
		}
		#endregion CheckIsChildVisibilityChanged
		#endregion Protected

		#region Private
		#region ArrangeWithoutSelection
		private Size ArrangeWithoutSelection(Size finalSize)
		{
			int count = ChildrenCount;
			// With no strip there is nothing to scroll, so the offset is cleared.
			_scrollOffset = 0;

			if (count == 0)
				return finalSize;

			_cellSize = _cellDesiredSize;

			/*This is strange and it can not be found in silverlight documentation but it really works.
			 * If element is scrollable then InfinityZixe has recieved and vice versa*/
			if ((TilePaneSizing & TilePaneSizing.Height) != 0) _cellSize.Height = finalSize.Height / RowsResolved;
			if ((TilePaneSizing & TilePaneSizing.Width) != 0) _cellSize.Width = finalSize.Width / ColumnsResolved;

			Size size = _cellSize;
			// These are the tile counts of the last, possibly partial, row and column. Example: 7
			// tiles in 3 columns leave 1 in the last row. A remainder of 0 means the last row is
			// full.
			int lastCol = count % ColumnsResolved;
			if (lastCol == 0) lastCol = ColumnsResolved;

			int lastRow = count % RowsResolved;
			if (lastRow == 0) lastRow = RowsResolved;

			int maxCol = ColumnsResolved - 1;
			int maxRow = RowsResolved - 1;

			double fullRowWidth = ColumnsResolved * size.Width;
			double fullColumnHeight = RowsResolved * size.Height;
			double lastRowWidth = lastCol * size.Width;
			double lastColumnHeight = lastRow * size.Height;

			for (int i = 0; i < count; i++)
			{
				double offsetX = 0;
				double offsetY = 0;
				int row, col;
				GetRowColFromIndex(i, out row, out col, false);

				// Alignment moves the whole grid within finalSize. In vertical ordering the last
				// row is aligned by its own width. Example: width 1000 with 3 cells of 300,
				// centered, gives an offset of (1000-900)/2 = 50.
				if (StripHorizontalAlignment == StripHorizontalAlignment.Right)
				{
					if (row == maxRow && TilePaneOrdering == Orientation.Vertical)
						offsetX = finalSize.Width - lastRowWidth;
					else
						offsetX = finalSize.Width - fullRowWidth;
				}
				else if (StripHorizontalAlignment == StripHorizontalAlignment.Center)
				{
					if (row == maxRow && TilePaneOrdering == Orientation.Vertical)
						offsetX = finalSize.Width - lastRowWidth;
					else
						offsetX = finalSize.Width - fullRowWidth;

					offsetX /= 2;
				}

				// The vertical counterpart: in horizontal ordering the last column is aligned by
				// its own height.
				if (StripVerticalAlignment == StripVerticalAlignment.Bottom)
				{
					if (col == maxCol && TilePaneOrdering == Orientation.Horizontal)
						offsetY = finalSize.Height - lastColumnHeight;
					else
						offsetY = finalSize.Height - fullColumnHeight;
				}
				else if (StripVerticalAlignment == StripVerticalAlignment.Center)
				{

					if (col == maxCol && TilePaneOrdering == Orientation.Horizontal)
						offsetY = finalSize.Height - lastColumnHeight;
					else
						offsetY = finalSize.Height - fullColumnHeight;

					offsetY /= 2;
				}

				Point origin = new Point(offsetX + col * size.Width, offsetY + row * size.Height);
				Rect finalRect = new Rect(origin, size);
				UIElement currentChild = GetChild(i);
				ArrangeChild(currentChild, finalRect, true);
			}

			return finalSize;
		} 
		#endregion //ArrangeWithoutSelection

		#region ArrangeWithSelection
		private Size ArrangeWithSelection(Size finalSize)
		{
			_arrangeInProgress = true;
			int count = ChildrenCount;

			if (count == 0)
				return finalSize;

			Point maximizedOrigin = new Point(0, 0);
			Point minimizedOrigin = new Point(0, 0);

			double minimizedStepX = 0;
			double minimizedStepY = 0;

			double maximizedStepX = 0;
			double maximizedStepY = 0;

			Size sizeMin = ResolveMinimizedSize(finalSize);
			Size sizeMax = CalculateMaximizedTilesPaneSize(finalSize);

			double minimizedTotalHeight = _minimizedCellSize.Height * _minimizedTiles.Count;
			double minimizedTotalWidth = _minimizedCellSize.Width * _minimizedTiles.Count;
			int maximized = _maximizedTiles.Count;
			int minimized = ChildrenCount - maximized;

			if (IsMinimizedAreaHorizontal())
			{
				// With MinimizedTilePaneSizing, or when all cells fit, the strip is divided
				// equally among the minimized tiles. Example: 1000 / 4 gives 250 each. Otherwise
				// each cell keeps its measured width and the strip scrolls.
				if (MinimizedTilePaneSizing || minimizedTotalWidth <= finalSize.Width)
					sizeMin.Width /= minimized;
				else
					sizeMin.Width = _minimizedCellSize.Width;

				// The maximized area is divided equally among the maximized tiles along the same
				// axis.
				sizeMax.Width /= maximized;

				if (MinimizedStripLocation == MinimizedStripLocation.Bottom)
					minimizedOrigin.Y = finalSize.Height - sizeMin.Height;
				else
					maximizedOrigin.Y = sizeMin.Height;

				minimizedStepX = sizeMin.Width;
				maximizedStepX = sizeMax.Width;

				// 0.1 absorbs rounding so a strip holding exactly N cells still counts N. Example:
				// 999.99 / 250 + 0.1 truncates to 4.
				_visibleMinimizedTilesCount = (int)((finalSize.Width / minimizedStepX) + 0.1);
			}
			else if (IsMinimizedAreaVertical())
			{
				if (MinimizedTilePaneSizing || minimizedTotalHeight <= finalSize.Height)
					sizeMin.Height /= minimized;
				else
					sizeMin.Height = _minimizedCellSize.Height;

				sizeMax.Height /= maximized;

				if (MinimizedStripLocation == MinimizedStripLocation.Right)
					minimizedOrigin.X = sizeMax.Width;
				else
					maximizedOrigin.X = sizeMin.Width;

				minimizedStepY = sizeMin.Height;
				maximizedStepY = sizeMax.Height;

				// Same rounding tolerance as for the horizontal strip.
				_visibleMinimizedTilesCount = (int)((finalSize.Height / minimizedStepY) + 0.1);
			}

			Rect minimizedRect = new Rect(minimizedOrigin, sizeMin);
			Rect maximizedRect = new Rect(maximizedOrigin, sizeMax);

			_scrollSize.Width = minimizedStepX;
			_scrollSize.Height = minimizedStepY;

			bool hasEmpty = false;

			// Arrange places minimized tiles from the strip origin, so the current scroll offset
			// is reapplied as absolute tile offsets. Equally divided cells never scroll.
			if (HasSelection && MinimizedTilesScrollOffset != 0 && !MinimizedTilePaneSizing)
			{
				double deltaX = _scrollSize.Width * MinimizedTilesScrollOffset;
				double deltaY = _scrollSize.Height * MinimizedTilesScrollOffset;
				ChangeMinimizedTilesScrollPostion(deltaX, deltaY, true);
			}

			// With a transition, tiles are placed in the order of the state lists. Without one
			// they follow the display order of _children.
			if (TilePaneTransition != TilePaneTransition.Swap)
			{
				foreach (UIElement maximizedTile in _maximizedTiles)
				{
					ArrangeChild(maximizedTile, maximizedRect, true);
					maximizedRect.X += maximizedStepX;
					maximizedRect.Y += maximizedStepY;
				}

				foreach (UIElement minimizedTile in _minimizedTiles)
				{
					TilePane tilePane = minimizedTile as TilePane;
					if (tilePane == null || !tilePane.IsEmptyTile)
					{
						ArrangeChild(minimizedTile, minimizedRect, true);
						minimizedRect.X += minimizedStepX;
						minimizedRect.Y += minimizedStepY;
					}
					else
					{
						hasEmpty = true;
					}
				}

				// empty tiles are placed after all other minimized tiles
				if (hasEmpty)
				{
					foreach (UIElement minimizedTile in _minimizedTiles)
					{
						TilePane tilePane = minimizedTile as TilePane;
						if (tilePane != null && tilePane.IsEmptyTile)
						{
							ArrangeChild(tilePane, minimizedRect, true);
							minimizedRect.X += minimizedStepX;
							minimizedRect.Y += minimizedStepY;
						}
					}
				}
			}
			else
			{
				for (int i = 0; i < count; i++)
				{
					UIElement element = GetChild(i);
					if (GetTileState(element) == TileState.Maximized)
					{
						ArrangeChild(element, maximizedRect, true);
						maximizedRect.X += maximizedStepX;
						maximizedRect.Y += maximizedStepY;
					}
					else
					{
						ArrangeChild(element, minimizedRect, true);
						minimizedRect.X += minimizedStepX;
						minimizedRect.Y += minimizedStepY;
					}
				}
			}

			_arrangeInProgress = false;
			return finalSize;
		}
		#endregion //ArrangeWithSelection

		#region GetRowColFromIndex
		internal void GetRowColFromIndex(int index, out int row, out int col, bool ignoreOrientation)
		{
			// Vertical ordering fills rows first, horizontal ordering fills columns first.
			// Example: 3 columns and index 7 give row 2, column 1.
			if (TilePaneOrdering == Orientation.Vertical || ignoreOrientation)
			{
				col = index % ColumnsResolved;
				row = index / ColumnsResolved;
			}
			else
			{
				row = index % RowsResolved;
				col = index / RowsResolved;
			}
		}
		#endregion GetRowColFromIndex

		#region MeasureWithSelection
		private Size MeasureWithSelection(Size availableSize)
		{
			// The desired sizes of each group are kept for ResolveMinimizedSize, which needs them
			// when a strip size is NaN.
			_maximizedDesiredSize = MeasureTiles(availableSize, TileState.Maximized);
			_minimizedDesiredSize = MeasureTiles(availableSize, TileState.Minimized);

			var sizeMin = ResolveMinimizedSize(availableSize);
			var sizeMax = CalculateMaximizedTilesPaneSize(availableSize);

			int maximized = _maximizedTiles.Count;
			int minimized = ChildrenCount - maximized;

			if (IsMinimizedAreaHorizontal())
			{
				if (MinimizedTilePaneSizing) sizeMin.Width /= minimized;
				sizeMax.Width /= maximized;
			}
			else if (IsMinimizedAreaVertical())
			{
				if (MinimizedTilePaneSizing) sizeMin.Height /= minimized;
				sizeMax.Height /= maximized;
			}

			// Both size pairs start at 10 so an empty or zero-size group still gets a non-zero
			// cell. Each pair collects the largest desired size of its group.
			double minimizedWidth = 10;
			double minimizedHeight = 10;
			double maximizedWidth = 10;
			double maximizedHeight = 10;

			int count = ChildrenCount;
			for (int i = 0; i < count; i++)
			{
				UIElement element = GetChild(i);

				if (GetTileState(element) == TileState.Minimized)
				{
					element.Measure(sizeMin);

					var desiredWidth = element.DesiredSize.Width;
					if (minimizedWidth < desiredWidth)
						minimizedWidth = desiredWidth;

					var desiredHeight = element.DesiredSize.Height;
					if (minimizedHeight < desiredHeight)
						minimizedHeight = desiredHeight;
				}
				else
				{
					element.Measure(sizeMax);

					var desiredWidth = element.DesiredSize.Width;
					if (maximizedWidth < desiredWidth)
						maximizedWidth = desiredWidth;

					double desiredHeight = element.DesiredSize.Height;
					if (maximizedHeight < desiredHeight)
						maximizedHeight = desiredHeight;
				}
			}

			// An absolute strip height overrides the measured minimized height.
			if (MinimizedStripHeight > 1)
				minimizedHeight = MinimizedStripHeight;

			if (IsMinimizedAreaHorizontal())
			{
				_minimizedCellSize = new Size(minimizedWidth, sizeMin.Height);
			}
			else if (IsMinimizedAreaVertical())
			{
				_minimizedCellSize = new Size(sizeMin.Width, minimizedHeight);
			}

			// With unlimited width, the width is built from the content. Example: a maximized
			// width of 400 and a strip fraction of 0.2 give 400 / 0.8 = 500, leaving 100 for the
			// strip.
			if (double.IsInfinity(availableSize.Width))
			{
				if (IsMinimizedAreaHorizontal())
				{
					availableSize.Width = MinimizedTilePaneSizing
						? maximizedWidth * _maximizedTiles.Count
						: System.Math.Max(maximizedWidth * _maximizedTiles.Count, minimizedWidth * _minimizedTiles.Count);
				}
				else if (!double.IsNaN(MinimizedStripWidth))
				{
					if (MinimizedStripWidth > 1)
						availableSize.Width = maximizedWidth + MinimizedStripWidth;
					else
					{
						availableSize.Width = maximizedWidth / (1 - MinimizedStripWidth);
					}
				}
				else //if both size are NaN
				{
					availableSize.Width = _maximizedDesiredSize.Width + _minimizedDesiredSize.Width;
				}

				_minimizedCellSize = new Size(minimizedWidth, minimizedHeight);
			}

			// Same derivation for unlimited height, with the roles of the two strip axes swapped.
			if (double.IsInfinity(availableSize.Height))
			{
				if (IsMinimizedAreaVertical())
				{
					availableSize.Height = MinimizedTilePaneSizing
						? maximizedHeight * _maximizedTiles.Count
						: System.Math.Max(maximizedHeight * _maximizedTiles.Count, minimizedHeight * _minimizedTiles.Count);
				}
				else
				{
					if (!double.IsNaN(MinimizedStripHeight))
					{
						if (MinimizedStripHeight > 1)
							availableSize.Height = maximizedHeight + MinimizedStripHeight;
						else
						{
							availableSize.Height = maximizedHeight / (1 - MinimizedStripHeight);
						}
					}
					else
					{
						availableSize.Height = _maximizedDesiredSize.Height + _minimizedDesiredSize.Height;
					}
				}

				_minimizedCellSize = new Size(minimizedWidth, minimizedHeight);
			}

			return availableSize;
		}
		#endregion MeasureWithSelection

		#region MeasureTiles
		private Size MeasureTiles(Size tileSize, TileState tileState)
		{
			// A floor of 10 keeps the cell size positive when no tile has the requested state.
			double width = 10;
			double height = 10;

			int elements = ChildrenCount;
			for (int i = 0; i < elements; i++)
			{
				UIElement element = GetChild(i);
				var currentTileState = GetTileState(element);


				if (currentTileState == tileState)
				{
					element.Measure(tileSize);
					var desiredWidth = element.DesiredSize.Width;
					if (width < desiredWidth)
						width = desiredWidth;

					var desiredHeight = element.DesiredSize.Height;
					if (height < desiredHeight)
						height = desiredHeight;
				}
			}

			return new Size(width, height);
		}
		#endregion //MeasureTiles

		#region IsMinimizedAreaVertical
		private bool IsMinimizedAreaVertical()
		{
			return MinimizedStripLocation == MinimizedStripLocation.Left || MinimizedStripLocation == MinimizedStripLocation.Right;
		}
		#endregion IsMinimizedAreaVertical

		#region IsMinimizedAreaHorizontal
		private bool IsMinimizedAreaHorizontal()
		{
			return MinimizedStripLocation == MinimizedStripLocation.Top || MinimizedStripLocation == MinimizedStripLocation.Bottom;
		}
		#endregion IsMinimizedAreaHorizontal

		#region ResolveMinimizedSize
		private Size ResolveMinimizedSize(Size finalSize)
		{
			// A value below 1 is a fraction of finalSize. NaN fails both comparisons and stays
			// NaN, which the branches below treat as "size from the desired sizes".
			_minimizedStripHeightResolved = MinimizedStripHeight < 1 ? finalSize.Height * MinimizedStripHeight : MinimizedStripHeight;
			_minimizedStripWidthResolved = MinimizedStripWidth < 1 ? finalSize.Width * MinimizedStripWidth : MinimizedStripWidth;

			/*Set strip width and strip height exactly by desired size if they are not specified.
			 *Strip should be greater or equal to maximized tiles*/
			if (IsMinimizedAreaVertical())
			{
				// A side strip always spans the full height, and only its width is resolved.
				_minimizedStripHeightResolved = finalSize.Height;

				if (double.IsNaN(_minimizedStripWidthResolved))
				{
					var desiredWidthSum = _minimizedDesiredSize.Width + _maximizedDesiredSize.Width;
					// The strip gets its desired width when the content fits. Otherwise it gets a
					// share proportional to the desired widths. If the maximized desired width is
					// 0, the value stays NaN.
					if (double.IsPositiveInfinity(finalSize.Width) || desiredWidthSum <= finalSize.Width)
					{
						_minimizedStripWidthResolved = _minimizedDesiredSize.Width;
					}
					else if (_maximizedDesiredSize.Width > 0)
					{
						//make it proportional
						_minimizedStripWidthResolved = finalSize.Width * _minimizedDesiredSize.Width / desiredWidthSum;
					}
				}
			}

			if (IsMinimizedAreaHorizontal())
			{
				_minimizedStripWidthResolved = finalSize.Width;

				if (double.IsNaN(_minimizedStripHeightResolved))
				{
					var desiredHeightSum = _minimizedDesiredSize.Height + _maximizedDesiredSize.Height;
					if (double.IsPositiveInfinity(finalSize.Height) || desiredHeightSum <= finalSize.Height)
					{
						_minimizedStripHeightResolved = _minimizedDesiredSize.Height;
					}
					else if (_maximizedDesiredSize.Height > 0)
					{
						//make it proportional
						_minimizedStripHeightResolved = finalSize.Height * _minimizedDesiredSize.Height / desiredHeightSum;
					}
				}
			}

			// A strip larger than the panel falls back to a quarter of the width or an eighth of
			// the height.
			if (_minimizedStripWidthResolved > finalSize.Width) _minimizedStripWidthResolved = finalSize.Width / 4;
			if (_minimizedStripHeightResolved > finalSize.Height) _minimizedStripHeightResolved = finalSize.Height / 8;

			return new Size(MinimizedStripWidthResolved, MinimizedStripHeightResolved);
		}
		#endregion ResolveMinimizedSize

		#region CalculateMaximizedTilesPaneSize
		private Size CalculateMaximizedTilesPaneSize(Size finalSize)
		{
			double width = finalSize.Width;
			// Infinite sizes are passed through unchanged, so the maximized area is not reduced by
			// the strip.
			if (!double.IsInfinity(width) && IsMinimizedAreaVertical())
			{
				width = finalSize.Width - MinimizedStripWidthResolved;
			}

			double height = finalSize.Height;
			if (!double.IsInfinity(height) && IsMinimizedAreaHorizontal())
			{
				height = finalSize.Height - MinimizedStripHeightResolved;
			}

			return new Size(width, height);
		}
		#endregion CalculateMaximizedTilesPaneSize

		#region CalculateTiledSize
		private Size CalculateTiledSize(Size cellDesiredSize, Size availableSize)
		{
			/* Short way: do not need calc anything if
			 * there is no elements in the TilePanel
			 * or invalid size
			 */
			if (ChildrenCount == 0 || cellDesiredSize.Width < 1 || cellDesiredSize.Height < 1)
			{
				return cellDesiredSize;
			}

			// int.MaxValue replaces infinity so the column and row division gives a finite count.
			if (double.IsInfinity(availableSize.Width))
				availableSize.Width = int.MaxValue;

			if (double.IsInfinity(availableSize.Height))
				availableSize.Height = int.MaxValue;

			int availableColumns = (int)(availableSize.Width / cellDesiredSize.Width);
			int availableRows = (int)(availableSize.Height / cellDesiredSize.Height);

			if (TilePaneOrdering == Orientation.Vertical)
			{
				// resolve columns
				ColumnsResolved = StripSize > 0 ? StripSize : Math.Min(Math.Max(availableColumns, 1), ChildrenCount);
				RowsResolved = (int)Math.Ceiling(ChildrenCount / (double)ColumnsResolved);
			}
			else
			{
				RowsResolved = StripSize > 0 ? StripSize : Math.Min(Math.Max(availableRows, 1), ChildrenCount);
				ColumnsResolved = (int)Math.Ceiling(ChildrenCount / (double)RowsResolved);
			}

			return new Size(ColumnsResolved * cellDesiredSize.Width, RowsResolved * cellDesiredSize.Height);
		}
		#endregion CalculateTiledSize

		#region ResolveTileStates
		private void ResolveTileStates(TileState keepThisState, TileState otherTilesState)
		{
			int count = ChildrenCount;
			for (int i = 0; i < count; i++)
			{
				UIElement child = GetChild(i);
				var tileState = GetTileState(child);
				// Drag and scroll offsets are cleared on every tile, because the layout is
				// changing.
				SetHorizontalOffset(child, 0);
				SetVerticalOffset(child, 0);

				// The flag makes OnTileStateChanged only update the lists for each change. It is
				// left set here, so the caller has to clear it.
				if (tileState != otherTilesState && tileState != keepThisState)
				{
					// Suspend processing states to avoid recursion
					_ignoreTileStateChange = true;
					SetTileState(child, otherTilesState);

					TileStateChangingEventArgs e = new TileStateChangingEventArgs(child, tileState, otherTilesState);
					RaiseMaximizedStateChanging(e);
				}
			}
		}
		#endregion ResolveTileStates

		#region ResolveSelection
		private void ResolveSelection()
		{
			// The earliest maximized tiles in the list are demoted. Example: 3 maximized with a
			// limit of 1 demote the first two. Each demotion takes the tile out of the list
			// (OnTileStateChanged), so the first entry is always the next one.
			int overflow = _maximizedTiles.Count - MaxMaximizedTiles;
			for (int i = 0; i < overflow; i++)
			{
				_ignoreTileStateChange = true;
				var tile = _maximizedTiles[0];
				SetTileState(tile, TileState.Minimized);
				TileStateChangingEventArgs e = new TileStateChangingEventArgs(tile, TileState.Maximized, TileState.Minimized);
				RaiseMaximizedStateChanging(e);
			}

			_ignoreTileStateChange = false;
		}
		#endregion ResolveSelection

		#region UpdateStateCollections
		/// <summary>
		/// Normal tiles are held in neither list.
		/// </summary>
		private void UpdateStateCollections(UIElement target, TileState oldValue, TileState newValue)
		{
			// Update UIElement collections
			if (oldValue == TileState.Maximized)
				_maximizedTiles.Remove(target);

			else if (oldValue == TileState.Minimized)
				_minimizedTiles.Remove(target);

			if (newValue == TileState.Maximized)
				_maximizedTiles.Add(target);

			if (newValue == TileState.Minimized)
				_minimizedTiles.Add(target);
		}
		#endregion UpdateStateCollections

		#region ReloadStateCollections
		private void ReloadStateCollections()
		{
			_maximizedTiles.Clear();
			_minimizedTiles.Clear();

			int count = ChildrenCount;
			for (int i = 0; i < count; i++)
			{
				UIElement element = GetChild(i);
				TileState tileState = GetTileState(element);

				if (tileState == TileState.Maximized)
					_maximizedTiles.Add(element);
				else if (tileState == TileState.Minimized)
					_minimizedTiles.Add(element);
			}
		}
		#endregion //ReloadStateCollections

		#region GetIndexOfChild

		internal int GetIndexOfChild(UIElement element)
		{
			// Returns -1 for children that are not in Children or are collapsed.
			int indexRaw = Children.IndexOf(element);
			return _children.IndexOf(indexRaw);
		}

		#endregion //GetIndexOfChild

		#region MoveElement
		private void MoveElement(UIElement element, double dx, double dy)
		{
			if (element != null)
			{
				// Any running drag animation permission is switched off while a tile follows the
				// mouse.
				_allowAnimationWhenDrag = false;
				// Ensure that we moving the window from the current position
				double horizontalOffset = GetHorizontalOffset(element);
				double verticalOffset = GetVerticalOffset(element);
				dx += horizontalOffset;
				dy += verticalOffset;

				// Getting a tile which will be replaced in result. 
				int index = FindOverlapingElementIndex();
				UIElement replacementElement = GetChild(index);
				TileDragEventArgs args = new TileDragEventArgs(element, replacementElement, _dropTarget);

				// On re-assign restore zindex of previous drop target
				if (_dropTarget != null)
					Canvas.SetZIndex(_dropTarget, 0);

				_dropTarget = replacementElement;

				// Stick dropped element to the dragging child
				if (_dropTarget != null)
					Canvas.SetZIndex(_dropTarget, 9); // can not use 10 since it reserved for the dragging item

				RaiseTileDrag(args);

				// Cancel change of the drop target if it was canceled
				if (args.CancelTarget && _dropTarget != null)
				{
					// Restore zindex of previous (until called event processing) drop target
					Canvas.SetZIndex(_dropTarget, 0);
					_dropTarget = null;
				}

				// Updating drop offset onside the class
				SetHorizontalOffset(element, dx);
				SetVerticalOffset(element, dy);

				InvalidateArrange();
			}
		}
		#endregion MoveElement

		#region RaiseTileDrag
		private void RaiseTileDrag(TileDragEventArgs tileDragEventArgs)
		{
			if (_tileView != null)
				_tileView.RaiseTileDrag(tileDragEventArgs);
		}
		#endregion RaiseTileDrag

		#region FindOverlapingElementIndex
		/// <summary>
		/// The method finds an element with which the dragged element intersected.
		/// </summary>
		/// <returns>index of the replacementElement or -1 if there is no intersections</returns>
		private int FindOverlapingElementIndex()
		{
			if (_dragIndex < 0)
				return -1;

			IEnumerable<UIElement> children = System.Linq.Enumerable.Cast<UIElement>(Children);
			UIElement dragElement = GetChild(_dragIndex);

			if (children != null)
				foreach (UIElement child in children)
				{
					if (child != dragElement)
					{
						Rect bounds = GetBoundsInPanel(child);
						// The quick bounds test uses the transformed box. The transform offset is
						// then checked again against RenderSize, and a mismatch means no target at
						// all rather than trying further children.
						if (MouseLocation.X >= bounds.Left && MouseLocation.X <= bounds.Right
							&& MouseLocation.Y >= bounds.Top && MouseLocation.Y <= bounds.Bottom)
						{
							int indexOfChild = GetIndexOfChild(child);
							if (indexOfChild >= 0)
							{
								MatrixTransform transform = child.TransformToVisual(this) as MatrixTransform;
								if (transform != null)
								{
									double left = Math.Abs(transform.Matrix.OffsetX - MouseLocation.X);
									double top = Math.Abs(transform.Matrix.OffsetY - MouseLocation.Y);

									double width = child.RenderSize.Width;
									double height = child.RenderSize.Height;

									if (left > width || top > height || left < 0 || top < 0)
										return -1;
								}

								return indexOfChild;
							}
						}
					}
				}

			return -1;
		} 
		#endregion //FindOverlapingElementIndex

		#region GetBoundsInPanel
		private Rect GetBoundsInPanel(UIElement element)
		{
			GeneralTransform transform = element.TransformToVisual(this);
			Rect bounds = new Rect(new Point(), element.RenderSize);
			if (transform != null)
				bounds = transform.TransformBounds(bounds);

			return bounds;
		}
		#endregion GetBoundsInPanel

		#region Swap
		private bool Swap(int firstIndex, int secondIndex)
		{
			// A false return means nothing moved: the indices are equal, negative or beyond the
			// list.
			if (firstIndex == secondIndex || firstIndex < 0 || secondIndex < 0 || firstIndex > _children.Count || secondIndex > _children.Count)
				return false;

			if (TilePaneTransition == TilePaneTransition.Swap)
			{
				SwapChildren(firstIndex, secondIndex);
			}
			else
			{
				int row, col;
				GetRowColFromIndex(firstIndex, out row, out col, false);

				int rowReplacement, colReplacement;
				GetRowColFromIndex(secondIndex, out rowReplacement, out colReplacement, false);

				int deltaOnRow = colReplacement - col;
				int deltaOnCol = rowReplacement - row;
				int startIndex = firstIndex;

				switch (TilePaneTransition)
				{
					case TilePaneTransition.SlideRowColumn:
						//First slide tiles columns then slide ones on row
						if (deltaOnRow != 0)
						{
							// The second slide starts where the first one ends. In vertical
							// ordering a column step is 1 index, in horizontal ordering
							// RowsResolved indices.
							startIndex += TilePaneOrdering == Orientation.Vertical ? deltaOnRow : deltaOnRow * RowsResolved;
						}

						// If either slide would leave the tiles or touch an empty tile, a plain
						// swap is done instead.
						if ((deltaOnRow != 0 && !CanSlideRow(firstIndex, col, colReplacement))
							|| (deltaOnCol != 0 && !CanSlideColumn(startIndex, row, rowReplacement)))
						{
							SwapChildren(firstIndex, secondIndex);
						}
						else
						{
							if (deltaOnRow != 0)
								SlideRow(firstIndex, col, colReplacement);

							if (deltaOnCol != 0)
								SlideColumn(startIndex, row, rowReplacement);
						}
						break;

					case TilePaneTransition.SlideColumnRow:
						//First slide on rows then slide on columns
						if (deltaOnCol != 0)
						{
							// The row step is ColumnsResolved indices in vertical ordering and 1
							// in horizontal ordering.
							startIndex += TilePaneOrdering == Orientation.Vertical ? deltaOnCol * ColumnsResolved : deltaOnCol;
						}

						if ((deltaOnRow != 0 && !CanSlideRow(startIndex, col, colReplacement))
							|| (deltaOnCol != 0 && !CanSlideColumn(firstIndex, row, rowReplacement)))
						{
							SwapChildren(firstIndex, secondIndex);
						}
						else
						{
							if (deltaOnCol != 0)
								SlideColumn(firstIndex, row, rowReplacement);

							if (deltaOnRow != 0)
								SlideRow(startIndex, col, colReplacement);
						}
						break;
				}
			}

			return true;
		}

		#region ShiftChildren & SwapChildren

		private void ShiftChildren(int startIndex, int count, int delta)
		{
			// This rotates count+1 entries spaced delta apart. Example: start 2, count 3, delta 1
			// moves entries 3..5 back by one and the entry from 2 to 5.
			int temp = _children[startIndex];
			for (int i = 0; i < count; i++)
			{
				_children[startIndex] = _children[startIndex + delta];
				startIndex += delta;
			}

			_children[startIndex] = temp;
		}

		private int GetStepByRows(int startRow, int endRow)
		{
			int step;
			if (TilePaneOrdering == Orientation.Vertical)
			{
				step = startRow < endRow ? ColumnsResolved : -ColumnsResolved;
			}
			else
			{
				step = startRow < endRow ? 1 : -1;
			}

			return step;
		}

		private int GetStepByColumns(int startCol, int endCol)
		{
			int step;
			if (TilePaneOrdering == Orientation.Vertical)
			{
				step = startCol < endCol ? 1 : -1;
			}
			else
			{
				step = startCol < endCol ? RowsResolved : -RowsResolved;
			}

			return step;
		}

		private bool CheckShiftBounds(int startIndex, int lastIndex)
		{
			// Both ends must be real positions, and neither end may be an empty tile.
			bool result = startIndex >= 0 && startIndex < _children.Count && lastIndex >= 0 && lastIndex < _children.Count;
			if (result)
			{
				TilePane tilePane = GetChild(startIndex) as TilePane;
				if (tilePane != null && tilePane.IsEmptyTile)
					return false;

				tilePane = GetChild(lastIndex) as TilePane;
				if (tilePane != null && tilePane.IsEmptyTile)
					return false;
			}

			return result;
		}

		private bool CanSlideColumn(int startIndex, int startRow, int endRow)
		{
			int step = GetStepByRows(startRow, endRow);
			int rowsRatio = Math.Abs(endRow - startRow);
			return CheckShiftBounds(startIndex, startIndex + rowsRatio * step);
		}

		private bool CanSlideRow(int startIndex, int startCol, int endCol)
		{
			int step = GetStepByColumns(startCol, endCol);
			int colsRatio = Math.Abs(endCol - startCol);
			return CheckShiftBounds(startIndex, startIndex + colsRatio * step);

		}

		private void SlideColumn(int startIndex, int startRow, int endRow)
		{
			int step = GetStepByRows(startRow, endRow);
			int rowsRatio = Math.Abs(endRow - startRow);
			ShiftChildren(startIndex, rowsRatio, step);
		}

		private void SlideRow(int startIndex, int startCol, int endCol)
		{
			int step = GetStepByColumns(startCol, endCol);
			int colsRatio = Math.Abs(endCol - startCol);
			ShiftChildren(startIndex, colsRatio, step);
		}

		private void SwapChildren(int firstIndex, int secondIndex)
		{
			int temp = _children[firstIndex];
			_children[firstIndex] = _children[secondIndex];
			_children[secondIndex] = temp;
		}
		#endregion //ShiftChildren & SwapChildren

		#endregion Swap

		#region StopMoving
		private void StopMoving(UIElement element)
		{
			_dragIndex = -1;

			if (element != null)
			{
				ResetCurrentPosition(element);
				InvalidateArrange(true);
			}
		}

		#region ResetCurrentPosition

		//Animator uses the "from" value to begin animation, that is why we need explictly set this from value
		private void ResetCurrentPosition(UIElement element)
		{
			// The animation starts from InitialRect, so the dragged offset is folded into it. The
			// tile then animates from where it was dropped, not from its old cell.
			RectangleAnimation animation = this.GetAnimation( element );
			if ( animation != null )
			{
				animation.InitialRect = new Rect( animation.CurrentRect.Left	+ AnimatedPanel.GetHorizontalOffset( element ),
					animation.CurrentRect.Top + AnimatedPanel.GetVerticalOffset( element ),
					animation.CurrentRect.Width,
					animation.CurrentRect.Height);
			}

			SetHorizontalOffset(element, 0);
			SetVerticalOffset(element, 0);
		}
		#endregion ResetCurrentPosition
		#endregion StopMoving

		#region StartMoving
		private void StartMoving(UIElement element)
		{
			// A drag left running is finished before a new one starts.
			if (_dragIndex > -1) // Already were dragged
			{
				StopMoving(element);
			}

			_dragIndex = GetIndexOfChild(element);
			// Z-index 10 keeps the dragged tile above the drop target, which uses 9.
			Canvas.SetZIndex(element, 10);
		} 
		#endregion StartMoving

		#region ChangeMinimizedTilesScrollPostion
		private void ChangeMinimizedTilesScrollPostion(double deltaX, double deltaY, bool isAbsolute)
		{
			int count = ChildrenCount;
			// Absolute mode always writes both axes, so an offset of 0 also clears earlier shifts.
			bool moveX = Math.Abs(deltaX) > 0 || isAbsolute;
			bool moveY = Math.Abs(deltaY) > 0 || isAbsolute;

			for (int i = 0; i < count; i++)
			{
				UIElement element = GetChild(i);
				if (GetTileState(element) == TileState.Minimized)
				{
					if (moveX)
					{
						// Relative mode adds to each tile's current offset. Moving the content up
						// or left needs a negative offset, hence the subtraction.
						double horizontalShift = isAbsolute ? 0 : GetHorizontalOffset(element);
						horizontalShift -= deltaX;
						SetHorizontalOffset(element, horizontalShift);
					}

					if (moveY)
					{
						double verticalShift = isAbsolute ? 0 : GetVerticalOffset(element);
						verticalShift -= deltaY;
						SetVerticalOffset(element, verticalShift);
					}
				}
			}
		}
		#endregion ChangeMinimizedTilesScrollPostion

		#region TilePanel_SizeChanged

		/// <summary>
		/// Invalidates the animations in case when space between tiles is changed (to fit arrangement).
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void TilePanel_SizeChanged(object sender, SizeChangedEventArgs e)
		{
			// The tile view's visual states are refreshed only when the size changes along the
			// strip's length.
			if (_tileView != null && (IsMinimizedAreaHorizontal() && e.NewSize.Width != e.PreviousSize.Width || 
				IsMinimizedAreaVertical() && e.NewSize.Height != e.PreviousSize.Height))
			{
				_tileView.UpdateVisualStates();
			}
		}
		#endregion //TilePanel_SizeChanged

		#endregion Private

		#region ICommandTarget implementation
		object ICommandTarget.GetParameter(CommandSource source)
		{
			return GetParameter(source);
		}

		bool ICommandTarget.SupportsCommand(ICommand command)
		{
			return SupportsCommand(command);
		}

		/// <summary>
		/// Invoked to get parameter of the commands.
		/// </summary>
		/// <param name="source"></param>
		/// <returns></returns>
		protected virtual object GetParameter(CommandSource source)
		{
			// Every TilePanelCommandBase command gets this panel as its parameter.
			if (source.Command is TilePanelCommandBase)
				return this;

			return null;
		}

		/// <summary>
		/// Invoked to determine if specified command supports the XamTileView.
		/// </summary>
		/// <param name="command"></param>
		/// <returns></returns>
		protected virtual bool SupportsCommand(ICommand command)
		{
			return command is TilePanelCommandBase;
		}
		#endregion ICommandTarget implementation
	}
}
