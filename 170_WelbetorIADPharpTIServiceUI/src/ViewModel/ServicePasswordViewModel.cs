/*
 * Backs the service password dialog. The OK command parses the typed text as an unsigned 64-bit
 * number and compares it with the key from ServiceSecurity. It sets the flags the view binds to,
 * then reports the result through PasswordResultAction. The Cancel command calls
 * PasswordCancelAction. Both commands are gated by one shared enable flag, which is cleared while
 * a command runs so a second click is refused.
 */
using System;
using System.Windows.Input;
using Welbetor.IA.WPF.Toolkit.MVVM;
using Welbetor.IA.WPF.Toolkit.MVVM.Commands;
using Welbetor.IA.DPharpTI.Service.UI.Utility;
using ServicePasswordControl;


namespace Welbetor.IA.DPharpTI.Service.UI.ViewModel
{
    public class ServicePasswordViewModel : ObservableObject
    {
        /// <summary>
        /// Both commands use this as their CanExecute result. It is a plain field, so the view only
        /// sees a change after InvalidateRequerySuggested.
        /// </summary>
        private bool IsButtonEnable = true;
        private string securityPassword;
        private bool isSecurityPassword;
        private bool shownIncorrectMessage;
        private RelayCommand passwordOKCommand;
        private RelayCommand passwordCancelCommand;

        public string SecurityPassword
        {
            get
            {
                return securityPassword;
            }
            set
            {
                securityPassword = value;
                RaisePropertyChanged("SecurityPassword");
            }
        }

        public bool IsSecurityPassword
        {
            get
            {
                return isSecurityPassword;
            }
            set
            {
                isSecurityPassword = value;
                RaisePropertyChanged("IsSecurityPassword");
            }
        }

        public bool ShownIncorrectMessage
        {
            get
            {
                return shownIncorrectMessage;
            }
            set
            {
                shownIncorrectMessage = value;
                RaisePropertyChanged("ShownIncorrectMessage");
            }
        }

        public ICommand PasswordOKCommand
        {
            get
            {
                if (passwordOKCommand == null)
                {
                    passwordOKCommand = new RelayCommand(p => OnPasswordDlgOK(p), e => IsButtonEnable);
                }

                return passwordOKCommand;
            }
        }
        /// <summary>
        /// PasswordResult Action
        /// </summary>
        public Action<bool> PasswordResultAction { get; set; }
        private void OnPasswordDlgOK(object p)
        {
            // Disables OK and Cancel while the check and its callback run.
            IsButtonEnable = false;
            CommandManager.InvalidateRequerySuggested();
            var serviceSecurity = new ServiceSecurity();
            var key = serviceSecurity.GetKey();
            UInt64 userPassWord;
            // If parsing fails (empty, non-numeric, negative or too large text), userPassWord
            // stays 0, and 0 is what gets compared with the key.
            UInt64.TryParse(SecurityPassword, out userPassWord);
            if (userPassWord == key)
            {
                ShownIncorrectMessage = false;
                IsSecurityPassword = true;
            }
            else
            {
                IsSecurityPassword = false;
                ShownIncorrectMessage = true;
            }

            if (PasswordResultAction != null)
            {
                // The owner receives the same comparison result that set the flags, so it can move
                // to the next page on a match.
                PasswordResultAction(userPassWord == key);
            }
            // Re-enables the buttons only after the owner's callback has returned.
            IsButtonEnable = true;
            CommandManager.InvalidateRequerySuggested();
        }
        /// <summary>
        /// PasswordCancel Action
        /// </summary>
        public Action PasswordCancelAction { get; set; }
        public ICommand PasswordCancelCommand
        {
            get
            {
                if (passwordCancelCommand == null)
                {
                    passwordCancelCommand = new RelayCommand(p => OnPasswordDlgCancel(p), e => IsButtonEnable);
                }
                return passwordCancelCommand;
            }
        }

        private void OnPasswordDlgCancel(object p)
        {
            // Unlike OK, Cancel never sets the flag back, so both buttons stay disabled after a
            // cancel.
            IsButtonEnable = false;
            CommandManager.InvalidateRequerySuggested();

            if (PasswordCancelAction != null)
            {
                PasswordCancelAction();
            }
        }

    }
}
