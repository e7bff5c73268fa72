/*
 * WPF user control whose content is declared only in its XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace Welbetor.IA.VerificationTool.UI.Views.Transmitter
{
    /// <summary>
    /// SetOutputKnobView.xaml 的交互逻辑
    /// </summary>
    public partial class SetOutputKnobView : UserControl
    {
        public SetOutputKnobView()
        {
            // Connects named XAML elements to their generated fields.
            InitializeComponent();
        }
    }
}
