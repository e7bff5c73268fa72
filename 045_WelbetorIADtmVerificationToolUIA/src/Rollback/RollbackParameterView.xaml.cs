/*
 * Code-behind for the rollback parameter window; the constructor only loads the window's
 * XAML-defined content.
 */
using System.Windows;
using System.Windows.Controls;

namespace Welbetor.IA.Dtm.VerificationTool.UI.AXG.HART.Rollback
{
    /// <summary>
    /// RollbackParameterView.xaml の相互作用ロジック
    /// </summary>
    public partial class RollbackParameterView : Window
    {
        public RollbackParameterView()
        {
            InitializeComponent();
        }
    }
}
