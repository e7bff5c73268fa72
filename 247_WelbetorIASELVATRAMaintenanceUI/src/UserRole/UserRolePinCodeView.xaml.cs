using System.Windows;

namespace Welbetor.IA.SELVATRA.Maintenance.UI.UserRole
{
    /// <summary>
    /// Asks for the maintenance PIN code that releases the device user role (UserRolePinCodeViewModel).
    /// </summary>
    public partial class UserRolePinCodeView : Window
    {
        public UserRolePinCodeView()
        {
            InitializeComponent();
        }
    }
}
