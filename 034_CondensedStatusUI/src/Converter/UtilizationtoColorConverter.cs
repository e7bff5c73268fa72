/*
 * Colours text by utilization: Used gives black, and any other Use value gives gray.
 */
using System;
using System.Windows.Data;
using Welbetor.Dtm.CondensedStatus;
using Welbetor.Dtm.CondensedStatus.Infrastructure;
using System.Windows.Media;

namespace CondensedStatus.UI.Converter
{
    /// <summary>
    /// Draws Used items in black and all other uses in gray.
    /// </summary>
    public class UtilizationtoColorConverter : IValueConverter
    {

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            try
            {
                // Unboxing fails for null or a value that is not a Use. The catch then returns
                // black, so such values look the same as Used.
                Use use = (Use)value;
                if (use == Use.Used)
                    return Brushes.Black;
                else
                    return Brushes.Gray;
            }
            catch (Exception)
            {
                return Brushes.Black;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter,
            System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }

    }
}
