/*
 * Defines a sealed content control whose appearance comes from its default style and which carries
 * a RegionName string dependency property.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Insurer.Analytics.SharedResources;

namespace Insurer.Analytics.Module.Shell.Controls
{
    public sealed class RegionBorderControl : ContentControl
    {
        #region Fields (1)

        /// <summary>
        /// The 'RegionName' property definition
        /// </summary>
        public static readonly DependencyProperty RegionNameProperty =
            DependencyProperty.Register("RegionName", typeof(string), typeof(RegionBorderControl)
                                            , new PropertyMetadata(string.Empty, new PropertyChangedCallback(OnRegionNameChanged)));

        #endregion Fields

        #region Properties (1)

        /// <summary>
        /// Gets or sets the region name.
        /// </summary>
        public string RegionName
        {
            get { return (string)GetValue(RegionNameProperty); }
            set { SetValue(RegionNameProperty, value); }
        }

        #endregion Properties

        #region Constructors (1)

        /// <summary>
        /// Initializes a new instance of the <see cref="RegionBorderControl"/> class.
        /// </summary>
        public RegionBorderControl()
        {
            // Makes the runtime look up the control's default style by this type instead of by
            // ContentControl.
            this.DefaultStyleKey = typeof(RegionBorderControl);
        }

        #endregion Constructors

        #region Methods (2)

        // Public Methods (1) 

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
        }

        // Private Methods (1) 

        private static void OnRegionNameChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            RegionBorderControl control = o as RegionBorderControl;
        }

        #endregion Methods
    }
}
