/*
 * Code-behind for the shell layout, whose left and right side columns can be collapsed and
 * expanded. Each toggle button flips LeftExpanded or RightExpanded, and the setter moves the view
 * between the matching visual states and swaps the arrow glyph. Before a collapse it stores the
 * column width and sets the first DoubleAnimation of the collapse and expand storyboards to real
 * pixel widths. When an expand storyboard completes, the stored GridLength is put back on the
 * column. The private width dependency properties turn animated doubles into pixel column widths.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Insurer.Analytics.SharedResources;

namespace Insurer.Analytics.Module.Shell.Views
{
    [TemplateVisualState(Name = "LeftCollapsed", GroupName = "LeftExpandedStateGroup")]
    [TemplateVisualState(Name = "LeftExpanded", GroupName = "LeftExpandedStateGroup")]
    [TemplateVisualState(Name = "RightCollapsed", GroupName = "RightExpandedStateGroup")]
    [TemplateVisualState(Name = "RightExpanded", GroupName = "RightExpandedStateGroup")]
    public partial class ShellView : UserControlBase
    {
        #region Fields (7)

        /// <summary>
        /// Width of each column as it was at the last collapse from a fully expanded state;
        /// restored when an expand storyboard completes, so it can hold a star or auto width, not
        /// only pixels.
        /// </summary>
        private GridLength _leftLastGridLength;
        private GridLength _rightLastGridLength;
        /// <summary>
        /// False from the start of an expand until its storyboard completes. While false, a
        /// collapse does not overwrite the saved width or the expand target, so collapsing at 120
        /// px halfway through an expand toward 250 px still expands back to 250 px later.
        /// </summary>
        private bool _leftFullyExpanded = true;
        private bool _leftExpanded = true;
        private bool _rightFullyExpanded = true;
        private bool _rightExpanded = true;

        #endregion Fields

        #region Properties (5)

        public bool LeftExpanded
        {
            get { return _leftExpanded; }
            set
            {
                _leftExpanded = value;
                if (_leftExpanded)
                {
                    // Cleared until LeftStateExpanded_Completed runs, marking the column as
                    // mid-expand.
                    _leftFullyExpanded = false;
                    VisualStateManager.GoToState(this, this.LeftStateExpanded.Name, true);
                    this.leftToggle.Content= "<";
                }
                else
                {
                    if (_leftFullyExpanded)
                        _leftLastGridLength = leftColumn.Width;

                    // The collapse starts where the column is, and the next expand returns to the
                    // width of the last full expand; for example a 250 px column animates 250 to 0
                    // and later 0 to 250, even when it is collapsed again during an expand.
                    CollapseLeftColumnWidthAnimation.From = leftColumn.ActualWidth;
                    if (_leftFullyExpanded)
                        ExpandLeftColumnWidthAnimation.To = leftColumn.ActualWidth;

                    VisualStateManager.GoToState(this, this.LeftStateCollapsed.Name, true);
                    this.leftToggle.Content= ">";
                }
            }
        }

        /// <summary>
        /// Any animation of this property resizes the left column, because the change callback
        /// writes each new value as a pixel GridLength.
        /// </summary>
        private static readonly DependencyProperty LeftColumnWidthProperty =
                                DependencyProperty.Register("LeftColumnWidth", typeof(double), typeof(ShellView),
                                new PropertyMetadata(LeftColumnWidthChanged));

        private double LeftColumnWidth
        {
            get { return (double)GetValue(LeftColumnWidthProperty); }
            set { SetValue(LeftColumnWidthProperty, value); }
        }

        /// <summary>
        /// Every value becomes an absolute pixel width, so a star width on the column is lost until
        /// the expand-completed handler restores the saved one.
        /// </summary>
        private static void LeftColumnWidthChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as ShellView).leftColumn.Width = new GridLength((double)e.NewValue);
        }

        public bool RightExpanded
        {
            get { return _rightExpanded; }
            set
            {
                _rightExpanded = value;
                if (_rightExpanded)
                {
                    // Cleared until RightStateExpanded_Completed runs, marking the column as
                    // mid-expand.
                    _rightFullyExpanded = false;
                    VisualStateManager.GoToState(this, this.RightStateExpanded.Name, true);
                    this.rightToggle.Content= ">";
                }
                else
                {
                    if (_rightFullyExpanded)
                        _rightLastGridLength = rightColumn.Width;

                    // Pins the collapse to the current rendered width and the expand to the width
                    // of the last full expand, so collapse and expand are symmetrical.
                    CollapseRightColumnWidthAnimation.From = rightColumn.ActualWidth;
                    if (_rightFullyExpanded)
                        ExpandRightColumnWidthAnimation.To = rightColumn.ActualWidth;

                    VisualStateManager.GoToState(this, this.RightStateCollapsed.Name, true);
                    this.rightToggle.Content= "<";
                }
            }
        }

        /// <summary>
        /// Same role as LeftColumnWidthProperty, for the right column.
        /// </summary>
        private static readonly DependencyProperty RightColumnWidthProperty =
                        DependencyProperty.Register("RightColumnWidth", typeof(double), typeof(ShellView),
                        new PropertyMetadata(RightColumnWidthChanged));

        private double RightColumnWidth
        {
            get { return (double)GetValue(RightColumnWidthProperty); }
            set { SetValue(RightColumnWidthProperty, value); }
        }

        private static void RightColumnWidthChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as ShellView).rightColumn.Width = new GridLength((double)e.NewValue);
        }

        #region  Animations (4)

        /// <summary>
        /// Looks up the DoubleAnimation inside the LeftStateExpanded storyboard by walking the
        /// visual state groups on ShellRoot. It relies on the animation being the storyboard's
        /// first child. It returns null if that child is not a DoubleAnimation.
        /// </summary>
        private DoubleAnimation ExpandLeftColumnWidthAnimation
        {
            get
            {
                foreach (VisualStateGroup group in VisualStateManager.GetVisualStateGroups(this.ShellRoot))
                {
                    if (group.Name == this.LeftExpandedStateGroup.Name)
                    {
                        foreach (VisualState state in group.States)
                        {
                            if (state.Name == this.LeftStateExpanded.Name)
                            {
                                return state.Storyboard.Children.First() as DoubleAnimation;
                            }
                        }
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Same lookup as ExpandLeftColumnWidthAnimation, for the LeftStateCollapsed storyboard.
        /// First throws if that storyboard has no children.
        /// </summary>
        private DoubleAnimation CollapseLeftColumnWidthAnimation
        {
            get
            {
                foreach (VisualStateGroup group in VisualStateManager.GetVisualStateGroups(this.ShellRoot))
                {
                    if (group.Name == this.LeftExpandedStateGroup.Name)
                    {
                        foreach (VisualState state in group.States)
                        {
                            if (state.Name == this.LeftStateCollapsed.Name)
                            {
                                return state.Storyboard.Children.First() as DoubleAnimation;
                            }
                        }
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Same lookup, for the RightStateExpanded storyboard in the right group.
        /// </summary>
        private DoubleAnimation ExpandRightColumnWidthAnimation
        {
            get
            {
                foreach (VisualStateGroup group in VisualStateManager.GetVisualStateGroups(this.ShellRoot))
                {
                    if (group.Name == this.RightExpandedStateGroup.Name)
                    {
                        foreach (VisualState state in group.States)
                        {
                            if (state.Name == this.RightStateExpanded.Name)
                            {
                                return state.Storyboard.Children.First() as DoubleAnimation;
                            }
                        }
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Same lookup, for the RightStateCollapsed storyboard in the right group.
        /// </summary>
        private DoubleAnimation CollapseRightColumnWidthAnimation
        {
            get
            {
                foreach (VisualStateGroup group in VisualStateManager.GetVisualStateGroups(this.ShellRoot))
                {
                    if (group.Name == this.RightExpandedStateGroup.Name)
                    {
                        foreach (VisualState state in group.States)
                        {
                            if (state.Name == this.RightStateCollapsed.Name)
                            {
                                return state.Storyboard.Children.First() as DoubleAnimation;
                            }
                        }
                    }
                }
                return null;
            }
        }

        #endregion  Animations
        #endregion Properties

        #region Constructors (1)

        public ShellView()
        {
            InitializeComponent();
        }

        #endregion Constructors

        #region Methods (6)

        // Event Handlers (6)

        private void leftToggle_Click(object sender, RoutedEventArgs e)
        {
            LeftExpanded = !LeftExpanded;
        }

        private void LeftStateExpanded_Completed(object sender, EventArgs e)
        {
            // Replaces the pixel width left by the animation with the saved GridLength, then marks
            // the column fully expanded so the next collapse records its width again.
            this.leftColumn.Width = _leftLastGridLength;
            _leftFullyExpanded = true;
        }

        private void rightToggle_Click(object sender, RoutedEventArgs e)
        {
            RightExpanded = !RightExpanded;
        }

        private void RightStateExpanded_Completed(object sender, EventArgs e)
        {
            // Same restore for the right column.
            this.rightColumn.Width = _rightLastGridLength;
            _rightFullyExpanded = true;
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // Forces a full collection, lets pending finalizers run, then collects again so
            // objects freed by those finalizers are reclaimed too.
            GC.Collect();
            GC.WaitForPendingFinalizers();
            GC.Collect();
        }
        
        #endregion Methods
    }
}
