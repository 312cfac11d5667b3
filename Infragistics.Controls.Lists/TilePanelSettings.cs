using System;
using System.Windows;
using System.Windows.Controls;
using Infragistics.Controls.Lists.Primitives;
using System.Windows.Media.Animation;

namespace Infragistics.Controls.Lists
{
    /// <summary>
    /// represent panel properties which sharing with elements
    /// </summary>
    public class TilePanelSettings : SettingsBase
    {
        #region Members
        /// <summary>
        /// Identifies the <see cref="AllowAnimation"/> dependency property.
        /// </summary>
        /// <value>Identifies the <see cref="AllowAnimation"/> dependency property.</value>
        /// <remarks>
        /// <para class="body">
        /// <b>About Dependency Properties: </b>Dependency Properties are a special type of 
        /// property that automatically implements change notification and other features of
        /// the DependencyObject class. In order to achieve this, properties which are Dependency 
        /// Properties are not backed by a typical CLR property as regular properties are. Instead they
        /// are exposed via a separate set of methods and are registered with the element system as a
        /// part of their declaration. The identifier for such a property indentifies the
        /// registered property instance.
        /// </para>
        /// </remarks>
        public static readonly DependencyProperty AllowAnimationProperty = DependencyProperty.Register(
                    "AllowAnimation",
                    typeof(bool),
                    typeof(TilePanelSettings),
                    new PropertyMetadata(true, OnAllowAnimationChanged)
        );

        /// <summary>
        /// Identifies the <see cref="TilePaneTransition"/> dependency property.
        /// </summary>
        /// <value>Identifies the <see cref="TilePaneTransition"/> dependency property.</value>
        /// <remarks>
        /// <para class="body">
        /// <b>About Dependency Properties: </b>Dependency Properties are a special type of 
        /// property that automatically implements change notification and other features of
        /// the DependencyObject class. In order to achieve this, properties which are Dependency 
        /// Properties are not backed by a typical CLR property as regular properties are. Instead they
        /// are exposed via a separate set of methods and are registered with the element system as a
        /// part of their declaration. The identifier for such a property indentifies the
        /// registered property instance.
        /// </para>
        /// </remarks>
        public static readonly DependencyProperty TilePaneTransitionProperty = DependencyProperty.Register(
                    "TilePaneTransition",
                    typeof(TilePaneTransition),
                    typeof(TilePanelSettings),
                    new PropertyMetadata(TilePaneTransition.Swap, OnTilePaneTransitionChanged)
        );

        /// <summary>
        /// Identifies the <see cref="AnimationDuration"/> dependency property.
        /// </summary>
        /// <value>Identifies the <see cref="AnimationDuration"/> dependency property.</value>
        /// <remarks>
        /// <para class="body">
        /// <b>About Dependency Properties: </b>Dependency Properties are a special type of 
        /// property that automatically implements change notification and other features of
        /// the DependencyObject class. In order to achieve this, properties which are Dependency 
        /// Properties are not backed by a typical CLR property as regular properties are. Instead they
        /// are exposed via a separate set of methods and are registered with the element system as a
        /// part of their declaration. The identifier for such a property indentifies the
        /// registered property instance.
        /// </para>
        /// </remarks>
        public static readonly DependencyProperty AnimationDurationProperty = DependencyProperty.Register(
                    "AnimationDuration",
                    typeof(Duration),
                    typeof(TilePanelSettings),
                    new PropertyMetadata(new Duration(TimeSpan.FromMilliseconds(AnimatedPanel.DefaultDuration)), OnAnimationDurationChanged)
        );

