/*
 * Templated control that shows a resource string chosen by TextKey. The text is written only in
 * OnApplyTemplate, into the template part named txt1. Changing TextKey after that does not update
 * the text.
 */
using System.Text;
using System.Windows;
using System.Windows.Controls;
using Insurer.Analytics.SharedResources.Localisation;

namespace Insurer.Analytics.SharedResources.Controls
{
    public class LocalTextBlock : Control
    {
        public static readonly DependencyProperty TextKeyProperty =
        DependencyProperty.Register("TextKey", typeof(string), typeof(LocalTextBlock), new PropertyMetadata(string.Empty));

        public string TextKey
        {
            get { return (string)GetValue(TextKeyProperty); }
            set { SetValue(TextKeyProperty,value); }
        }

        public LocalTextBlock()
        {
            // The style found under this key must supply a TextBlock named txt1, because
            // OnApplyTemplate writes into it.
            this.DefaultStyleKey = typeof(LocalTextBlock);
        }

        public override void OnApplyTemplate()
        {
            TextBlock _txt = this.GetTemplateChild("txt1") as TextBlock;
            _txt.Text = StringLibrary.ResourceManager.GetString(TextKey);
        }

    }
}
