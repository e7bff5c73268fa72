/*
 * Code-behind for the report generation view; its constructor only loads the content defined in
 * the matching XAML.
 */
using System.Windows.Controls;

namespace Welbetor.IA.Rcct4.Dtm.Ui.Verification.View
{   
    /// <summary>
    /// Interaction logic for GenerateReportView.xaml
    /// </summary>
    public partial class GenerateReportView : UserControl
    {
        #region Constructors

        public GenerateReportView()
        {
            this.InitializeComponent();
        }

        #endregion
    }
}