        /// <summary>
        /// Identifies the <see cref="EasingFunction"/> dependency property.
        /// </summary>
        /// <value>Identifies the <see cref="EasingFunction"/> dependency property.</value>
        /// <remarks>
        /// <para class="body">
        /// <b>About Dependency Properties: </b>Dependency Properties are a special type of 
        /// property that automatically implements change notification and other features of
        /// the DependencyObject class. In order to achieve this, properties which are Dependency 
        /// Properties are not backed by a typical CLR property as regular properties are. Instead they
        /// are exposed via a separate set of methods and are registered with the element system as a
        /// part of their declaration. The identifier for such a property indentifies the
        /// registered property instance.
        /// </para>
        /// </remarks>
        public static readonly DependencyProperty EasingFunctionProperty = DependencyProperty.Register(
                    "EasingFunction",
                    typeof(EasingFunctionBase),
                    typeof(TilePanelSettings),
                    new PropertyMetadata(new CubicEase { EasingMode = EasingMode.EaseInOut }, OnEasingFunctionChanged)
        );

        /// <summary>
        /// Identifies the <see cref="TilePaneSizing"/> dependency property.
        /// </summary>
        /// <value>Identifies the <see cref="TilePaneSizing"/> dependency property.</value>
        /// <remarks>
        /// <para class="body">
        /// <b>About Dependency Properties: </b>Dependency Properties are a special type of 
        /// property that automatically implements change notification and other features of
        /// the DependencyObject class. In order to achieve this, properties which are Dependency 
        /// Properties are not backed by a typical CLR property as regular properties are. Instead they
        /// are exposed via a separate set of methods and are registered with the element system as a
        /// part of their declaration. The identifier for such a property indentifies the
        /// registered property instance.
        /// </para>
        /// </remarks>
        public static readonly DependencyProperty TilePaneSizingProperty = DependencyProperty.Register(
                    "TilePaneSizing",
                    typeof(TilePaneSizing),
                    typeof(TilePanelSettings),
                    new PropertyMetadata(TilePaneSizing.Both, OnTilePaneSizingChanged)
        );

        /// <summary>
        /// Identifies the <see cref="MinimizedTilePaneSizing"/> dependency property.
        /// </summary>
        /// <value>Identifies the <see cref="MinimizedTilePaneSizing"/> dependency property.</value>
        /// <remarks>
        /// <para class="body">
        /// <b>About Dependency Properties: </b>Dependency Properties are a special type of 
        /// property that automatically implements change notification and other features of
        /// the DependencyObject class. In order to achieve this, properties which are Dependency 
        /// Properties are not backed by a typical CLR property as regular properties are. Instead they
        /// are exposed via a separate set of methods and are registered with the element system as a
        /// part of their declaration. The identifier for such a property indentifies the
        /// registered property instance.
        /// </para>
        /// </remarks>
        public static readonly DependencyProperty MinimizedTilePaneSizingProperty = DependencyProperty.Register(
                    "MinimizedTilePaneSizing",
                    typeof(Boolean),
                    typeof(TilePanelSettings),
                    new PropertyMetadata(true, OnMinimizedTilePaneSizingChanged)
        );

        /// <summary>
        /// Identifies the <see cref="TilePaneOrdering"/> dependency property.
        /// </summary>
        /// <value>Identifies the <see cref="TilePaneOrdering"/> dependency property.</value>
        /// <remarks>
        /// <para class="body">
        /// <b>About Dependency Properties: </b>Dependency Properties are a special type of 
        /// property that automatically implements change notification and other features of
        /// the DependencyObject class. In order to achieve this, properties which are Dependency 
        /// Properties are not backed by a typical CLR property as regular properties are. Instead they
        /// are exposed via a separate set of methods and are registered with the element system as a
        /// part of their declaration. The identifier for such a property indentifies the
        /// registered property instance.
        /// </para>
        /// </remarks>
        public static readonly DependencyProperty TilePaneOrderingProperty = DependencyProperty.Register(
                    "TilePaneOrdering",
                    typeof(Orientation),
                    typeof(TilePanelSettings),
                    new PropertyMetadata(Orientation.Horizontal, OnTilePaneOrderingChanged)
        );

