using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace Infragistics.Controls.Lists.Primitives
{
    /// <summary>
    /// Represents an animation that has a clipping rectangle.
    /// </summary>
    public class RectangleAnimation :
                DependencyObject
    {
        #region Private Members

        private PointAnimation _positionAnimation;
        private DoubleAnimation _widthAnimation;
        private DoubleAnimation _heightAnimation;

        // keep a reference to the animated panel that owns this object
        private readonly AnimatedPanel _animatedPanel;

        #endregion Private Members

        #region Constructor

        /// <summary>
        /// Creates a RectangleAnimation. 
        /// </summary>
        public RectangleAnimation()
        {
            ;
        }

        /// <summary>
        /// Creates a RectangleAnimation for the specified animated panel.
        /// </summary>
        /// <param name="animatedPanel"></param>
        public RectangleAnimation(AnimatedPanel animatedPanel)
        {
            _animatedPanel = animatedPanel;

            if (animatedPanel != null)
            {
                Storyboard = new Storyboard();
                Reset();
            }
        }

        #endregion //Constructor

        #region Public Members

        #region TargetElement

        /// <summary>
        /// Gets the element this animation applies to.
        /// </summary>
        public UIElement TargetElement
        {
            get;
            private set;
        }

        #endregion //TargetElement

        #region IsAnimating

        /// <summary>
        /// Identifies whether the animation is animating.
        /// </summary>
        public bool IsAnimating
        {
            get;
            private set;
        }

        #endregion //IsAnimating

        #region Position


        /// <summary>
        /// Identifies the Position dependency property.
        /// </summary>
        public static readonly DependencyProperty PositionProperty = DependencyProperty.Register("Position",
            typeof(Point),
            typeof(RectangleAnimation), new PropertyMetadata(new Point(0, 0), OnPositionChanged));

        private static void OnPositionChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
        {
            var animation = target as RectangleAnimation;
            if (animation == null)
                return;

            // The backing _rect is updated before notifying, so OnAnimatedPropertyChanged arranges
            // with the new position.
            animation._rect.X = ((Point)e.NewValue).X;
            animation._rect.Y = ((Point)e.NewValue).Y;
            animation.OnAnimatedPropertyChanged(e);
        }

        /// <summary>
        /// Gets/sets where the element should be right now. This is effectively the
        /// properties value during the animation process.
        /// </summary>
        public Point Position
        {
            get
            {
                return (Point)GetValue(PositionProperty);
            }
            set
            {
                SetValue(PositionProperty, value);
            }
        }

        #endregion //Position

        #region Width


        /// <summary>
        /// Identifies the Width dependency property.
        /// </summary>
        public static readonly DependencyProperty WidthProperty = DependencyProperty.Register("Width",
            typeof(double),
            typeof(RectangleAnimation), new PropertyMetadata((double)0, OnWidthChanged));

        private static void OnWidthChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
        {
            var animation = target as RectangleAnimation;
            if (animation == null)
                return;

            // Easing functions can overshoot below zero, so the stored width is clamped at 0 while
            // the property itself may hold a negative value.
            animation._rect.Width = Math.Max((double)e.NewValue, 0);
            animation.OnAnimatedPropertyChanged(e);
        }

        /// <summary>
        /// Gets/sets the width of the element. This is effectively the
        /// properties value during the animation process.
        /// </summary>
        public double Width
        {
            get
            {
                return (double)GetValue(WidthProperty);
            }
            set
            {
                SetValue(WidthProperty, value);
            }
        }

        #endregion //Width

        #region Height


        /// <summary>
        /// Identifies the Height dependency property.
        /// </summary>
        public static readonly DependencyProperty HeightProperty = DependencyProperty.Register("Height",
            typeof(double),
            typeof(RectangleAnimation), new PropertyMetadata((double)0, OnHeightChanged));

        private static void OnHeightChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
        {
            var animation = target as RectangleAnimation;
            if (animation == null)
                return;

            // The stored height is clamped at 0 in the same way as the width.
            animation._rect.Height = Math.Max((double)e.NewValue, 0);
            animation.OnAnimatedPropertyChanged(e);
        }

        /// <summary>
        /// Gets/sets the height of the element. This is effectively the
        /// properties value during the animation process.
        /// </summary>
        public double Height
        {
            get
            {
                return (double)GetValue(HeightProperty);
            }
            set
            {
                SetValue(HeightProperty, value);
            }
        }

        #endregion //Height

        #region CurrentRect

        private Rect _rect;

        /// <summary>
        /// The bounding rectangle of the target
        /// </summary>
        public Rect CurrentRect
        {
            get
            {
                return _rect;
            }
            private set
            {
                // make sure any outstanding value changes get set here
                _rect = value;
                // These setters raise OnAnimatedPropertyChanged three times. When called from
                // Storyboard_Completed, _ignoreChanges keeps them from arranging.
                Position = new Point(value.X, value.Y);
                Width = value.Width;
                Height = value.Height;
            }
        }

        #endregion //CurrentRect

        #region FinalRect

        private Rect _finalRect;

        /// <summary>
        /// Gets the final rect that will be assigned to the element at the end of the animation.
        /// </summary>
        public Rect FinalRect
        {
            get
            {
                return _finalRect;
            }
            private set
            {
                _finalRect = value;
            }
        }

        #endregion //FinalRect

        #region InitialRect

        private Rect _initialRect;

        /// <summary>
        /// Gets/sets the initial rectangle this animation applies to.
        /// </summary>
        public Rect InitialRect
        {
            get { return _initialRect; }
            set { _initialRect = value; }
        }
        #endregion //InitialRect

        #region Storyboard

        /// <summary>
        /// Gets/sets the storyboard that runs this animation.
        /// </summary>
        private Storyboard Storyboard
        {
            get;
            set;
        }


        #endregion //Storyboard	

        #region Animate

        /// <summary>
        /// Starts the animation 
        /// </summary>
        /// <param name="element"></param>
        /// <param name="from"></param>
        /// <param name="to"></param>
        /// <returns>true if animation is started</returns>
        public bool Animate(UIElement element, Rect from, Rect to)
        {
            if (IsAnimating)
                return false;

            TargetElement = element;

            _initialRect = from;
            FinalRect = to;

            _positionAnimation.From = new Point(from.X, from.Y);
            _positionAnimation.To = new Point(to.X, to.Y);
            // These durations are copied from the storyboard before its duration is reassigned
            // below, so each child gets the duration from the previous run. The storyboard's own
            // duration still bounds the run.
            _positionAnimation.Duration = Storyboard.Duration;

            _widthAnimation.From = from.Width;
            _widthAnimation.To = to.Width;
            _widthAnimation.Duration = Storyboard.Duration;

            _heightAnimation.From = from.Height;
            _heightAnimation.To = to.Height;
            _heightAnimation.Duration = Storyboard.Duration;

            // Only the backing field is set here, not the dependency properties. The first
            // animated tick then reports its change against the old property values.
            _rect = from;

            Storyboard.Children.Clear();
            Storyboard.Duration = this._animatedPanel.AnimationDuration;
            Storyboard.Children.Add(_positionAnimation);
            Storyboard.Children.Add(_widthAnimation);
            Storyboard.Children.Add(_heightAnimation);

            _positionAnimation.SpeedRatio = AnimatedPanel.DefaultSpeed;
            _widthAnimation.SpeedRatio = AnimatedPanel.DefaultSpeed;
            _heightAnimation.SpeedRatio = AnimatedPanel.DefaultSpeed;

            // With equal rectangles the storyboard is prepared but never started. IsAnimating
            // stays false and no events are raised.
            if (from.Equals(to))
                return false;				// no effective animation

            // Storyboard_Completed detaches the handler however the animation ends, so each run
            // holds one subscription.
            Storyboard.Completed += this.Storyboard_Completed;

            _ignoreChanges = false;
            // begin the animation
            bool raiseAnimationStarted = !this._animatedPanel.HasActiveAnimations();

            IsAnimating = true;
            Storyboard.Begin();

            if (raiseAnimationStarted)
                this._animatedPanel.RaiseAnimationStarted(EventArgs.Empty);

            return true;
        }
        #endregion //Animate

        #region Reset

        /// <summary>
        /// Resets the animation back to its initial state.
        /// </summary>
        public void Reset()
        {
            // Reset builds new animation objects each time. Stopping first keeps the old
            // storyboard from keeping on driving properties after the animations are swapped.
            if (IsAnimating)
                Storyboard.Stop();

            // Reset reads _animatedPanel without a null check. That is why the constructor calls
            // it only when a panel is given, and the parameterless constructor leaves the
            // animations unset.
            this.Storyboard.Duration = this._animatedPanel.AnimationDuration;
            this._positionAnimation = new PointAnimation() { EasingFunction = this._animatedPanel.EasingFunction };
            Storyboard.SetTarget(_positionAnimation, this);
            Storyboard.SetTargetProperty(_positionAnimation, new PropertyPath("Position"));

            this._heightAnimation = new DoubleAnimation() { EasingFunction = this._animatedPanel.EasingFunction };
            Storyboard.SetTarget(_heightAnimation, this);
            Storyboard.SetTargetProperty(_heightAnimation, new PropertyPath("Height"));

            this._widthAnimation = new DoubleAnimation() { EasingFunction = this._animatedPanel.EasingFunction };
            Storyboard.SetTarget(_widthAnimation, this);
            Storyboard.SetTargetProperty(_widthAnimation, new PropertyPath("Width"));
        }

        #endregion // Reset

        #region OnAnimatedPropertyChanged

        // track the number of changes made so that we can measure/arrange less
        private int _animatedPropertyChangedCount;

        /// <summary>
        /// Called when one of the properties that this animation is affecting have changed.
        /// </summary>
        protected virtual void OnAnimatedPropertyChanged(DependencyPropertyChangedEventArgs eventArgs)
        {
            // The counter is bumped before the small-change filter, so it also counts ticks that
            // arrange nothing; the odd/even test below depends on this running total.
            this._animatedPropertyChangedCount++;
            var maxChange = MaxChange(eventArgs);
            // Changes smaller than 0.05 of a pixel (or of size) are dropped with no arrange at
            // all. For example, a width going from 100.00 to 100.03 does nothing.
            if (maxChange < 0.05)
            {
                return;
            }

            // _ignoreChanges is set by Storyboard_Completed, so the final CurrentRect assignment
            // there does not arrange the element a second time through the property callbacks.
            if (!this._ignoreChanges && this.TargetElement != null)
            {
                var size = this._animatedPanel.DesiredSize;

                // Nothing is arranged until the panel has a positive desired size in both
                // directions.
                if (size.Width > 0.0 && this._animatedPanel.DesiredSize.Height > 0.0)
                {
                    var tile = this.TargetElement as TilePane;

                    // Only every other tick, when the count is odd, invalidates the tile's
                    // arrange, halving that work. The element is still placed at CurrentRect on
                    // every tick that passes the filter.
                    if (tile != null && !tile.IsEmptyTile && this._animatedPropertyChangedCount % 2 == 1)
                    {
                        tile.InvalidateArrange();
                    }

                    AnimatedPanel.ElementArrange(this.TargetElement, this.CurrentRect);
                }
            }
        }

        #endregion //OnAnimatedPropertyChanged	

        #region CompleteAnimation

        internal void CompleteAnimation()
        {
            // This returns while nothing is animating, so the completion path runs here only
            // for a running animation.
            if (!this.IsAnimating)
                return;

            this.Storyboard_Completed(null, null);
        }

        #endregion //CompleteAnimation	

        #region RestartAnimation

        /// <summary>
        /// The animation is completed synchronously, which sets IsAnimating to false so that
        /// Animate below is not rejected. The new run starts from CurrentRect, which is now the old
        /// final rect.
        /// </summary>
        internal void RestartAnimation(Rect finalRect)
        {
            // complete the current animation
            this.Storyboard_Completed(null, null);

            // start it again
            this.Animate(this.TargetElement, this.CurrentRect, finalRect);
        }

        #endregion //RestartAnimation	

        #endregion //Public Members

        #region Private Methods

        #region Storyboard_Completed

        bool _ignoreChanges = false;

        void Storyboard_Completed(object sender, EventArgs e)
        {
            // From here on, property changes caused by stopping the storyboard and by assigning
            // CurrentRect are not re-arranged by OnAnimatedPropertyChanged.
            _ignoreChanges = true;

            IsAnimating = false;

            Storyboard.Completed -= this.Storyboard_Completed;

            // Stopping the storyboard releases its hold on Position, Width and Height, so the
            // local values set through CurrentRect below are the ones that stay.
            Storyboard.Stop();

            // The next animation's initial rect becomes this one's final rect.
            this._initialRect = this._finalRect;

            // measure before arranging so that the spacing takes effect right away
            TargetElement.InvalidateMeasure();
            // The tile is measured at the final size before it is arranged, so its layout matches
            // its end rect.
            TargetElement.Measure(new Size(this.FinalRect.Width, this.FinalRect.Height));
            AnimatedPanel.ElementArrange(this.TargetElement, this.FinalRect);
            CurrentRect = _finalRect;

            // The z-order is reset to 0 once the tile has arrived.
            Canvas.SetZIndex(this.TargetElement, 0);

            // If some other animation is still in progress then we don't want to raise the completed
            // event but instead let the other animation finish.
            if (!this._animatedPanel.HasActiveAnimations())
            {
                this._animatedPanel.UpdateLayout();
                this._animatedPanel.InvalidateArrange(false);
                this._animatedPanel.RaiseAnimationCompleted(EventArgs.Empty);
            }
        }

        #endregion //Storyboard_Completed

        #region MaxChange
        /// <summary>
        /// This returns the largest absolute change on one axis. For example, a position moving
        /// from (10,20) to (13,21.5) gives 3. Properties not listed here give 0, so they are always
        /// below the threshold.
        /// </summary>
        static double MaxChange(DependencyPropertyChangedEventArgs e)
        {
            if (e.Property == RectangleAnimation.HeightProperty ||
                e.Property == RectangleAnimation.WidthProperty)
                return MaxDelta((double)e.NewValue, (double)e.OldValue);

            if (e.Property == RectangleAnimation.PositionProperty)
                return MaxDelta((Point)e.NewValue, (Point)e.OldValue);

            return 0;
        }

        private static double MaxDelta(double d1, double d2)
        {
            return Math.Abs(d1 - d2);
        }

        private static double MaxDelta(Point p1, Point p2)
        {
            double xDelta = p1.X - p2.X;
            double yDelta = p1.Y - p2.Y;

            return Math.Max(Math.Abs(xDelta), Math.Abs(yDelta));
        }

        #endregion //MaxChange

        #endregion //Private Methods
    }
}
