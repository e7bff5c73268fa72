/*
 * Code-behind for a user control that loads its XAML and, once the control is loaded, starts its
 * view model's initialization.
 */
using System.Windows;
using System.Windows.Controls;
using Fdt.Frame.Ui;
using Microsoft.Win32;
using Welbetor.IA.Rcct.ResourceLibrary.Properties;
using Welbetor.IA.Rcct.Dtm.Message.BackupRestore.Request;
using Welbetor.IA.Rcct.Dtm.Message.BackupRestore.Response;
using Welbetor.IA.Rcct.Dtm.Message;
using Welbetor.IA.Rcct.Common.Utilities;
using Welbetor.IA.Rcct4.Dtm.Ui.DownloadParameters.ViewModel;

namespace Welbetor.IA.Rcct4.Dtm.Ui.DownloadParameters.View
{
    /// <summary>
    /// Interaction logic for DownloadSensorParametersView.xaml
    /// </summary>
    public partial class DownloadSensorParametersView : UserControl
    {
        public DownloadSensorParametersView()
        {
            InitializeComponent();
            string test = Welbetor.IA.Rcct.ResourceLibrary.Properties.Resources.MESSAGE_CAPTION_ROTAMASS;
        }

        /// <summary>
        /// Runs on every Loaded event; the DataContext must be a DownloadSensorParametersViewModel,
        /// because the as-cast gives null for any other type and the call then throws.
        /// </summary>
        private void UserControl_Loaded_1(object sender, RoutedEventArgs e)
        {
            (this.DataContext as DownloadSensorParametersViewModel).Initialize();
        }
    }
}
