namespace Infragistics.Controls.Lists.Primitives
{
    #region Using

    using System;
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media;
    using System.Windows.Media.Animation;

    #endregion // Using

    /// <summary>
    /// Base class for panels that provide animated transitions when the panel is arranged.
    /// </summary>
    public abstract class AnimatedPanel : Panel
    {
        #region Members

        /// <summary>
        /// Milliseconds; the default AnimationDuration is 600 ms.
        /// </summary>
        internal const int DefaultDuration = 600;
        internal const double DefaultHorizontalOffset = 0;
        internal const double DefaultVerticalOffset = 0;
        internal const double DefaultSpeed = 1;

        #region Public Static

        /// <summary>
        /// Identifies the <see cref="HorizontalOffsetProperty"/> dependency property.
        /// </summary>
        /// <value>The identifier for the <see cref="HorizontalOffset"/> dependency property.</value>
        /// <remarks>
        /// <para class="body">Setting this property to zero ensures that items will be centered horizontally.  A positive value will cause items to appear to the right, and a negative value will cause them to appear to the left.  Default value is 0.</para>
        /// </remarks>
        public static readonly DependencyProperty HorizontalOffsetProperty = DependencyProperty.RegisterAttached(
            "HorizontalOffset", typeof(double), typeof(AnimatedPanel), new PropertyMetadata(DefaultHorizontalOffset));
        
        /// <summary>
        /// Identifies the <see cref="VerticalOffsetProperty"/> dependency property.
        /// </summary>
        /// <value>The identifier for the <see cref="VerticalOffset"/> dependency property.</value>
        /// <remarks>
        /// <para class="body">Setting this property to zero ensures that items will be centered vertically.  A positive value will cause items to appear lower, and a negative value will cause them to appear higher.  Default value is 0.</para>
        /// </remarks>
        public static readonly DependencyProperty VerticalOffsetProperty = DependencyProperty.RegisterAttached(
            "VerticalOffset", typeof(double), typeof(AnimatedPanel), new PropertyMetadata(DefaultVerticalOffset));

        /// <summary>
        /// Identifies the <see cref="AnimationDuration"/> dependency property.
        /// </summary>
        /// <seealso cref="AnimatedPanel.AnimationDurationProperty"/>
        public static readonly DependencyProperty AnimationDurationProperty = DependencyProperty.Register("AnimationDuration", typeof(Duration), typeof(AnimatedPanel), new PropertyMetadata(new Duration(TimeSpan.FromMilliseconds(AnimatedPanel.DefaultDuration)), OnAnimationDurationChanged));
        #endregion Public Static
        #region Member Variables

        
        /// <summary>
        /// Identifies the <see cref="EasingFunction"/> dependency property.
        /// </summary>
        /// <seealso cref="AnimatedPanel.EasingFunctionProperty"/>
        public static readonly DependencyProperty EasingFunctionProperty = DependencyProperty.Register("EasingFunction", typeof(EasingFunctionBase), typeof(AnimatedPanel), new PropertyMetadata(null, OnEasingFunctionChanged));

        private Point _mouseLocation;
        private Point _mouseLocationAbsolute;
        /// <summary>
        /// One animation per child, keyed by the element, created on its first animated arrange and
        /// dropped by ClearChildren, RemoveChild and RemoveChildAt.
        /// </summary>
        private readonly Dictionary<UIElement, RectangleAnimation> _elementAnimations;
        /// <summary>
        /// Counts invalidations since the last LayoutUpdated; InvalidateArrange(bool) does nothing
        /// while it is above zero, and LayoutUpdated resets it.
        /// </summary>
        private int _invalidatedCount;
        internal bool _layoutUpdated = true;
        internal bool _arrangeInProgress;
        private EventHandler<EventArgs> _animationStartedEventHandler;
        private EventHandler<EventArgs> _animationCompletedEventHandler;
        /// <summary>
        /// Raised by RaiseAnimationStarted and lowered by RaiseAnimationCompleted, which never lets
        /// it go below zero; the started event is raised only while it is zero. ResetAnimations
        /// sets it back to zero, since stopped animations never complete.
        /// </summary>
        private int _animationActiveCount;

        #endregion // Member Variables

