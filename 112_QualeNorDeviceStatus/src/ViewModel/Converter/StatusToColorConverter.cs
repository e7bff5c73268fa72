/*
 * WPF binding converter that paints a Status as a brush: green for None, yellow for Warn, red for
 * Error, and white for anything else, including Unknown.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;

namespace QualeNor.DeviceStatus.ViewModel.Converter
{
    public class StatusToColorConverter : IValueConverter
    {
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
                default:
                    return Brushes.White;
            }
        }

        /**
         * STATUS => COLOR
         */
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The value must be a boxed Status; any other type makes the unboxing cast throw.
            return ConvertStatusToBrushColor((Status) value);
        }

        /**
         * 在正常工作过程中不需要
         */
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
