/*
 * Code-behind for a WPF user control whose constructor only loads its XAML layout through
 * InitializeComponent.
 */
using System.Windows.Controls;

namespace Welbetor.IA.Rcct4.Dtm.Ui.ReynoldsCompensation.View
{
    /// <summary>
    /// ViscosityTemperatureCoefficientView.xaml 的交互逻辑
    /// </summary>
    public partial class ViscosityTemperatureCoefficientView : UserControl
    {
        public ViscosityTemperatureCoefficientView()
        {
            InitializeComponent();
        }
    }
}
