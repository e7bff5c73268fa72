/*
 * View model for a modal license-agreement dialog. It keeps the window, greys out the window's
 * system-menu close item once the window has loaded, and closes the dialog through OK or Cancel
 * commands that set DialogResult to true or false. The text to show is exposed through a property
 * that raises change notification. A private reader can fill that property from a Readme file
 * under Program Files, and leaves the text as it was when the file is missing or unreadable.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using Welbetor.IA.Dtm.VerificationTool.UI.AXG.HART.Rollback;
using Welbetor.IA.WPF.Toolkit.MVVM;
using Welbetor.IA.WPF.Toolkit.MVVM.Commands;


namespace Welbetor.IA.Dtm.VerificationTool.UI.AXG.HART.Activation
{
   public class LicenseAgreementViewModel : ObservableObject
    {
        public Window view;

        public LicenseAgreementViewModel(Window view)
        {
            this.view = view;
            // Disabling waits for Loaded, by which point WPF has created the window's native
            // handle.
            this.view.Loaded += view_Loaded;
        }

        void view_Loaded(object sender, RoutedEventArgs e)
        {
            DisableCloseButton(view);
        }

        private RelayCommand okCommand;
        public ICommand OkCommand
        {
            get
            {
                // Created on first access and cached, so every binding gets the same command
                // instance.
                if (okCommand == null)
                    okCommand = new RelayCommand(p => OnOK(p));
                return okCommand;
            }
        }

        private void OnOK(object parameter)
        {
            // Setting DialogResult on a window opened with ShowDialog closes it and returns true
            // to the caller.
            view.DialogResult = true;
        }

        private RelayCommand cancelCommand;
        public ICommand CancelCommand
        {
            get
            {
                if (cancelCommand == null)
                    cancelCommand = new RelayCommand(p => OnCancel(p), p => OnCanCancel(p));
                return cancelCommand;
            }
        }

        private bool OnCanCancel(object p)
        {
            return true;
        }

        private void OnCancel(object parameter)
        {
            view.DialogResult = false;
        }

       


      

        public void DisableCloseButton(Window wnd)
        {
            if ((wnd != null) && (wnd.Dispatcher != null))
            {
                // Invoke runs synchronously on the window's UI thread, so a caller on any thread
                // waits until the menu state has changed.
                wnd.Dispatcher.Invoke(new Action(() =>
                {
                    SystemMenuUtility.EnableSystemMenu(wnd, SystemMenus.SC_CLOSE, false);
                }));
            }
        }

        public void EnablceCloseButton(Window wnd)
        {
            if ((wnd != null) && (wnd.Dispatcher != null))
            {
                wnd.Dispatcher.Invoke(new Action(() =>
                {
                    SystemMenuUtility.EnableSystemMenu(wnd, SystemMenus.SC_CLOSE, true);
                }));
            }
        }

        
        
        private void GetString()
        {
            string source = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles), @"welbetor\DTM\DTMev\Readme\Readme.txt");
            if (System.IO.File.Exists(source))
            {
                try
                {
                    // Any read failure is swallowed, and the text keeps its previous value, which
                    // is empty by default.
                    LicenseAgreement = System.IO.File.ReadAllText(source);
                }
                catch
                {
                }
            }
        }

        private string licenseAgreement = String.Empty;
        public string LicenseAgreement
        {
            get
            {
                return licenseAgreement;
            }
            set
            {
                licenseAgreement = value;
                // The notification lets a bound view refresh when the text is replaced.
                RaisePropertyChanged("LicenseAgreement");
            }
        }

    }
}
