/*
 * Code-behind for a user control whose constructor only builds its XAML-defined content via
 * InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;

namespace Welbetor.IA.Rcct4.Dtm.Ui.Verification2.View.TubeHealthCheck
{
    /// <summary>
    /// HealthCheckStartView.xaml の相互作用ロジック
    /// </summary>
    public partial class HealthCheckStartView : UserControl
    {
        public HealthCheckStartView()
        {
            InitializeComponent();
        }
    }
}
