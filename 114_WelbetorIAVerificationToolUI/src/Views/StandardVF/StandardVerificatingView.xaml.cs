/*
 * WPF user control with no code-behind logic of its own.
 */
using System.Windows;
using System.Windows.Controls;

namespace Welbetor.IA.VerificationTool.UI.Views.StandardVF
{
    /// <summary>
    /// StandardVerificatingView.xaml 的交互逻辑
    /// </summary>
    public partial class StandardVerificatingView : UserControl
    {
        public StandardVerificatingView()
        {
            // Named XAML elements exist only after this call returns.
            InitializeComponent();
        }
    }
}
