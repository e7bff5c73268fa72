/*
 * Code-behind for the calculation result page; its constructor only loads the XAML-defined layout
 * through InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;

namespace Welbetor.IA.DRS.UI.Views.Pages
{
    /// <summary>
    /// CalculationResultView.xaml の相互作用ロジック
    /// </summary>
    public partial class CalculationResultView : UserControl
    {
        public CalculationResultView()
        {
            InitializeComponent();
        }
    }
}
