/*
 * Code-behind for a WPF user control; its constructor only loads the XAML-defined content, and it
 * holds no logic of its own.
 */
using System.Windows;
using System.Windows.Controls;
using Welbetor.IA.WPF.Toolkit.Navigation;
using Welbetor.IA.AdvanceFunction.UI.DataTypes;

namespace Welbetor.IA.Dtm.VerificationTool.UI.AXG.HART.Views
{
    /// <summary>
    /// Interaction logic for VerificationToolFunctionView.xaml
    /// </summary>
    public partial class VerificationToolFunctionView : UserControl
    {
        public VerificationToolFunctionView()
        {
            this.InitializeComponent();
        }
    }
}
