using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.ComponentModel;
using Infragistics;
using Infragistics.Controls.Lists.Primitives;
using Infragistics.AutomationPeers;
using System.Windows.Automation.Peers;
using Infragistics.Collections;

namespace Infragistics.Controls.Lists
{
	/// <summary>
	/// Represents the individual interactive element of a <see cref="XamTileView"/> control.
	/// </summary>
	[TemplatePart(Name = "MaximizedStateToggleButton", Type = typeof(ToggleButton))]
	[TemplatePart(Name = "DropIndicator", Type = typeof(DropIndicator))]
	[TemplateVisualState(GroupName = "TileItemStates", Name = "ItemTile")]
	[TemplateVisualState(GroupName = "TileItemStates", Name = "EmptyTile")]
	[TemplateVisualState(GroupName = "TileStates", Name = "Maximized")]
	[TemplateVisualState(GroupName = "TileStates", Name = "Normal")]
	[TemplateVisualState(GroupName = "TileStates", Name = "Minimized")]
	[TemplateVisualState(GroupName = "TileDragStates", Name = "Dragging")]
	[TemplateVisualState(GroupName = "TileDragStates", Name = "DropTarget")]
	[TemplateVisualState(GroupName = "TileDragStates", Name = "NoDrag")]
	[TemplateVisualState(GroupName = "CommonStates", Name = "Common")]
	[TemplateVisualState(GroupName = "CommonStates", Name = "MouseOver")]
	public class TilePane : ContentControl, ICommandTarget, IKeyedItem, INotifyPropertyChanged
	{
		#region Constructor
		/// <summary>
		/// Initializes a new instance of the <see cref="TilePane"/> class.
		/// </summary>
		public TilePane()
		{
			// int.MaxValue stands until an index is assigned, so a pane with no assigned index
			// sorts after every pane that has one.
			this.InitialIndex = int.MaxValue;
			this.DefaultStyleKey = typeof(TilePane);
			// The visual state is applied again on Loaded because a TileState set before the
			// template existed had no states to go to.
			this.Loaded += new RoutedEventHandler(TilePane_Loaded);
			// LayoutUpdated resets the arrange counter that ArrangeOverride uses to detect
			// repeated arrange passes.
			this.LayoutUpdated += new EventHandler(TilePane_LayoutUpdated);
			// Unloaded looks up the parent panel again, so a pane taken out of its panel drops
			// its handlers on that panel and its tile view.
			this.Unloaded += new RoutedEventHandler(TilePane_Unloaded);
		}
		#endregion Constructor

		#region Props
		/// <summary>
		/// Identifies the <see cref="Header"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty HeaderProperty = DependencyProperty.Register(
			"Header", typeof(object), typeof(TilePane),
			null);

