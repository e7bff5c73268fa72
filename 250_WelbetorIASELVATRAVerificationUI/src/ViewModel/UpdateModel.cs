using System.Windows;
using System.Windows.Forms;

namespace Welbetor.IA.SELVATRA.Verification.UI.Report.ViewModel
{
    /// <summary>
    /// dalegate for update report commandButton can excute or not
    /// </summary>
    /// <param name="viewModel">ReportViewModel</param>
    public delegate void UpdateModel(ReportViewModel viewModel);
}
