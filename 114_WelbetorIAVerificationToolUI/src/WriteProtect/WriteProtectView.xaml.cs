/*
 * WPF window rather than a user control, with all its content coming from XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace Welbetor.IA.VerificationTool.UI.WriteProtect
{
    /// <summary>
    /// WriteProtectView.xaml 的交互逻辑
    /// </summary>
    public partial class WriteProtectView : Window
    {
        public WriteProtectView()
        {
            // Loads the window's XAML content.
            InitializeComponent();
        }
    }
}
