namespace Welbetor.IA.SELVATRA.Maintenance.UI.UserRole
{
    using System.Windows.Input;
    using Welbetor.IA.WPF.Toolkit.MVVM;
    using Welbetor.IA.WPF.Toolkit.MVVM.Commands;

    /// <summary>
    /// UserRoleCancellation ViewModel.
    /// </summary>
    public class UserRoleCancellationViewModel
    {
        #region Field
        /// <summary>
        /// Created on the first OKCommand read and reused afterwards.
        /// </summary>
        private RelayCommand okCommand;
        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="UserRoleCancellationViewModel"/> class.
        /// </summary>
        public UserRoleCancellationViewModel(System.Windows.Window view)
        {
            // The window is kept so OK can set its DialogResult, which closes a modal dialog.
            this.view = view;
        }

        #region Public Property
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
        #endregion

        #region Public Method
        /// <summary>
        /// OK button click event
        /// </summary>
        /// <param name="parameter">click event argumrnt</param>
        public void OnOK(object parameter)
        {
            // Setting DialogResult throws unless the window was shown with ShowDialog.
            this.view.DialogResult = true;
        }

        /// <summary>
        /// when ok command can be executed or not.
        /// </summary>
        /// <param name="parameter">click event parameter.</param>
        /// <returns>can executed or not.</returns>
        public bool OnCanOK(object parameter)
        {
            // OK is always enabled.
            return true;
        }
        #endregion

        public System.Windows.Window view;
    }
}
