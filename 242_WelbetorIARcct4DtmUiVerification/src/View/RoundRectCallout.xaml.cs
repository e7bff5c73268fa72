/*
 * Callout control plus a one-way converter that turns two sizes into an inner rectangle offset 20
 * units from the left.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace Welbetor.IA.Rcct4.Dtm.Ui.Verification3.View
{
    public partial class RoundRectCallout : UserControl
    {
        public RoundRectCallout()
        {
            InitializeComponent();
        }

        public object CalloutContent { get; set; } 
    }

    public class RectConverter : IMultiValueConverter
    {
        /// <summary>
        /// Example: 200 and 80 give Rect(20, 0, 180, 80). A width below 20 makes a negative width,
        /// which Rect rejects; that case, missing values and non-double inputs all fall back to
        /// Rect(20, 0, 0, 0).
        /// </summary>
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            try
            {
                return new Rect(20, 0, (double)(values[0]) - 20, (double)values[1]);
            }
            catch
            {
                return new Rect(20, 0, 0, 0);
            }
        }

        public object[] ConvertBack(object value, Type[] targetTypes,
        object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
