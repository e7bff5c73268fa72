/*
 * A tooltip that takes the application's shared ToolTip style and overrides the opened
 * notification with an empty method.
 */
using System.Windows;
using System.Windows.Controls;

namespace Welbetor.IA.Fcw.UI.ViewClassic.Custom
{
    public class CustomToolTip : ToolTip
    {
        public CustomToolTip()
        {
            // Set the style to the common style
            SetResourceReference(FrameworkElement.StyleProperty, typeof(ToolTip));
        }
        protected override void OnOpened(RoutedEventArgs e)
        {
        }
    }
} 
