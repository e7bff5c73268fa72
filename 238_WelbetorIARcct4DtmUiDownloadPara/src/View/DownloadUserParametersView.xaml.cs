/*
 * Hosts the user-parameter download view. Once the control has loaded, it asks its view model to
 * initialize, so by then the data context must be a DownloadUserParametersViewModel.
 */
using System.Windows.Controls;
using Welbetor.IA.Rcct4.Dtm.Ui.DownloadParameters.ViewModel;
using Welbetor.IA.Rcct.ResourceLibrary;
using System.Windows;

namespace Welbetor.IA.Rcct4.Dtm.Ui.DownloadParameters.View
{
    /// <summary>
    /// Interaction logic for DownloadUserParametersView.xaml
    /// </summary>
    public partial class DownloadUserParametersView : UserControl
    {
        public DownloadUserParametersView()
        {
            this.InitializeComponent();
            string caption = Welbetor.IA.Rcct.ResourceLibrary.Properties.Resources.MESSAGE_CAPTION_ROTAMASS;
        }       

        private void downloadUserParametersView_Loaded_1(object sender, RoutedEventArgs e)
        {
            (DataContext as DownloadUserParametersViewModel).Initialize();
        }
    }
}
