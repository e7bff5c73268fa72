/*
 * Turns an integer event-setting code into its display name for one-way WPF binding by indexing
 * the list from EventSetting.GetEventSettings; values that are not boxed ints pass through
 * unchanged.
 */
using System;
using System.Windows.Data;
using System.Globalization;
using Welbetor.IA.Rcct4.Dtm.Ui.EventManagement.Model;

namespace Welbetor.IA.Rcct4.Dtm.Ui.EventManagement.Converters
{
    public class SettingStringConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                EventSetting converter = new EventSetting();
                // The list position equals EventSettingID, so 5 yields "Monitor + Acknowledge".
                return converter.GetEventSettings()[(int)value].EventSettingName;
            }
            catch(InvalidCastException)
            {
                return value;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