        #endregion
        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="AnimatedPanel"/> class.
        /// </summary>
        protected AnimatedPanel()
        {
            this._elementAnimations = new Dictionary<UIElement, RectangleAnimation>();
            this.MouseMove += new MouseEventHandler(this.AnimatedPanel_MouseMove);
            this.LayoutUpdated += new EventHandler(this.AnimatedPanel_LayoutUpdated);
        }
        #endregion //Constructor

        #region Dependency Properties

        #region HorizontalOffset
        /// <summary>
        /// Gets the horizontal coordinate offset for the specified element.
        /// </summary>
        /// <param name="element">The element from which to return a value.</param>
        /// <returns>The offset assigned to the element.</returns>
        /// <remarks><para class="body">Setting this property to zero ensures that items will be centered horizontally.  A positive value will cause items to appear to the right, and a negative value will cause them to appear to the left. </para>
        /// </remarks>
        public static double GetHorizontalOffset(UIElement element)
        {
            return (double)element.GetValue(HorizontalOffsetProperty);
        }

        /// <summary>
        /// Sets the horizontal coordinate offset for the specified element.
        /// </summary>
        /// <param name="element">The element on which to set the offset.</param>
        /// <param name="value">The offset value to set.</param>
        /// <remarks><para class="body">Setting this property to zero ensures that items will be centered horizontally.  A positive value will cause items to appear to the right, and a negative value will cause them to appear to the left. </para>
        /// </remarks>
        public static void SetHorizontalOffset(UIElement element, double value)
        {
            element.SetValue(HorizontalOffsetProperty, value);
        }
        #endregion

        #region VerticalOffset
        /// <summary>
        /// Gets the vertical coordinate offset for the specified element.
        /// </summary>
        /// <param name="element">The element from which to return a value.</param>
        /// <returns>The offset assigned to the element.</returns>
        /// <remarks><para class="body">Setting this property to zero ensures that items will be centered vertically.  A positive value will cause items to appear lower, and a negative value will cause them to appear higher. </para>
        /// </remarks>
        public static double GetVerticalOffset(UIElement element)
        {
            return (double)element.GetValue(VerticalOffsetProperty);
        }

        /// <summary>
        /// Sets the vertical coordinate offset for the specified element.
        /// </summary>
        /// <param name="element">The element on which to set the offset.</param>
        /// <param name="value">The offset value to set.</param>
        /// <remarks><para class="body">Setting this property to zero ensures that items will be centered vertically.  A positive value will cause items to appear lower, and a negative value will cause them to appear higher. </para>
        /// </remarks>
        public static void SetVerticalOffset(UIElement element, double value)
        {
            element.SetValue(VerticalOffsetProperty, value);
        }
        #endregion

        #endregion

        #region Properties

        #region Protected

        #region MouseLocation

        /// <summary>
        /// Gets the location of the last MouseMove event relative to the <see cref="AnimatedPanel"/>.
        /// </summary>
        public Point MouseLocation
        {
            get
            {
                return this._mouseLocation;
            }
        }
        #endregion

        #region MouseLocationAbsolute
        /// <summary>
        /// Gets the location of the last MouseMove event in absolute coordinates.
        /// </summary>
        public Point MouseLocationAbsolute
        {
            get
            {
                return this._mouseLocationAbsolute;
            }
        }
        #endregion
       
        #endregion

        #region Public

        #region AnimationDuration

        /// <summary>
        /// A new duration resets every running element animation so later moves use the new value.
        /// </summary>
        private static void OnAnimationDurationChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
        {
            AnimatedPanel panel = target as AnimatedPanel;
            panel?.ResetAnimations();
        }

        /// <summary>
        /// Gets or sets the duration of the animation.
        /// </summary>
        public Duration AnimationDuration
        {
            get
            {
                return (Duration)base.GetValue(AnimatedPanel.AnimationDurationProperty);
            }
            set
            {
                base.SetValue(AnimatedPanel.AnimationDurationProperty, value);
            }
        }

        #endregion
        #region EasingFunction

        private static void OnEasingFunctionChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
        {
            AnimatedPanel panel = target as AnimatedPanel;
            panel?.ResetAnimations();
        }

