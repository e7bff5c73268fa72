using System.Windows;
using System.Windows.Forms;
using System.Windows.Controls;
using MessageBox = System.Windows.MessageBox;
using Microsoft.Reporting.WinForms;

using Welbetor.IA.Rcct4.Dtm.Ui.Verification2.ViewModel;

using Welbetor.IA.Rcct4.Dtm.Ui.Verification3.Properties;

using Welbetor.IA.Rcct.Common.Utilities;


#if !RELEASE
#endif

namespace Welbetor.IA.Rcct4.Dtm.Ui.Verification2.View
{
    #region VerificationReportView
    public partial class VerificationReportView : System.Windows.Controls.UserControl
    {
        #region Constructor
        public VerificationReportView()
        {
            InitializeComponent();
        }
        #endregion
    }
    #endregion
}
