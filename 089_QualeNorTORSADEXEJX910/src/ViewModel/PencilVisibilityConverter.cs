/*
 * Multi-binding converter that shows the edit icon only while the pointer hovers over the item and
 * edit mode is off.
 */
using System;
using System.Windows.Data;
using System.Globalization;
using System.Windows;
using WPF.MVVM;
using WPF.MVVM.Componets;

namespace QualeNor.TORSADEX.EJX910.ViewModel
{
    /// <summary>
    /// Edit Icon Visibility Converter
    /// </summary>
    public class PencilVisibilityConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // values[0] is the hover flag and values[1] the edit-mode flag; a value that is not a
            // bool counts as false.
            var hovering = values[0] as bool?;
            var editMode = values[1] as bool?;

            // Hidden keeps the icon's layout space, so surrounding elements do not shift when it
            // appears.
            return !(editMode.HasValue && editMode.Value) && (hovering.HasValue && hovering.Value) ? Visibility.Visible : Visibility.Hidden;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
