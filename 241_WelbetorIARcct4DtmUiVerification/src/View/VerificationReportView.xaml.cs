using System.Windows;
using System.Windows.Forms;
using System.Windows.Controls;
using MessageBox = System.Windows.MessageBox;
using Microsoft.Reporting.WinForms;

using Welbetor.IA.Rcct4.Dtm.Ui.Verification2.ViewModel;
using Welbetor.IA.Rcct4.Dtm.Ui.Verification2.LogView;
using Welbetor.IA.Rcct4.Dtm.Ui.Verification2.Download2;
using Fdt.Ui.ViewModel;

using Welbetor.IA.Rcct4.Dtm.Ui.Verification2.WizardUtility;
using Welbetor.IA.Rcct4.Dtm.Ui.Verification2.Properties;

using Welbetor.IA.Rcct.Common.Log;
using Welbetor.IA.Rcct.Common.Optr;
using Welbetor.IA.Rcct.Common.Csv;
using Welbetor.IA.Rcct.Common.Exceptions;
using Welbetor.IA.Rcct.Common.Utilities;


#if !RELEASE
using Welbetor.IA.Rcct.Common.Debug;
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
