/*
 * View model for the cancellation dialog, offering one OK command that closes the window with a
 * true dialog result.
 */
using Welbetor.IA.WPF.Toolkit.MVVM;
using System.Windows.Input;
using Welbetor.IA.WPF.Toolkit.MVVM.Commands;
using System.Windows;

namespace Welbetor.IA.SELVATRA.Verification.UI.UserRole
{
    public class UserRoleCancellationViewModel
    {
        public Window view;

        public UserRoleCancellationViewModel(Window view)
        {
            this.view = view;
        }

        RelayCommand okCommand;
        public ICommand OKCommand
        {
            get
            {
                if (this.okCommand == null)
                {
                    // Created on first read and reused; its can-execute check always returns true,
                    // so OK is never disabled.
                    this.okCommand = new RelayCommand(p => this.OnOK(p), p => this.OnCanOK(p));
                }
                return this.okCommand;
            }
        }
        public void OnOK(object parameter)
        {
            // In WPF, setting DialogResult closes a window opened with ShowDialog.
            view.DialogResult = true;
            return;
        }
        public bool OnCanOK(object parameter)
        {
            return true;
        }
    }
}
