/*
 * View model for the PIN code dialog. It holds the entered PIN text and closes the window with
 * true for OK or false for Cancel. The PIN is only stored here, and no check is made on it.
 */
using Welbetor.IA.WPF.Toolkit.MVVM;
using System.Windows.Input;
using Welbetor.IA.WPF.Toolkit.MVVM.Commands;
using System.Windows;

namespace Welbetor.IA.SELVATRA.Verification.UI.UserRole
{
    public class UserRolePinCodeViewModel : ObservableObject
    {
        #region Property
        public Window view;
        /// <summary>
        /// Starts as an empty string, so a binding reads no null before the user types.
        /// </summary>
        string pinCode = string.Empty;
        public UserRolePinCodeViewModel(Window view)
        {
            this.view = view;
        }
        #region PinCode
        public string PinCode
        {
            set
            {
                pinCode = value;
                // Notifies bindings by property name, so this string must match the property name.
                RaisePropertyChanged("PinCode");
            }
            get { return pinCode; }
        }
        #endregion
        #endregion
        #region Command
        RelayCommand okCommand;
        public ICommand OKCommand
        {
            get
            {
                if (this.okCommand == null)
                {
                    this.okCommand = new RelayCommand(p => this.OnOK(p), p => this.OnCanOK(p));
                }
                return this.okCommand;
            }
        }
        public void OnOK(object parameter)
        {
            // Both commands close the dialog through DialogResult, which in WPF works only for a
            // window shown with ShowDialog.
            view.DialogResult = true;
            return;
        }
        public bool OnCanOK(object parameter)
        {
            return true;
        }

        RelayCommand cancelCommand;
        public ICommand CancelCommand
        {
            get
            {
                if (this.cancelCommand == null)
                {
                    // Like OK, this command is created once on first access, and its can-execute
                    // check always returns true.
                    this.cancelCommand = new RelayCommand(p => this.OnCancel(p), p => this.OnCanCancel(p));
                }
                return this.cancelCommand;
            }
        }
        public void OnCancel(object parameter)
        {
            view.DialogResult = false;
            return;
        }
        public bool OnCanCancel(object parameter)
        {
            return true;
        }
        #endregion

    }
}
