using System;
using System.Globalization;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows;
using Welbetor.IA.Rcct.Common;
using Welbetor.IA.Rcct.Common.DataTypes;

namespace Welbetor.IA.Rcct4.Dtm.Ui.DownloadParameters.View
{
    /// <summary>
    /// Used in Download and Upload parameters View.
    /// to return the visibility for parameter on UI screen
    /// based on the visibility settings
    /// </summary>
    public class ParameterVisibilityConverter : IValueConverter
    {
        /// <summary>
        /// This returns a bool, not a Visibility value. It is true only for parameters marked
        /// ShowonOperatorConfigMenu, and false for null input and for every other setting. The
        /// binding target must accept a bool or convert it further.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {

            if (value == null)
            {
                return false;
            }

            RcctConfigParametersInfo parameter1 = value as RcctConfigParametersInfo;

            bool returnVal = parameter1.Visibility == Welbetor.IA.Rcct.Common.DataTypes.Visibility.Visible ? true : false;

            return returnVal;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
