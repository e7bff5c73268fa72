/*
 * Converts a bound AxisZoneTypes value to true or false by comparing it with the zone named by the
 * converter parameter. Any value or parameter it cannot compare yields
 * DependencyProperty.UnsetValue rather than false. Converting back always returns null.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using Welbetor.Dtm.EddlViewControl.Charting;
namespace Welbetor.Dtm.EddlViewControl.ViewModels.Extentions
{
    /// <summary>
    /// Check Chart zone is equals parameter
    /// </summary>
    /// <param name="value">Chart zone</param>
    /// <param name="parameter">Value to check</param>
    /// <returns>return true if chartzone = parameter</returns>
    [ValueConversion(typeof(AxisZoneTypes), typeof(bool))]
    public class ChartZoneToBoolConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A null value or a value of another type is rejected before the parameter is looked
            // at.
            if (value == null || !(value is AxisZoneTypes))
            {
                return DependencyProperty.UnsetValue;
            }
            try 
            {
                AxisZoneTypes chartZone = default(AxisZoneTypes);
                // The parameter is matched through its ToString text, so a parameter naming the
                // same member as the bound value gives true and any other member gives false. Text
                // that names no member fails TryParse.
                if (Enum.TryParse<AxisZoneTypes>(parameter.ToString(), out chartZone))
                {
                    return chartZone.Equals((AxisZoneTypes)value);
                }
                else
                {
                    return DependencyProperty.UnsetValue;
                }
            }
            catch
            {
                // A null parameter makes ToString throw, and that exception ends up here and
                // returns UnsetValue.
                return DependencyProperty.UnsetValue;
            }
        }
        
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