        /// <summary>
        /// Identifies the <see cref="MaxMaximizedTiles"/> dependency property.
        /// </summary>
        /// <value>Identifies the <see cref="MaxMaximizedTiles"/> dependency property.</value>
        /// <remarks>
        /// <para class="body">
        /// <b>About Dependency Properties: </b>Dependency Properties are a special type of 
        /// property that automatically implements change notification and other features of
        /// the DependencyObject class. In order to achieve this, properties which are Dependency 
        /// Properties are not backed by a typical CLR property as regular properties are. Instead they
        /// are exposed via a separate set of methods and are registered with the element system as a
        /// part of their declaration. The identifier for such a property indentifies the
        /// registered property instance.
        /// </para>
        /// </remarks>
        public static readonly DependencyProperty MaxMaximizedTilesProperty = DependencyProperty.Register(
                    "MaxMaximizedTiles",
                    typeof(Int32),
                    typeof(TilePanelSettings),
                    new PropertyMetadata(1, OnMaxMaximizedTilesChanged)
        );

        /// <summary>
        /// Identifies the <see cref="MinimizedStripLocation"/> dependency property.
        /// </summary>
        /// <value>Identifies the <see cref="MinimizedStripLocation"/> dependency property.</value>
        /// <remarks>
        /// <para class="body">
        /// <b>About Dependency Properties: </b>Dependency Properties are a special type of 
        /// property that automatically implements change notification and other features of
        /// the DependencyObject class. In order to achieve this, properties which are Dependency 
        /// Properties are not backed by a typical CLR property as regular properties are. Instead they
        /// are exposed via a separate set of methods and are registered with the element system as a
        /// part of their declaration. The identifier for such a property indentifies the
        /// registered property instance.
        /// </para>
        /// </remarks>
        public static readonly DependencyProperty MinimizedStripLocationProperty = DependencyProperty.Register(
                    "MinimizedStripLocation",
                    typeof(MinimizedStripLocation),
                    typeof(TilePanelSettings),
                    new PropertyMetadata(MinimizedStripLocation.Right, OnMinimizedStripLocationChanged)
        );

        /// <summary>
        /// Identifies the <see cref="MinimizedStripWidth"/> dependency property.
        /// </summary>
        /// <value>Identifies the <see cref="MinimizedStripWidth"/> dependency property.</value>
        /// <remarks>
        /// <para class="body">
        /// <b>About Dependency Properties: </b>Dependency Properties are a special type of 
        /// property that automatically implements change notification and other features of
        /// the DependencyObject class. In order to achieve this, properties which are Dependency 
        /// Properties are not backed by a typical CLR property as regular properties are. Instead they
        /// are exposed via a separate set of methods and are registered with the element system as a
        /// part of their declaration. The identifier for such a property indentifies the
        /// registered property instance.
        /// </para>
        /// </remarks>
        public static readonly DependencyProperty MinimizedStripWidthProperty = DependencyProperty.Register(
                    "MinimizedStripWidth",
                    typeof(Double),
                    typeof(TilePanelSettings),
                    new PropertyMetadata(0.2d, OnMinimizedStripWidthChanged)
        );

        /// <summary>
        /// Identifies the <see cref="MinimizedStripHeight"/> dependency property.
        /// </summary>
        /// <value>Identifies the <see cref="MinimizedStripHeight"/> dependency property.</value>
        /// <remarks>
        /// <para class="body">
        /// <b>About Dependency Properties: </b>Dependency Properties are a special type of 
        /// property that automatically implements change notification and other features of
        /// the DependencyObject class. In order to achieve this, properties which are Dependency 
        /// Properties are not backed by a typical CLR property as regular properties are. Instead they
        /// are exposed via a separate set of methods and are registered with the element system as a
        /// part of their declaration. The identifier for such a property indentifies the
        /// registered property instance.
        /// </para>
        /// </remarks>
        public static readonly DependencyProperty MinimizedStripHeightProperty = DependencyProperty.Register(
                    "MinimizedStripHeight",
                    typeof(Double),
                    typeof(TilePanelSettings),
                    new PropertyMetadata(0.1d, OnMinimizedStripHeightChanged)
        );
        #endregion

