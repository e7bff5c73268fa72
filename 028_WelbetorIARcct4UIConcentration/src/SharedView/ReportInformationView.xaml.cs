using System.Windows;
using System.Windows.Controls;

namespace Welbetor.IA.Rcct4.UI.Concentration.SharedView
{
    /// <summary>
    /// Interaction logic for ReportInformationView.xaml
    /// </summary>
    public partial class ReportInformationView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ReportInformationView"/> class.
        /// </summary>
        public ReportInformationView()
        {
            // InitializeComponent loads the markup of ReportInformationView.xaml; without it the
            // panel renders empty and its named elements stay null.
            InitializeComponent();
        }
    }
}
