/*
 * Multi-binding converter that colours one entry of a status dictionary: it takes the dictionary
 * and a key, looks up the Status and maps it to a brush, with UnsetValue for null or wrongly typed
 * inputs.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;

namespace Welbetor.Dtm.QualeNor
{
    public class StatusToColorConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            foreach (var value in values)
            {
                if (value == null)
                {
                    return DependencyProperty.UnsetValue;
                }
            }

            var statusDict = values[0] as Dictionary<string, Status>;
            var statusItemKey = values[1] as string;

            if ((statusDict == null) || (statusItemKey == null))
            {
                return DependencyProperty.UnsetValue;
            }

            // The key must exist in the dictionary, because the indexer has no default value.
            return ConvertStatusToBrushColor(statusDict[statusItemKey]);
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }

        private Brush ConvertStatusToBrushColor(Status status)
        {
            switch (status)
            {
                case Status.None:
                    return Brushes.LightGreen;

                case Status.Warn:
                    return Brushes.Yellow;

                case Status.Error:
                    return Brushes.Red;

                // Any Status other than None, Warn or Error is shown white.
                default:
                    return Brushes.White;
            }
        }
    }
}
