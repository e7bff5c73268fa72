using System.Windows;
using Welbetor.IA.Rcct.ResourceLibrary;

namespace Welbetor.IA.Rcct4.Dtm.Ui.DownloadParameters.ViewModel
{
    /// <summary>
    /// Method overriden to close the Dialog
    /// </summary>
    public delegate void CloseDialog();
}
