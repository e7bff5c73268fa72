/*
 * Turns a FunctionState into true for Initialized or Pause, and into false for every other state
 * or for any value that is not a FunctionState.
 */
using QualeNor.Common.WN100.Models;
using System;
using System.Globalization;
using System.Windows.Data;

namespace QualeNor.Common.WN100.Converter
{
    public class BusyFunctionStateToBoolConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is FunctionState)
            {
                FunctionState state = (FunctionState)value;
                return state == FunctionState.Initialized || state == FunctionState.Pause;
            }
            return false;
        }

        /// <summary>
        /// Always yields Initialized, whatever value comes back from the binding.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return FunctionState.Initialized;
        }
    }
}
