using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Insurer.Analytics.Infrastructure
{
    /// <summary>
    /// Busy overlay that the busy service places in the busy region; its default template shows
    /// the caption over the region in the loading brush.
    /// </summary>
    public class LoadingControl : Control
    {
        public static readonly DependencyProperty CaptionProperty =
            DependencyProperty.Register("Caption", typeof(string), typeof(LoadingControl), null);

        public static readonly DependencyProperty LoadingBrushProperty =
            DependencyProperty.Register("LoadingBrush", typeof(Brush), typeof(LoadingControl), null);

        public LoadingControl()
        {
            this.DefaultStyleKey = typeof(LoadingControl);
        }

        public string Caption
        {
            get { return (string)GetValue(CaptionProperty); }
            set { SetValue(CaptionProperty, value); }
        }

        public Brush LoadingBrush
        {
            get { return (Brush)GetValue(LoadingBrushProperty); }
            set { SetValue(LoadingBrushProperty, value); }
        }
    }
}
