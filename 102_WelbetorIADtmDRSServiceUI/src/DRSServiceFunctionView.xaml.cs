/*
 * Code-behind for the WPF user control that hosts the service function; its constructor only loads
 * the XAML markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace Welbetor.IA.Dtm.DRS.Service.UI
{
    /// <summary>
    /// DRSServiceFunctionView.xaml の相互作用ロジック
    /// </summary>
    public partial class DRSServiceFunctionView : UserControl
    {
        public DRSServiceFunctionView()
        {
            InitializeComponent();
        }
    }
}
