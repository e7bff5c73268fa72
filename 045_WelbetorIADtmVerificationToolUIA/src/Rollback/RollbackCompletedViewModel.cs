/*
 * View model for a rollback-completed dialog whose one OK command closes the window it was built
 * with, by setting that window's DialogResult to true.
 */
using System.Windows;
using System.Windows.Input;
using Welbetor.IA.WPF.Toolkit.MVVM.Commands;

namespace Welbetor.IA.Dtm.VerificationTool.UI.AXG.HART.Rollback
{
    public class RollbackCompletedViewModel
    {
        private Window view;
        private RelayCommand okCommand;
        public RollbackCompletedViewModel(Window view)
        {
            this.view = view;
        }

        public ICommand OkCommand
        {
            get
            {
                if (okCommand == null)
                {
                    okCommand = new RelayCommand((p) => OnOK(p));
                }
                return okCommand;
            }
        }

        private void OnOK(object parameter)
        {
            // WPF allows this only on a window opened with ShowDialog; there it closes the window
            // and ShowDialog returns true to the caller.
            view.DialogResult = true;
        }
    }
}