		/// <summary>
		/// Identifies the <see cref="HeaderTemplate"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty HeaderTemplateProperty = DependencyProperty.Register(
			"HeaderTemplate", typeof(DataTemplate), typeof(TilePane),
			null);

		string _key = null;

		/// <summary>
		/// Gets or sets the value that identifies the <see cref="TilePane"/> in the <see cref="TilePaneCollection"/>.
		/// </summary>
		public string Key
		{
			get
			{
				return _key;
			}
			set
			{
				if (_key != value)
				{
					_key = value;
					this.OnPropertyChanged("Key");
				}
			}
		}

		/// <summary>
		/// Identifies the <see cref="TileState"/> dependency property.
		/// </summary>
		public readonly static DependencyProperty TileStateProperty = DependencyProperty.Register(
			"TileState", typeof(TileState), typeof(TilePane),
			new PropertyMetadata(TileState.Normal, new PropertyChangedCallback(OnTileStateChanged)));

		private static void OnTileStateChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
		{
			TilePane tilePane = target as TilePane;
			if (tilePane != null)
			{
				// The pane's own visual state is updated first, then the same state is copied to
				// the TilePanel attached property so the panel lays the tile out to match.
				tilePane.ChangeTileState((TileState)e.NewValue);
				TilePanel.SetTileState(tilePane, (TileState)e.NewValue);
			}
		}

		/// <summary>
		/// Identifies the <see cref="DropIndicatorStyle"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty DropIndicatorStyleProperty = DependencyProperty.Register(
			"DropIndicatorStyle", typeof(Style), typeof(TilePane),
			null);

		bool _isEmpty = false;
		object _data = null;

		/// <summary>
		/// Gets the data item represented by the <see cref="TilePane"/>.
		/// </summary>
		public object Data
		{
			get
			{
				return _data;
			}
			internal set
			{
				_data = value;
				this.OnPropertyChanged("Data");
			}
		}

		/// <summary>
		/// Gets a value indicating whether the <see cref="TilePane"/> is an empty tile.
		/// </summary>
		public bool IsEmptyTile
		{
			get
			{
				return _isEmpty;
			}
			internal set
			{
				if (_isEmpty != value)
				{
					_isEmpty = value;
					this.OnPropertyChanged("IsEmptyTile");
				}
				
				// The visual state is applied even when the value is unchanged, so setting it
				// again after the template is applied still lands in EmptyTile or ItemTile.
				if (_isEmpty)
					GoToState("EmptyTile");
				else
					GoToState("ItemTile");
			}
		}

		internal int InitialIndex
		{
			get;
			set;
		}

		internal readonly static DependencyProperty TilePaneVisibilityProperty = DependencyProperty.Register(
			"TilePaneVisibility", typeof(Visibility), typeof(TilePane),
			new PropertyMetadata(new PropertyChangedCallback(OnTilePaneVisibilityChanged)));

		private static void OnTilePaneVisibilityChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
		{
			TilePane tilePane = target as TilePane;
			if (tilePane != null)
			{
				// Raised as "Visibility" so listeners such as the owning collection react to the
				// internal visibility without a public property of that name.
				tilePane.OnPropertyChanged("Visibility");
			}
		}

		internal Visibility TilePaneVisibility
		{
			get
			{
				return (Visibility)this.GetValue(TilePaneVisibilityProperty);
			}
			set
			{
				this.SetValue(TilePaneVisibilityProperty, value);
			}
		}

		internal bool IsDefaultContainer
		{
			get;
			set;
		}

		#endregion Props

		#region Methods

		/// <summary>
		/// Shows the indicator on the edge of this tile where the dragged tile would slide in; a
		/// swap or no position hides nothing and shows nothing.
		/// </summary>
		void ShowDropIndicator()
		{
			DropIndicator dropIndicator = this.GetTemplateChild("DropIndicator") as DropIndicator;
			if (dropIndicator != null)
			{
				// The parent panel is looked up again because the pane may have been reparented
				// since the last drag event.
				this.UpdateParentPanel();
				DropIndicatorPosition dropIndicatorPosition = DropIndicatorPosition.None;
				if (_parentPanel != null)
				{
					dropIndicatorPosition = _parentPanel.GetNextPosition(this);
				}

				dropIndicator.Style = this.DropIndicatorStyle;

				double left = 0;
				double top = 0;

				switch (dropIndicatorPosition)
				{
					case DropIndicatorPosition.None:
					case DropIndicatorPosition.SwapCenter:
						// Returning here skips the transform, so a swap leaves the indicator
						// collapsed as HideDropIndicator left it.
						return;
					case DropIndicatorPosition.SlideLeft:
						dropIndicator.Visibility = Visibility.Visible;
						// UpdateLayout is needed before reading ActualWidth, because a collapsed
						// indicator reports zero size.
						dropIndicator.UpdateLayout();
						VisualStateManager.GoToState(dropIndicator, "Vertical", false);
						// The indicator is centred on the outer edge of the margin; with a left
						// margin of 5 and an indicator 10 wide, X is -5 - 5 = -10.
						left = -this.Margin.Left - (dropIndicator.ActualWidth / 2);
						break;
					case DropIndicatorPosition.SlideRight:
						dropIndicator.Visibility = Visibility.Visible;
						dropIndicator.UpdateLayout();
						VisualStateManager.GoToState(dropIndicator, "Vertical", true);
						// With ActualWidth 200, right margin 5 and indicator width 10, X is 200 +
						// 5 - 5 = 200.
						left = this.ActualWidth + this.Margin.Right - (dropIndicator.ActualWidth / 2);
						break;
					case DropIndicatorPosition.SlideTop:
						dropIndicator.Visibility = Visibility.Visible;
						dropIndicator.UpdateLayout();
						VisualStateManager.GoToState(dropIndicator, "Horizontal", true);
						top = -this.Margin.Top - (dropIndicator.ActualHeight / 2);
						break;
					case DropIndicatorPosition.SlideBottom:
						dropIndicator.Visibility = Visibility.Visible;
						dropIndicator.UpdateLayout();
						VisualStateManager.GoToState(dropIndicator, "Horizontal", true);
						// The indicator is centred on the outer edge of the bottom margin.
						top = this.ActualHeight + this.Margin.Bottom - (dropIndicator.ActualHeight / 2);
						break;
				}

				TranslateTransform tt = new TranslateTransform();
				tt.X = left;
				tt.Y = top;
				dropIndicator.RenderTransform = tt;


			}
		}

		void HideDropIndicator()
		{
			DropIndicator dropIndicator = this.GetTemplateChild("DropIndicator") as DropIndicator;
			if (dropIndicator != null)
			{
				dropIndicator.Visibility = System.Windows.Visibility.Collapsed;
			}
		}

		/// <summary>
		/// Every state change outside DropTarget collapses the drop indicator, so leaving
		/// DropTarget through any group hides it.
		/// </summary>
		private bool GoToState(string stateName)
		{
			if (stateName == "DropTarget")
			{
				this.ShowDropIndicator();
			}
			else
			{
				this.HideDropIndicator();
			}

			return VisualStateManager.GoToState(this, stateName, true);
		}

		/// <summary>
		/// Maps the tile state enumeration to the matching visual state name; any other value
		/// changes nothing and returns false.
		/// </summary>
		internal bool GoToState(TileState tileState)
		{
			string newState = null;
			switch (tileState)
			{
				case TileState.Normal:
					newState = "Normal";
					break;
				case TileState.Minimized:
					newState = "Minimized";
					break;
				case TileState.Maximized:
					newState = "Maximized";
					break;
				default:
					return false;
			}

			return this.GoToState(newState);

		}

		private void ChangeTileState(TileState tileState)
		{
			this.GoToState(tileState);
		}

		private void TilePane_Loaded(object sender, RoutedEventArgs e)
		{
			this.GoToState(TilePanel.GetTileState(this));
		}

		private void TilePane_Unloaded(object sender, RoutedEventArgs e)
		{
			this.UpdateParentPanel();
		}

		#endregion Methods

		#region Overrides

		/// <summary>
		/// Called after the control template has been applied (to the visual tree in the application). Builds the visual elements from the template for the control.
		/// </summary>
		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();
			_contentPresenter = this.GetTemplateChild("contentContentPresenter") as ContentPresenter;

			if (_contentPresenter != null)
			{
				// The presenter's declared size is saved so it can be restored after panel
				// animations, which pin it to explicit values.
				_cpHeight = _contentPresenter.Height;
				_cpWidth = _contentPresenter.Width;
			}

			//apply template states
			if (_isEmpty)
				this.GoToState("EmptyTile");
			else
				this.GoToState("ItemTile");
		}

		int _layoutNotUpdatedCount = 0;
		TilePanel _parentPanel = null;
		double _cpWidth;
		double _cpHeight;
		ContentPresenter _contentPresenter;

		/// <summary>
		/// Returns class-specific implementations of <see cref="AutomationPeer"/> to enable automation of controls.
		/// </summary>
		/// <returns>
		/// An <see cref="AutomationPeer"/> derived class to represent the control.
		/// </returns>
		protected override AutomationPeer OnCreateAutomationPeer()
		{
			return new TilePaneAutomationPeer(this);
		}

		/// <summary>
		/// Called when <see cref="E:System.Windows.UIElement.MouseLeftButtonDown" /> occurs.
		/// </summary>
		/// <param name="e">The data for the event.</param>
		protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
		{
			base.OnMouseLeftButtonDown(e);
			// Dragging starts only for an enabled, normal-state tile whose press was not handled
			// by its content.
			if (e.Handled == false && this.IsEnabled && this.TileState == TileState.Normal)
			{
				if (_contentPresenter != null)
				{
					try
					{
						Point relativePoint = e.GetPosition(_contentPresenter);
						// A press strictly inside the content area is left to the content; only
						// presses on the header or border begin a drag.
						if ((relativePoint.Y < _contentPresenter.ActualHeight) && 
							(relativePoint.Y > 0) && (relativePoint.X > 0) &&
							(relativePoint.X < _contentPresenter.ActualWidth))
						{
							return;
						}
					}
					catch
					{ }
				}


				e.Handled = true;
				this.CaptureMouse();

				// If StartDrag throws, the finally block cancels the drag so the panel is not left
				// in a half-started drag.
				bool cancel = true;

				try
				{
					StartDrag();
					cancel = false;
				}
				finally
				{
					if (cancel)
						this.StopDrag(true);
				}
				
			}
		}

		private void StopDrag(bool cancel)
		{
			TilePanel.StopDrag(this, cancel);
			GoToState("NoDrag");
		}

		private void StartDrag()
		{
			// Empty tiles never start a drag.
			if (this.IsEmptyTile)
				return;

			this.UpdateParentPanel();

			if (_parentPanel != null)
			{
				this.Focus();
				TilePanel.StartDrag(this);
				GoToState("Dragging");
			}
		}

		private TilePanel GetParentPanel()
		{
			// The logical parent is tried first, then the visual parent, since a pane hosted by an
			// items presenter has no logical TilePanel parent.
			TilePanel panel = this.Parent as TilePanel;

			if (panel == null)
			{
				panel = VisualTreeHelper.GetParent(this) as TilePanel;
			}

			return panel;
		}

		private void UpdateParentPanel()
		{
			TilePanel newPanel = GetParentPanel();

			// Handlers are moved only when the parent changes, so repeated calls do not subscribe
			// twice.
			if (_parentPanel != newPanel)
			{
				if (_parentPanel != null)
				{
					if (_parentPanel.TileView != null)
					{
						_parentPanel.TileView.TileDrag -= new EventHandler<TileDragEventArgs>(ParentPanel_TileDrag);
						_parentPanel.TileView.TileDragCompleted -= new EventHandler<TileDragCompletedEventArgs>(ParentPanel_TileDragCompleted);
					}

					_parentPanel.AnimationCompleted -= new EventHandler<EventArgs>(ParentPanel_AnimationCompleted);
				}

				_parentPanel = newPanel;

				if (_parentPanel != null)
				{
					if (_parentPanel.TileView != null)
					{
						_parentPanel.TileView.TileDrag += new EventHandler<TileDragEventArgs>(ParentPanel_TileDrag);
						_parentPanel.TileView.TileDragCompleted += new EventHandler<TileDragCompletedEventArgs>(ParentPanel_TileDragCompleted);
					}

					_parentPanel.AnimationCompleted += new EventHandler<EventArgs>(ParentPanel_AnimationCompleted);
				}
			}
		}

		void ParentPanel_TileDragCompleted(object sender, TileDragCompletedEventArgs e)
		{
			TilePane targetTile = e.TargetElement as TilePane;
			if (targetTile != null)
				targetTile.GoToState("NoDrag");

			TilePane dragTile = e.DragElement as TilePane;
			if (dragTile != null)
				dragTile.GoToState("NoDrag");
		}

		void ParentPanel_TileDrag(object sender, TileDragEventArgs e)
		{
			TilePane targetTile = e.TargetElement as TilePane;
			TilePane previousTile = e.PreviousTarget as TilePane;

			if (previousTile != null)
			{
				previousTile.GoToState("NoDrag");
			}

			if (targetTile != null)
			{
				// An empty tile can never be a drop target; the cancel flag is forced so the drag
				// source sees it too.
				if (targetTile.IsEmptyTile)
					e.CancelTarget = true;
				
				if (e.CancelTarget)
				{
					targetTile.GoToState("NoDrag");
				}
				else
				{
					targetTile.GoToState("DropTarget");
				}
			}

			TilePane dragTile = e.DragElement as TilePane;
			if (dragTile != null)
			{
				dragTile.GoToState("Dragging");
			}
		}

		/// <summary>
		/// Called when <see cref="E:System.Windows.UIElement.MouseEnter" /> occurs.
		/// </summary>
		/// <param name="e">The data for the event.</param>
		protected override void OnMouseEnter(MouseEventArgs e)
		{
			base.OnMouseEnter(e);
			GoToState("MouseOver");
		}

		/// <summary>
		/// Called when <see cref="E:System.Windows.UIElement.MouseLeave"/> occurs.
		/// </summary>
		/// <param name="e">The data for the event.</param>
		protected override void OnMouseLeave(MouseEventArgs e)
		{
			base.OnMouseLeave(e);
			GoToState("Common");
			// Leaving the tile also clears any drag visual state on this pane.
			GoToState("NoDrag");
		}

		/// <summary>
		/// Called when <see cref="E:System.Windows.UIElement.MouseLeftButtonUp" /> occurs.
		/// </summary>
		/// <param name="e">The data for the event.</param>
		protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
		{
			base.OnMouseLeftButtonUp(e);
			this.EndDrag(false);
		}

		/// <summary>
		/// Called before the KeyDown event occurs.
		/// </summary>
		/// <param name="e">The data for the event.</param>
		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown(e);
			if (e.Key == System.Windows.Input.Key.Escape)
			{
				//cancel drag with neutral position.
				StopDrag(true);
			}
		}

		void ParentPanel_AnimationCompleted(object sender, EventArgs e)
		{
			if (_contentPresenter != null)
			{
				// After a panel animation the presenter goes back to its saved size, undoing the
				// fixed size set in ArrangeOverride.
				_contentPresenter.Width = _cpWidth;
				_contentPresenter.Height = _cpHeight;
			}
		}

		/// <summary>
		/// Called when the value of the <see cref="P:System.Windows.FrameworkElement.Width"/> property changes.
		/// </summary>
		/// <param name="finalSize">The new size the control should try to assume.</param>
		/// <returns>The size the control should occupy after measurement.</returns>
		protected override Size ArrangeOverride(Size finalSize)
		{
			if (_contentPresenter != null)
			{
				this.UpdateParentPanel();
				if (_parentPanel != null)
				{
					//increment layout count (gets reset each time LayoutUpdated occurs)
					_layoutNotUpdatedCount++;

					int childCount = _parentPanel.Children.Count;
					// After more unsettled passes than the panel has children, the presenter is
					// fixed to its actual size; with 4 children, at pass 5 if a size is NaN, and
					// past pass 16 even if both are set.
					if (_layoutNotUpdatedCount > childCount)
					{
						//the content may be a UserControl that has defined a value for height/width, so these values are not always set

						//if width or height are NaN, assume we need to set height/width
						if (Double.IsNaN(_contentPresenter.Width) ||
							Double.IsNaN(_contentPresenter.Height) ||
							(_layoutNotUpdatedCount > childCount * childCount))
						{
							_contentPresenter.Height = _contentPresenter.ActualHeight;
							_contentPresenter.Width = _contentPresenter.ActualWidth;
						}
						
					}
				}
			}

			return base.ArrangeOverride(finalSize);
		}

		void TilePane_LayoutUpdated(object sender, EventArgs e)
		{
			_layoutNotUpdatedCount = 0;
		}

		#endregion Overrides

		#region Header
		/// <summary>
		/// Gets or sets the content of the <see cref="TilePane"/> header.
		/// </summary>
		public object Header
		{
			get
			{
				return this.GetValue(HeaderProperty);
			}
			set
			{
				this.SetValue(HeaderProperty, value);
			}
		}
		#endregion

		#region HeaderTemplate
		/// <summary>
		/// Gets or sets the data template used to display the content of the <see cref="TilePane"/> header.
		/// </summary>
		public DataTemplate HeaderTemplate
		{
			get
			{
				return (DataTemplate)this.GetValue(HeaderTemplateProperty);
			}
			set
			{
				this.SetValue(HeaderTemplateProperty, value);
			}
		}
		#endregion

		#region TileState
		/// <summary>
		/// Gets or sets the current display state of the <see cref="TilePane"/>.
		/// </summary>
		public TileState TileState
		{
			get
			{
				return (TileState)this.GetValue(TileStateProperty);
			}
			set
			{
				this.SetValue(TileStateProperty, value);
			}
		}
		#endregion

		#region DropIndicatorStyle

		/// <summary>
		/// Gets or sets the Style used to display the drop indicator when the <see cref="TilePane"/> is being dragged between the panels.
		/// </summary>
		public Style DropIndicatorStyle
		{
			get
			{
				return (Style)this.GetValue(DropIndicatorStyleProperty);
			}
			set
			{
				this.SetValue(DropIndicatorStyleProperty, value);
			}
		}
		#endregion

		#region ICommandTarget Members
		bool ICommandTarget.SupportsCommand(ICommand command)
		{
			return this.SupportsCommand(command);
		}
		/// <summary>
		/// Returns a value indicating whether the <see cref="TilePane"/> supports the specified command.
		/// </summary>
		/// <param name="command">The command to check.</param>
		/// <returns>true if the command is supported; otherwise, false.</returns>
		protected virtual bool SupportsCommand(ICommand command)
		{
			if (command is TilePaneCommandBase)
				return true;
			return false;
		}

		object ICommandTarget.GetParameter(CommandSource source)
		{
			return GetParameter(source);
		}
		/// <summary>
		/// Returns the parameter passed to a command invoked by the specified source.
		/// </summary>
		/// <param name="source">The source of the command.</param>
		/// <returns>The <see cref="TilePane"/> for tile pane commands; otherwise, null.</returns>
		protected virtual object GetParameter(CommandSource source)
		{
			if (source.Command is TilePaneCommandBase)
				return this;
			return null;
		}
		#endregion

		/// <summary>
		/// Occurs when a property value changes.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Called when a property value changes.
		/// </summary>
		/// <param name="propertyName">The name of the property that caused the event to occur.</param>
		protected virtual void OnPropertyChanged(string propertyName)
		{
			if (this.PropertyChanged != null)
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
		}

		void EndDrag(bool cancel)
		{
			// The panel's drag is ended before capture is released, because releasing capture
			// raises LostMouseCapture, which calls EndDrag again as a cancel.
			StopDrag(cancel);
			GoToState("Common");
			this.ReleaseMouseCapture();
			GoToState("MouseOver");
		}

		/// <summary>
		/// Called when <see cref="E:System.Windows.FrameworkElement.LostMouseCapture"/> occurs.
		/// </summary>
		/// <param name="e">The data for the event.</param>
		protected override void OnLostMouseCapture(MouseEventArgs e)
		{
			// Losing capture mid-drag, for example to another window, ends the drag as cancelled.
			EndDrag(true);
			base.OnLostMouseCapture(e);
		}
	}
}
