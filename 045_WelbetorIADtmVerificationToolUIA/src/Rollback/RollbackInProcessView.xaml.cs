/*
 * Code-behind for another WPF window; its constructor just loads the XAML-defined layout.
 */
using System.Windows;

namespace Welbetor.IA.Dtm.VerificationTool.UI.AXG.HART.Rollback
{
    public partial class RollbackInProcessView : Window
    {
        public RollbackInProcessView()
        {
            InitializeComponent();
        }
    }
}
