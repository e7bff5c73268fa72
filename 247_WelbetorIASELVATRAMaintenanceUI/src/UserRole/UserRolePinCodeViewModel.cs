namespace Welbetor.IA.SELVATRA.Maintenance.UI.UserRole
{
    using System.Windows.Input;
    using Welbetor.IA.WPF.Toolkit.MVVM;
    using Welbetor.IA.WPF.Toolkit.MVVM.Commands;

    /// <summary>
    /// UserRolePinCode ViewModel.
    /// </summary>
    public class UserRolePinCodeViewModel : ObservableObject
    {
        #region Field
        /// <summary>
        /// Commands are created lazily on first read and reused, so bindings always see the same
        /// instance.
        /// </summary>
        private RelayCommand okCommand;
        private RelayCommand cancelCommand;
        /// <summary>
        /// Starts empty rather than null, so readers never see null unless null is assigned.
        /// </summary>
        private string pinCode = string.Empty;
        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="UserRolePinCodeViewModel"/> class.
        /// </summary>
        public UserRolePinCodeViewModel(System.Windows.Window view)
        {
            this.view = view;
        }

        #region Public Property
        /// <summary>
        /// Gets or sets pin code.
        /// </summary>
        public string PinCode
        {
            get 
            { 
                return this.pinCode; 
            }

            set 
            { 
                this.pinCode = value;
                // Raised on every set, even when the value does not change.
                this.RaisePropertyChanged("PinCode");
            }
        }

        /// <summary>
        /// Gets ok command.
        /// </summary>
        public ICommand OKCommand
        {
            get
            {
                return this.okCommand ?? (this.okCommand = new RelayCommand(this.OnOK, this.OnCanOK));
            }
        }

        /// <summary>
        /// Gets cancel command.
        /// </summary>
        public ICommand CancelCommand
        {
            get
            {
                return this.cancelCommand ?? (this.cancelCommand = new RelayCommand(this.OnCancel, this.OnCanCancel));
            }
        }
        #endregion

        #region Public Method
        /// <summary>
        /// OK button click event
        /// </summary>
        /// <param name="parameter">click event argumrnt</param>
        public void OnOK(object parameter)
        {
            // Closes the dialog with true; the entered code is read from PinCode by whoever opened
            // it.
            this.view.DialogResult = true;
        }

        /// <summary>
        /// when ok command can be executed or not.
        /// </summary>
        /// <param name="parameter">click event parameter.</param>
        /// <returns>can executed or not.</returns>
        public bool OnCanOK(object parameter)
        {
            // OK is always enabled, including when PinCode is empty.
            return true;
        }

        /// <summary>
        /// cancel button click event.
        /// </summary>
        /// <param name="parameter">click event parameter.</param>
        public void OnCancel(object parameter)
        {
            // Like OnOK, this throws unless the window was shown with ShowDialog.
            this.view.DialogResult = false;
        }

        /// <summary>
        /// when cancel command can be executed.
        /// </summary>
        /// <param name="parameter">click event parameter</param>
        /// <returns>can executed or not.</returns>
        public bool OnCanCancel(object parameter)
        {
            return true;
        }
        #endregion



        public System.Windows.Window view;
    }
}
