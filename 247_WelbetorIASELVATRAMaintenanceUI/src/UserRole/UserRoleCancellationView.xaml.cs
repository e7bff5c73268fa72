using System.Windows;

namespace Welbetor.IA.SELVATRA.Maintenance.UI.UserRole
{
    /// <summary>
    /// Tells the user that the user role was released and is set back on exit (UserRoleCancellationViewModel).
    /// </summary>
    public partial class UserRoleCancellationView : Window
    {
        public UserRoleCancellationView()
        {
            InitializeComponent();
        }
    }
}
