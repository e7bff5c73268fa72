/*
 * Code-behind for the main WPF user control; the UI function creates it and sets the view model as
 * its DataContext.
 */
using System.Windows.Controls;
using Welbetor.IA.Rcct4.Dtm.Ui.ReynoldsCompensation.ViewModel;

namespace Welbetor.IA.Rcct4.Dtm.Ui.ReynoldsCompensation.View
{
    /// <summary>
    /// ReynoldsCompensationView.xaml 的交互逻辑
    /// </summary>
    public partial class ReynoldsCompensationView : UserControl
    {

        public ReynoldsCompensationView()
        {
            InitializeComponent();
        }

    }
}
