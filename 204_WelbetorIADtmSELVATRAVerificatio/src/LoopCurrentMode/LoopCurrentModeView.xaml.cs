/*
 * Code-behind for a WPF window; its only work is to load its XAML markup when the window is
 * constructed.
 */
using System.Windows;
using System.Windows.Controls;

namespace Welbetor.IA.Dtm.SELVATRA.Verification.UI.HART.LoopCurrentMode
{
    /// <summary>
    /// LoopCurrentModeView.xaml 的交互逻辑
    /// </summary>
    public partial class LoopCurrentModeView : Window
    {
        public LoopCurrentModeView()
        {
            InitializeComponent();
        }
    }
}