        /// <summary>
        /// Gets or sets the easing function used by the animation.
        /// </summary>
        public EasingFunctionBase EasingFunction
        {
            get
            {
                return (EasingFunctionBase)base.GetValue(AnimatedPanel.EasingFunctionProperty);
            }
            set
            {
                base.SetValue(AnimatedPanel.EasingFunctionProperty, value);
            }
        }
        #endregion

        #region AnimationStarted
        /// <summary>
        /// Occurs when an animation cycle is started.
        /// </summary>
        public event EventHandler<EventArgs> AnimationStarted
        {
            // Lock-free add: retries the combine until no other thread has replaced the handler
            // between the read and the CompareExchange.
            add 
            {
                EventHandler<EventArgs> expected;
                EventHandler<EventArgs> current = this._animationStartedEventHandler;
                do
                {
                    expected = current;
                    EventHandler<EventArgs> updated = (EventHandler<EventArgs>) Delegate.Combine(expected, value);
                    current = System.Threading.Interlocked.CompareExchange<EventHandler<EventArgs>>(ref this._animationStartedEventHandler, updated, expected);
                }
                while (current != expected);
            }
            // Same retry loop as add, using Delegate.Remove.
            remove 
            {
                EventHandler<EventArgs> expected;
                EventHandler<EventArgs> current = this._animationStartedEventHandler;
                do
                {
                    expected = current;
                    EventHandler<EventArgs> updated = (EventHandler<EventArgs>) Delegate.Remove(expected, value);
                    current = System.Threading.Interlocked.CompareExchange<EventHandler<EventArgs>>(ref this._animationStartedEventHandler, updated, expected);
                }
                while (current != expected);
            }
        }
        /// <summary>
        /// Called when the animation cycle is started.
        /// </summary>
        /// <param name="args">Provides information about the event.</param>
        protected virtual void OnAnimationStarted(EventArgs args)
        {
            if (this._animationStartedEventHandler != null)
            {
                this._animationStartedEventHandler(this, args);
            }
        }

        /// <summary>
        /// The started event is raised only while the active count is zero, so one event covers
        /// overlapping animations.
        /// </summary>
        internal void RaiseAnimationStarted(EventArgs args)
        {
            if (this._animationActiveCount == 0)
            {
                this.OnAnimationStarted(args);
            }
            this._animationActiveCount++;
        }
        #endregion

        #region AnimationCompleted
        /// <summary>
        /// Occurs when an animation cycle is completed.
        /// </summary>
        public event EventHandler<EventArgs> AnimationCompleted
        {
            add
            {
                EventHandler<EventArgs> expected;
                EventHandler<EventArgs> current = this._animationCompletedEventHandler;
                do
                {
                    expected = current;
                    EventHandler<EventArgs> updated = (EventHandler<EventArgs>)Delegate.Combine(expected, value);
                    current = System.Threading.Interlocked.CompareExchange<EventHandler<EventArgs>>(ref this._animationCompletedEventHandler, updated, expected);
                }
                while (current != expected);
            }
            remove
            {
                EventHandler<EventArgs> expected;
                EventHandler<EventArgs> current = this._animationCompletedEventHandler;
                do
                {
                    expected = current;
                    EventHandler<EventArgs> updated = (EventHandler<EventArgs>)Delegate.Remove(expected, value);
                    current = System.Threading.Interlocked.CompareExchange<EventHandler<EventArgs>>(ref this._animationCompletedEventHandler, updated, expected);
                }
                while (current != expected);
            }
        }
        /// <summary>
        /// Called when the an animation cycle is completed.
        /// </summary>
        /// <param name="args">Provides information about the event.</param>
        protected virtual void OnAnimationCompleted(EventArgs args)
        {
            if (this._animationCompletedEventHandler != null)
            {
                this._animationCompletedEventHandler(this, args);
            }
        }

        /// <summary>
        /// The completed event is raised on every call, even when the count is already zero.
        /// </summary>
        internal void RaiseAnimationCompleted(EventArgs args)
        {
            if (this._animationActiveCount > 0)
            {
                this._animationActiveCount--;
            }
            this.OnAnimationCompleted(args);
        }
        #endregion

        #endregion

        #endregion

        #region Event Handlers

