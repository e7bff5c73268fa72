/*
 * A radio button that replaces the toggle and checked steps with empty methods, so neither base
 * step runs.
 */
using System.Windows;
using System.Windows.Controls;

namespace Welbetor.IA.Fcw.UI.ViewClassic.Custom
{
    public class CustomRadioButton : RadioButton
    {
        protected override void OnToggle()
        {
        }

        protected override void OnChecked(RoutedEventArgs e)
        {
        }
    }
}
