/*
 * View model for a modal error dialog. OK sets the owning window's DialogResult to true and Cancel
 * sets it to false; assigning DialogResult closes a window opened with ShowDialog and becomes
 * ShowDialog's return value. Each command is created on first access and then cached.
 */
using System.Windows;
using Welbetor.IA.Device.AdvFunc.Datatypes.Utility;
using Welbetor.IA.SELVATRA.Maintenance.UI.Controls;
using Welbetor.IA.WPF.Toolkit.MVVM.Commands;
using System.Windows.Input;

namespace Welbetor.IA.SELVATRA.Maintenance.UI.ErrorOccurred
{
    public class ErrorOccurredViewModel
    {
        /// <summary>
        /// The window whose DialogResult the commands set. It must have been shown with ShowDialog,
        /// because WPF throws when DialogResult is set on a window that is not modal.
        /// </summary>
        public Window view;

        public ErrorOccurredViewModel(Window view)
        {
            this.view = view;
        }

        private RelayCommand okCommand;
        public ICommand OKCommand
        {
            get
            {
                if (okCommand == null)
                {
                    okCommand = new RelayCommand(OnOK, OnCanOK);
                }
                return okCommand;
            }
        }

        public void OnOK(object parameter)
        {
            this.view.DialogResult = true;
        }

        /// <summary>
        /// Always returns true, so the OK button is never disabled.
        /// </summary>
        public bool OnCanOK(object parameter)
        {
            return true;
        }


        private RelayCommand cancelCommand;
        public ICommand CancelCommand
        {
            get
            {
                if (cancelCommand == null)
                {
                    cancelCommand = new RelayCommand(OnCancel, OnCanCancel);
                }
                return cancelCommand;
            }
        }

        public void OnCancel(object parameter)
        {
            view.DialogResult = false;
        }

        public bool OnCanCancel(object parameter)
        {
            return true;
        }
    }
}