        #region Overrides

        /// <summary>
        /// Implements <see cref="SettingsBase"/> and used to send notifications that a property has changed.
        /// </summary>
        /// <param name="name">The name of the property that changed</param>
        protected override void OnPropertyChanged(string name)
        {
            // The base notification goes out first, whether or not a view is attached.
            base.OnPropertyChanged(name);

            // update only if associated
            var tileView = this.TileView;
            // Without an associated TileView nothing is pushed, and the value only stays on this
            // object.
            if (tileView != null)
            {
                // apply changes on associated
                tileView.ApplySettings();

                // additional updates
                var panel = tileView.TilePanel;
                // ApplySettings runs even when the view has no TilePanel. Only the panel-level
                // resets below need one.
                if (panel != null)
                {
                    // Reset animations
                    if (name.Contains("Animation"))
                    {
                        // This is a substring match, so AllowAnimation and AnimationDuration land
                        // here, but EasingFunction and TilePaneTransition do not. Renaming a
                        // property changes whether it reaches this branch.
                        panel.ClearAnimations();
                        // Clearing is followed by a fresh arrange pass, so the panel lays out
                        // again with the changed animation settings.
                        panel.InvalidateArrange();
                    }

                    // This is an exact string match, and it must equal the name passed by
                    // OnTilePaneOrderingChanged.
                    if (name == "TilePaneOrdering")
                    {
                        // Reads the panel's own ordering after ApplySettings has run. Horizontal
                        // takes ColumnsInPage as the strip size, and any other orientation takes
                        // RowsInPage.
                        panel.StripSize = panel.TilePaneOrdering == Orientation.Horizontal ? tileView.ColumnsInPage : tileView.RowsInPage;
                    }
                }
            }
        }
        #endregion Overrides

        #region Properties

        #region AllowAnimation

