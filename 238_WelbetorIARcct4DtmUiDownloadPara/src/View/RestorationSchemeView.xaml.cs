/*
 * Code-behind for the restoration scheme user control. Its constructor only builds the element
 * tree declared in the XAML, and the data and behaviour come from the DataContext the host
 * assigns.
 */
using Fdt.Frame.Ui;
using Microsoft.Win32;
using System.Windows;
using System.Windows.Controls;
using Welbetor.IA.Rcct.Dtm.Message;
using Welbetor.IA.Rcct.Dtm.Message.BackupRestore.Request;
using Welbetor.IA.Rcct.Dtm.Message.BackupRestore.Response;
using Welbetor.IA.Rcct.ResourceLibrary.Properties;
using Welbetor.IA.Rcct4.Dtm.Ui.DownloadParameters.ViewModel;
using Fdt.Dtm.CommonComponent.Contract.UserInterface;
using Welbetor.IA.Rcct.Common.Utilities;
using System.Windows.Threading;
using Welbetor.IA.Rcct.Common.DataTypes;


namespace Welbetor.IA.Rcct4.Dtm.Ui.DownloadParameters.View
{
    public partial class RestorationSchemeView : UserControl
    {
        public RestorationSchemeView()
        {
            // Loads and connects the XAML markup; no other setup follows.
            InitializeComponent();
        }
    }
}
