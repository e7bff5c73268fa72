/*
 * Code-behind for a WPF user control that holds no state of its own and only loads the layout its
 * matching XAML describes.
 */
using System.Windows;
using System.Windows.Controls;
using Welbetor.IA.WPF.Toolkit.MVVM;
using Welbetor.IA.Rcct4.Dtm.Ui.Verification3.ViewModel.Trend;
using Welbetor.IA.WPF.Toolkit.Navigation;
using System.Windows.Controls.DataVisualization.Charting;
using Welbetor.IA.Rcct.Dtm.Message;
using System.Windows.Controls.DataVisualization;
using Welbetor.IA.Rcct4.Dtm.Ui.Verification3.DataMmdl.Trend;
using System.Windows.Forms.Integration;
using System.Windows.Forms.DataVisualization.Charting;
using Welbetor.IA.Rcct4.Dtm.Ui.Verification3.ViewModel.VerifyResult.Ipt;

namespace Welbetor.IA.Rcct4.Dtm.Ui.Verification3.View.Trend
{
    /// <summary>
    /// Interaction logic for TuhcTrendViewPage.xaml
    /// </summary>
    public partial class TuhcTrendViewPage : UserControl
    {
        public TuhcTrendViewPage()
        {
            // Builds the element tree declared in XAML, so named elements exist only after this
            // call returns.
            InitializeComponent();
        }
    }
}
