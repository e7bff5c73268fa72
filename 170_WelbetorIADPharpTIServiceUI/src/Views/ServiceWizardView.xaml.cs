using System;
using System.Globalization;
using System.Windows.Controls;
using System.Windows.Data;

namespace Welbetor.IA.DPharpTI.Service.UI.Views
{
    /// <summary>
    /// Host of the service wizard: shows the current page of ServiceWizardViewModel.Wizard.
    /// </summary>
    public partial class ServiceWizardView : UserControl
    {
        /// <summary>
        /// Result page layout: TogglePage true puts output and chart side by side (one row), false
        /// one above the other (two rows).
        /// </summary>
        public static readonly IValueConverter PageRowsConverter = new TogglePageToRowsConverter();

        public ServiceWizardView()
        {
            InitializeComponent();
        }

        private class TogglePageToRowsConverter : IValueConverter
        {
            public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
            {
                return (value is bool && (bool)value) ? 1 : 2;
            }

            public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
            {
                throw new NotSupportedException();
            }
        }
    }
}