        #region OnMouseMove
        /// <summary>
        /// Called when mouse moves over the arranged child items.
        /// </summary>
        /// <param name="sender">The control sending the event.</param>
        /// <param name="e">The event arguments.</param>
        protected virtual void OnMouseMove(object sender, MouseEventArgs e)
        {
            this._mouseLocation = e.GetPosition(this);
            this._mouseLocationAbsolute = e.GetPosition(null);
        }
        #endregion

        #endregion

        #region Methods

        #region Protected Virtual
        /// <summary>
        /// Gets the child element at the specified index.
        /// </summary>
        /// <param name="index">Index of the child to retrieve.</param>
        /// <returns></returns>
        protected internal virtual UIElement GetChild(int index)
        {
            return this.Children[index] ;
        }

        /// <summary>
        /// Returns the child element that contains the specified child element.
        /// </summary>
        /// <param name="subChild"></param>
        /// <returns></returns>
        protected virtual UIElement FindChild(DependencyObject subChild)
        {
            DependencyObject parent = subChild;
            while (parent != null)
            {
                UIElement element = parent as UIElement;
                if (element != null)
                {
                    int index = this.Children.IndexOf(element);
                    if (index >= 0)
                    {
                        return this.Children[index] ;
                    }
                }
                parent = VisualTreeHelper.GetParent(parent);
            }

            return null;
        }

        /// <summary>
        /// Arranges the specified element.
        /// </summary>
        /// <param name="element">Element to arrange</param>
        /// <param name="finalRect">Final rect for the element</param>
        /// <param name="useAnimation">Should animatino be used</param>
        protected virtual void ArrangeChild(UIElement element, Rect finalRect, bool useAnimation)
        {
            if (element  != null)
            {
                RectangleAnimation animation = null;
                double horizontalOffset = GetHorizontalOffset(element);
                double verticalOffset = GetVerticalOffset(element);
                

                finalRect.X += horizontalOffset;
                finalRect.Y += verticalOffset;

                // Without animation, a tracked element with animations active is placed at its
                // animation's target instead, and that rect becomes the start of its next
                // animation.
                if (!useAnimation)
                {
                    if (this._elementAnimations.ContainsKey(element))
                    {
                        animation = this._elementAnimations[element];
                        if (animation != null && this._animationActiveCount > 0)
                        {
                            finalRect = animation.FinalRect;
                            if (animation.IsAnimating)
                            {
                                finalRect.X += horizontalOffset;
                                finalRect.Y += verticalOffset;
                            }
                            animation.InitialRect = finalRect;
                        }
                    }

                    AnimatedPanel.ElementArrange(element, finalRect);
                    
                    return;
                }

                if (this._elementAnimations.ContainsKey(element))
                {
                    animation = this._elementAnimations[element];
                }

                // On the first animated arrange the element is placed directly at finalRect, so
                // later moves animate from there.
                if (animation == null)
                {
                    animation = new RectangleAnimation(this);
                    animation.InitialRect = finalRect;
                    AnimatedPanel.ElementArrange(element, finalRect);
                    this._elementAnimations[element] = animation;
                }

                if (!animation.IsAnimating)
                {
                    // When Animate returns false, the element is placed at finalRect at once.
                    if (!animation.Animate(element, animation.InitialRect, finalRect))
                    {
                        AnimatedPanel.ElementArrange(element, finalRect);
                        return;
                    }
                }
                else
                {
                    // While animating, only a size change of more than 0.1 in width or height
                    // restarts toward the new rect; otherwise the element follows the current
                    // animated rect.
                    if (FinalRectChanged(finalRect, animation.FinalRect) == true)
                    {
                        animation.RestartAnimation(finalRect);
                        return;
                        
                    }
                    AnimatedPanel.ElementArrange(element, animation.CurrentRect);
                }

            }
        }

        /// <summary>
        /// Rects narrower or shorter than 1 are not arranged at all, so the element keeps its
        /// previous arrangement.
        /// </summary>
        internal static void ElementArrange(UIElement element, Rect finalRect)
        {
            if (finalRect.Width >= 1 && finalRect.Height >= 1)
                element.Arrange(finalRect);
        }

        /// <summary>
        /// Compares size only; a change of position alone does not count as a change.
        /// </summary>
        private static bool FinalRectChanged(Rect finalRect, Rect rect)
        {
            return Math.Abs(finalRect.Width - rect.Width) > .1 || Math.Abs(finalRect.Height - rect.Height) > .1;
        }
        #endregion

