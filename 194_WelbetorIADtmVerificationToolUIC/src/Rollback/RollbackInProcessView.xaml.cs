using System.Windows;

namespace Welbetor.IA.Dtm.VerificationTool.UI.CA.HART.Rollback
{
    /// <summary>
    /// Window shown while a rollback is running; RollbackInProcessViewModel sets its DialogResult.
    /// </summary>
    public partial class RollbackInProcessView : Window
    {
        public RollbackInProcessView()
        {
            InitializeComponent();
        }
    }
}
