using System.Windows;

namespace Welbetor.IA.Dtm.VerificationTool.UI.CA.HART.Rollback
{
    /// <summary>
    /// Rollback parameter confirmation window; RollbackMessageDisplay shows it with a RollbackParameterViewModel as DataContext.
    /// </summary>
    public partial class RollbackParameterView : Window
    {
        public RollbackParameterView()
        {
            InitializeComponent();
        }
    }
}