        #region Internal

        /// <summary>
        /// Clears the animations dictionary.
        /// </summary>
        protected internal void ClearAnimations()
        {
            this.ResetAnimations();
            this._elementAnimations.Clear();
        }

        /// <summary>
        /// Gets the element animation for the specified element or returns null.
        /// </summary>
        /// <param name="element"></param>
        /// <returns></returns>
        protected RectangleAnimation GetAnimation(UIElement element)
        {
            if (!this._elementAnimations.ContainsKey(element))
            {
                return null;
            }

            return this._elementAnimations[element];
        }

        internal bool HasActiveAnimations()
        {
            foreach (RectangleAnimation animation in
                     this._elementAnimations.Values)
            {
                if (animation.IsAnimating)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Resets the element animations.
        /// </summary>
        protected internal void ResetAnimations()
        {
            if (this._elementAnimations != null)
            {
                foreach (RectangleAnimation animation in
                         this._elementAnimations.Values)
                {
                    animation.Reset();
                }
            }
            this._animationActiveCount = 0;
        }

        /// <summary>
        /// Returns the nearest ancestor, or the element itself, of parentType or a subclass;
        /// returns null when none exists.
        /// </summary>
        internal static DependencyObject GetParentOfElement(DependencyObject element, Type parentType)
        {
            while (element != null)
            {
                Type currentType = element.GetType();
                if (currentType == parentType || currentType.IsSubclassOf(parentType))
                {
                    break;
                }

                element = VisualTreeHelper.GetParent(element);
            }
            return element;
        }

        /// <summary>
        /// Checks invalidated count and calls base InvalidateArrange if there is not already an invalidated arrange.
        /// </summary>
        protected internal virtual void InvalidateArrange(bool useAnimations)
        {
            if(this._invalidatedCount > 0)
                return;

            this._invalidatedCount++;
            base.InvalidateArrange();
        }

        /// <summary>
        /// Checks invalidated count and calls base InvalidateMeasure if there is not already an invalidated measure.
        /// </summary>
        protected internal virtual void InvalidateMeasure(bool checkCount)
        {
            if (checkCount && this._invalidatedCount > 0)
                return;

            this._invalidatedCount++;
            base.InvalidateMeasure();
        }

        /// <summary>
        /// Clears all children from the panel and any tracking for them.
        /// </summary>
        protected internal virtual void ClearChildren()
        {
            this._elementAnimations.Clear();
            this.Children.Clear();
        }
        
        /// <summary>
        /// Removes a child from the specified index and removes all tracking for it.
        /// </summary>
        /// <param name="index"></param>
        protected internal virtual void RemoveChildAt(int index)
        {
            // The tracking entry is removed first because the element must still be readable by
            // index to serve as the key.
            this._elementAnimations.Remove(this.Children[index]);
            this.Children.RemoveAt(index);
        }
        
        /// <summary>
        /// Removes a child and removes all tracking for it.
        /// </summary>
        /// <param name="child"></param>
        protected internal virtual void RemoveChild(UIElement child)
        {
            this._elementAnimations.Remove(child);
            this.Children.Remove(child);
        }
        #endregion

        #endregion
        #region // Event Handlers

        #region AnimatedPanel_MouseMove

        private void AnimatedPanel_MouseMove(object sender, MouseEventArgs e)
        {
            // OnMouseMove runs first, so a later value set by an override would be overwritten by
            // the panel-relative position.
            this.OnMouseMove(sender, e);
            this._mouseLocation = e.GetPosition(this);
        }

        #endregion // AnimatedPanel_MouseMove

        #region AnimatedPanel_LayoutUpdated

        private void AnimatedPanel_LayoutUpdated(object sender, EventArgs e)
        {
            this._layoutUpdated = true;
            this._invalidatedCount = 0;
        }

        #endregion

        #endregion

        #region Methods

#pragma warning disable 169
        private void StartAnimations()
        {
            base.ArrangeOverride(new System.Windows.Size(base.ActualWidth, base.ActualHeight));
        }
#pragma warning restore 169

        #endregion
    }
}
