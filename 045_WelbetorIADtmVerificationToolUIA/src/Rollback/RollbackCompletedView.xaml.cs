/*
 * Code-behind for a WPF window that only loads its XAML-defined content on construction.
 */
using System.Windows;

namespace Welbetor.IA.Dtm.VerificationTool.UI.AXG.HART.Rollback
{
    public partial class RollbackCompletedView : Window
    {
        public RollbackCompletedView()
        {
            InitializeComponent();
        }
    }
}
