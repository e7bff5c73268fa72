/*
 * Shows an element only while a FunctionState is CommunicationError or Busy; other states,
 * including BUSY and ERROR, and values that are not a FunctionState give Hidden.
 */
using QualeNor.Common.WN100.Models;
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace QualeNor.Common.WN100.Converter
{
    public class CommunicationErrorFunctionStateToVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is FunctionState)
            {
                FunctionState state = (FunctionState)value;
                if (state == FunctionState.CommunicationError || state ==FunctionState.Busy)
                {
                    return Visibility.Visible;
                }
                // Hidden keeps the element's layout space, unlike Collapsed.
                return Visibility.Hidden;
            }
            return Visibility.Hidden;
        }

        /// <summary>
        /// Always returns null, whatever value is passed.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
