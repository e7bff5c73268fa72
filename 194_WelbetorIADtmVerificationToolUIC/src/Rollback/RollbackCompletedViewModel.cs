/*
 * Backs the dialog shown after a rollback finishes. Its OK command is built on first read and sets
 * the window's DialogResult to true, which closes a window opened with ShowDialog.
 */
using System.CodeDom;
using System.Windows;
using System.Windows.Input;

using Welbetor.IA.WPF.Toolkit.MVVM;
using Welbetor.IA.WPF.Toolkit.MVVM.Commands;
namespace Welbetor.IA.Dtm.VerificationTool.UI.CA.HART.Rollback
{
    public class RollbackCompletedViewModel
    {
        Window view;

        RelayCommand okCommand;
        public RollbackCompletedViewModel(Window view)
        {
            this.view = view;
        }

        public ICommand OkCommand
        {
            get
            {
                // Created once and reused, so each binding that reads OkCommand gets the same
                // instance.
                if (okCommand == null)
                    okCommand = new RelayCommand(p => this.OnOK(p));
                return okCommand;
            }
        }

        void OnOK(object parameter)
        {
            this.view.DialogResult = true;
        }
    }
}
