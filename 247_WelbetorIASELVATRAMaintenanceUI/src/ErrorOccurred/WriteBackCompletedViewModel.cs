/*
 * View model for the notice shown after a write-back completes. It greys out the window's
 * system-menu Close entry once the window has loaded, which leaves OK as the way to close the
 * dialog. OK closes the dialog with DialogResult true.
 */
using System;
using Welbetor.IA.SELVATRA.Maintenance.UI.Model;
using System.Windows;
using Welbetor.IA.WPF.Toolkit.MVVM.Commands;
using System.Windows.Input;

namespace Welbetor.IA.SELVATRA.Maintenance.UI.ErrorOccurred
{
    public class WriteBackCompletedViewModel
    {
        private Window view;

        public WriteBackCompletedViewModel(Window view)
        {
            this.view = view;
            // Disabling Close needs the window handle, which exists by the time Loaded fires, so
            // the call is deferred until then.
            this.view.Loaded += new RoutedEventHandler(view_Loaded);
        }

        void view_Loaded(object sender, RoutedEventArgs e)
        {
            DisableCloseButton(view);
        }

        #region OK Command
        private RelayCommand okCommand;
        public ICommand OkCommand
        {
            get
            {
                if (okCommand == null)
                {
                    okCommand = new RelayCommand(p => this.OnOK(p));
                }
                return okCommand;
            }
        }

        private void OnOK(object parameter)
        {
            view.DialogResult = true;
        }
        #endregion

        private void DisableCloseButton(Window wnd)
        {
            if (wnd != null && wnd.Dispatcher != null)
            {
                // Loaded already runs on the UI thread, so Invoke executes the delegate
                // synchronously here. It runs before the handler returns.
                wnd.Dispatcher.Invoke(new Action(() =>
                {
                    SystemMenuUtility.EnableSystemMenu(wnd, SystemMenus.SC_CLOSE, false);
                }));
                
            }
        }
    }
}
