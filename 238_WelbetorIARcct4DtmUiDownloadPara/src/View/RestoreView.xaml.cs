/*
 * Code-behind for a WPF user control whose constructor only loads its XAML-defined content.
 */
using System.Windows;
using System.Windows.Controls;

namespace Welbetor.IA.Rcct4.Dtm.Ui.DownloadParameters.View
{
    /// <summary>
    /// Interaction logic for RestoreView.xaml
    /// </summary>
    public partial class RestoreView : UserControl
    {
        public RestoreView()
        {
            InitializeComponent();
        }
    }
}
