/*
 * Button whose Content comes from the string resources, looked up by a key. Setting TextKey runs
 * the change callback, which calls SetLocalisedText to put the resource string into Content. An
 * empty key leaves Content as it was.
 */
using System.Linq;
using System.Text;
using System.Windows.Controls;
using System.Windows;
using Insurer.Analytics.SharedResources.Localisation;

namespace Insurer.Analytics.SharedResources.Controls
{
    public class LocalButton : Button
    {
        public string TextKey
        {
            get { return (string)GetValue(TextKeyProperty); }
            set { SetValue(TextKeyProperty, value); }
        }

        public static readonly DependencyProperty TextKeyProperty =
          DependencyProperty.Register("TextKey", typeof(string),typeof(LocalButton),
          new PropertyMetadata(string.Empty,TextKeyPropertyChanged));

        private static void TextKeyPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var button = (LocalButton)d;
            button.SetLocalisedText();
        }

        /// <summary>
        /// If the key is missing from the resources, GetString returns null and the button shows
        /// nothing.
        /// </summary>
        public void  SetLocalisedText()
        {
           if(!string.IsNullOrEmpty(TextKey))
           {
               Content = StringLibrary.ResourceManager.GetString(TextKey);
           }
        }

        /// <summary>
        /// Using the Button style key gives this control the standard button template, so it needs
        /// no template of its own.
        /// </summary>
        public LocalButton()
        {
            // Copy the style from the button
            DefaultStyleKey = typeof(Button);
        }
    }
}
