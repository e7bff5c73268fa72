/*
 * Holds a user's name and role for binding. Each setter stores the value and raises a change
 * notification under the property's name, even when the new value equals the old one.
 */
using Welbetor.IA.Rcct.Common;
using Welbetor.IA.Rcct4.Dtm.Ui.Verification.Model;

namespace Welbetor.IA.Rcct4.Dtm.Ui.Verification.ViewModel
{
    public class UserInformationViewModel : ViewModelBase
    {
        #region Private Members

        private string name;
        private string role;

        #endregion 

        #region Public Properties

        public string Role
        {
            get { return role; }
            set
            {
                role = value;
                this.OnPropertyChanged("Role");
            }
        }

        public string Name
        {
            get { return name; }
            set
            {
                name = value;
                this.OnPropertyChanged("Name");
            }
        }

        #endregion

        #region Constructors

        public UserInformationViewModel()
        {
        }

        #endregion
    }
}
