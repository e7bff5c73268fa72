using System.Windows;

namespace Welbetor.IA.Dtm.VerificationTool.UI.CA.HART.Rollback
{
    /// <summary>
    /// Window shown once a rollback has finished; RollbackCompletedViewModel closes it.
    /// </summary>
    public partial class RollbackCompletedView : Window
    {
        public RollbackCompletedView()
        {
            InitializeComponent();
        }
    }
}
