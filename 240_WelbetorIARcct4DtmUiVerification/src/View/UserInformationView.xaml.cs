/*
 * Code-behind for the user information view; its constructor only loads the content defined in the
 * matching XAML.
 */
using System.Windows.Controls;

namespace Welbetor.IA.Rcct4.Dtm.Ui.Verification.View
{   
    /// <summary>
    /// Interaction logic for UserInformationView.xaml
    /// </summary>
    public partial class UserInformationView : UserControl
    {
        #region Constructors

        public UserInformationView()
        {
            this.InitializeComponent();
        }

        #endregion
    }
}