        /// <summary>
        /// Each change callback forwards a fixed name string to OnPropertyChanged. The name tests
        /// there depend on these strings, so each must match its property name exactly.
        /// </summary>
        private static void OnAllowAnimationChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
        {
            var settings = target as TilePanelSettings;
            if (settings != null)
            {
                settings.OnPropertyChanged("AllowAnimation");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether Tiles should animate their transitions between active and inactive states.
        /// </summary>
        /// <value>The false value indicates that placeholder immediately changes location.</value>
        public bool AllowAnimation
        {
            // Default is true. Changing it clears running animations on the panel, because the
            // name contains "Animation".
            get { return (bool)GetValue(AllowAnimationProperty); }
            set { SetValue(AllowAnimationProperty, value); }
        }
        #endregion //AllowAnimation


        #region TilePaneTransition

        /// <summary>
        /// Forwarded as "TilePaneTransition". The name lacks "Animation", so a change re-applies
        /// settings but leaves running animations alone.
        /// </summary>
        private static void OnTilePaneTransitionChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
        {
            var settings = target as TilePanelSettings;
            if (settings != null)
            {
                settings.OnPropertyChanged("TilePaneTransition");
            }
        }

        /// <summary>
        /// Gets/sets a value indicating how the other tiles are rearranged when a tile is dragged and dropped.
        /// </summary>
        /// <value>Default value is Swap.</value>
        public TilePaneTransition TilePaneTransition
        {
            // Default is Swap.
            get { return (TilePaneTransition)GetValue(TilePaneTransitionProperty); }
            set { SetValue(TilePaneTransitionProperty, value); }
        }
        #endregion //TilePaneTransition


        #region AnimationDuration

        /// <summary>
        /// Forwarded as "AnimationDuration", which also triggers the animation reset and
        /// re-arrange.
        /// </summary>
        private static void OnAnimationDurationChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
        {
            var settings = target as TilePanelSettings;
            if (settings != null)
            {
                settings.OnPropertyChanged("AnimationDuration");
            }
        }

        /// <summary>
        /// Gets or sets the Duration of the Tile transition animation.
        /// </summary>
        public Duration AnimationDuration
        {
            // Default is 600 milliseconds.
            get { return (Duration)GetValue(AnimationDurationProperty); }
            set { SetValue(AnimationDurationProperty, value); }
        }
        #endregion //AnimationDuration


        #region EasingFunction

        /// <summary>
        /// Forwarded as "EasingFunction". Unlike the duration, a new easing function does not clear
        /// running animations.
        /// </summary>
        private static void OnEasingFunctionChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
        {
            var settings = target as TilePanelSettings;
            if (settings != null)
            {
                settings.OnPropertyChanged("EasingFunction");
            }
        }

        /// <summary>
        /// Gets/Sets easing function for animation of transitions
        /// </summary>
        public System.Windows.Media.Animation.EasingFunctionBase EasingFunction
        {
            // Default is a CubicEase with EaseInOut. Because it is a metadata default, that single
            // instance is shared by every settings object left at the default, so changing it in
            // place affects all of them.
            get { return (EasingFunctionBase)GetValue(EasingFunctionProperty); }
            set { SetValue(EasingFunctionProperty, value); }
        }
        #endregion //EasingFunction


        #region TilePaneSizing

        /// <summary>
        /// Forwarded as "TilePaneSizing", which only re-applies settings.
        /// </summary>
        private static void OnTilePaneSizingChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
        {
            var settings = target as TilePanelSettings;
            if (settings != null)
            {
                settings.OnPropertyChanged("TilePaneSizing");
            }
        }

        /// <summary>
        /// Gets/sets a value indicating how to size TilePane
        /// </summary>
        public TilePaneSizing TilePaneSizing
        {
            // Default is Both.
            get { return (TilePaneSizing)GetValue(TilePaneSizingProperty); }
            set { SetValue(TilePaneSizingProperty, value); }
        }
        #endregion //TilePaneSizing


        #region MinimizedTilePaneSizing

        /// <summary>
        /// Forwarded as "MinimizedTilePaneSizing", which only re-applies settings.
        /// </summary>
        private static void OnMinimizedTilePaneSizingChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
        {
            var settings = target as TilePanelSettings;
            if (settings != null)
            {
                settings.OnPropertyChanged("MinimizedTilePaneSizing");
            }
        }

        /// <summary>
        /// Gets/sets a Boolean value indicating to size TilePanes while in a Minimized state.
        /// </summary>
        public Boolean MinimizedTilePaneSizing
        {
            // Default is true.
            get { return (Boolean)GetValue(MinimizedTilePaneSizingProperty); }
            set { SetValue(MinimizedTilePaneSizingProperty, value); }
        }
        #endregion //MinimizedTilePaneSizing


        #region TilePaneOrdering

        /// <summary>
        /// Forwarded as "TilePaneOrdering", the one name that also recomputes the panel's
        /// StripSize.
        /// </summary>
        private static void OnTilePaneOrderingChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
        {
            var settings = target as TilePanelSettings;
            if (settings != null)
            {
                settings.OnPropertyChanged("TilePaneOrdering");
            }
        }

        /// <summary>
        /// Gets/sets a value indicating the direction of the Tile flow.
        /// </summary>
        public System.Windows.Controls.Orientation TilePaneOrdering
        {
            // Default is Horizontal.
            get { return (Orientation)GetValue(TilePaneOrderingProperty); }
            set { SetValue(TilePaneOrderingProperty, value); }
        }
        #endregion //TilePaneOrdering


        #region MaxMaximizedTiles

        /// <summary>
        /// Forwarded as "MaxMaximizedTiles". Any Int32 is accepted here and passed on to the view.
        /// </summary>
        private static void OnMaxMaximizedTilesChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
        {
            var settings = target as TilePanelSettings;
            if (settings != null)
            {
                settings.OnPropertyChanged("MaxMaximizedTiles");
            }
        }

        /// <summary>
        /// Gets/sets the number of Tiles that can be in a maximized state at one time.
        /// </summary>
        /// <value>Default value is 1.</value>
        public int MaxMaximizedTiles
        {
            // Default is 1.
            get { return (Int32)GetValue(MaxMaximizedTilesProperty); }
            set { SetValue(MaxMaximizedTilesProperty, value); }
        }
        #endregion //MaxMaximizedTiles


        #region MinimizedStripLocation

        /// <summary>
        /// Forwarded as "MinimizedStripLocation", which only re-applies settings.
        /// </summary>
        private static void OnMinimizedStripLocationChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
        {
            var settings = target as TilePanelSettings;
            if (settings != null)
            {
                settings.OnPropertyChanged("MinimizedStripLocation");
            }
        }

        /// <summary>
        /// Gets or sets the location of the minimized Tile 
        /// strip within the control.
        /// </summary>
        public MinimizedStripLocation MinimizedStripLocation
        {
            // Default is Right.
            get { return (MinimizedStripLocation)GetValue(MinimizedStripLocationProperty); }
            set { SetValue(MinimizedStripLocationProperty, value); }
        }
        #endregion //MinimizedStripLocation


        #region MinimizedStripWidth

        /// <summary>
        /// Zero and negative values are rejected. The old value is written back first, and then
        /// ArgumentOutOfRangeException is thrown. Writing it back re-enters this callback with the
        /// old, positive value, which raises the change notification for that value before the
        /// throw. Only the lower bound is checked here.
        /// </summary>
        private static void OnMinimizedStripWidthChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
        {
            var settings = target as TilePanelSettings;
            // Check to make sure it is a positive value
            if ((Double)e.NewValue <= 0)
            {
                settings.MinimizedStripWidth = (Double)e.OldValue;
                // The exception reaches the caller of the setter after the previous value is
                // already back in place.
                throw new ArgumentOutOfRangeException("MinimizedStripWidth");
            }  
            if (settings != null)
            {
                settings.OnPropertyChanged("MinimizedStripWidth");
            }
        }

        /// <summary>
        /// Gets or sets the width of the minimized Tile strip.
        /// </summary>
        /// <value>Value supports real number with range between 0 -1. 
        /// Value cant negative, if value is negative the value will reset to the previous one.
        /// </value>
        public Double MinimizedStripWidth
        {
            // Default is 0.2. For example, setting -0.5 leaves 0.2 in place and throws, while 0.3
            // is stored and pushed to the view.
            get { return (Double)GetValue(MinimizedStripWidthProperty); }
            set { SetValue(MinimizedStripWidthProperty, value); }
        }
        #endregion //MinimizedStripWidth


        #region MinimizedStripHeight

        /// <summary>
        /// Same rule as the width. A zero or negative value is restored to the previous one, then
        /// rejected with ArgumentOutOfRangeException.
        /// </summary>
        private static void OnMinimizedStripHeightChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
        {
            var settings = target as TilePanelSettings;

            // Check to make sure it is a positive value
            if ((Double)e.NewValue <= 0)
            {
                settings.MinimizedStripHeight = (Double)e.OldValue;
                // The exception reaches the caller of the setter after the previous value is
                // already back in place.
                throw new ArgumentOutOfRangeException("MinimizedStripHeight");
            }

            if (settings != null)
            {
                settings.OnPropertyChanged("MinimizedStripHeight");
            }
        }

        /// <summary>
        /// Gets/sets the height of the minimized Tile strip.
        /// </summary>
        /// <value>Value supports real number with range between 0 -1.
        /// Value cant negative, if value is negative the value will reset to the previous one.
        /// </value>
        public Double MinimizedStripHeight
        {
            // Default is 0.1. For example, setting 0 leaves 0.1 in place and throws.
            get { return (Double)GetValue(MinimizedStripHeightProperty); }
            set { SetValue(MinimizedStripHeightProperty, value); }
        }
        #endregion //MinimizedStripHeight

        #endregion Properties
    }
}
