/*
 * View model for the license agreement dialog that keeps the window from closing through its
 * system menu and closes it only through its commands. OK sets DialogResult to true and Cancel
 * sets it to false, which is what the caller's ShowDialog returns. The constructor hooks the
 * window's Loaded event to disable the close item and fills LicenseAgreement from a fixed text
 * file under Program Files.
 */
using Welbetor.IA.WPF.Toolkit.MVVM;
using Welbetor.IA.WPF.Toolkit.MVVM.Commands;
using System;
using System.IO;
using System.Windows;
using System.Windows.Input;

namespace Welbetor.IA.SELVATRA.Verification.UI.Activation
{
    public class LicenseAgreementViewModel : ObservableObject
    {
        public Window view;
        void view_Loaded(object sender, RoutedEventArgs e)
        {
            this.DisableCloseButton(view);
        }

        private string licenseAgreement = string.Empty;

        private RelayCommand okCommand;
        /// <summary>
        /// Created on first access and reused afterwards; it has no can-execute check, unlike
        /// CancelCommand.
        /// </summary>
        public ICommand OkCommand
        {
            get
            {
                if (this.okCommand == null)
                {
                    this.okCommand = new RelayCommand((p) =>
                    {
                        this.OnOK(p);
                    });
                }

                return this.okCommand;
            }
        }
        void OnOK(object parameter)
        {
            // Setting DialogResult closes the modal window; WPF throws if the window was not
            // opened with ShowDialog.
            view.DialogResult = true;
        }

        private RelayCommand cancelCommand;
        public ICommand CancelCommand
        {
            get
            {
                if (this.cancelCommand == null)
                {
                    this.cancelCommand = new RelayCommand((p) =>
                    {
                        this.OnCancel(p);
                    }, (p) =>
                    {
                        return this.OnCanCancel(p);
                    });
                }

                return this.cancelCommand;
            }
        }
        /// <summary>
        /// Cancel is always allowed.
        /// </summary>
        bool OnCanCancel(object p)
        {
            return true;
        }
        void OnCancel(object parameter)
        {
            view.DialogResult = false;
        }

        public LicenseAgreementViewModel(Window view)
        {
            this.view = view;
            this.view.Loaded+=new RoutedEventHandler(view_Loaded);
            this.GetString();
        }

        /// <summary>
        /// Runs synchronously on the window's dispatcher; a null window or dispatcher makes it do
        /// nothing. SC_CLOSE is the system menu entry switched off.
        /// </summary>
        public void DisableCloseButton(Window wnd)
        {
            if (wnd != null && wnd.Dispatcher != null)
            {
                wnd.Dispatcher.Invoke(new Action(() =>
                {
                    SystemMenuUtility.EnableSystemMenu(wnd, SystemMenus.SC_CLOSE, false);
                }), null);
            }
        }

        public void EnablceCloseButton(Window wnd) 
        {
            if (wnd != null && wnd.Dispatcher != null)
            {
                wnd.Dispatcher.Invoke(new Action(() =>
                {
                    SystemMenuUtility.EnableSystemMenu(wnd, SystemMenus.SC_CLOSE, true);
                }), null);
            }
        }

        private void GetString()
        {
            // A missing file or a read error leaves LicenseAgreement as an empty string.
            string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles), @"welbetor\DTM\DTMev\Readme\Readme.txt");

            if (File.Exists(path))
            {
                try
                {
                    string content = File.ReadAllText(path);
                    this.LicenseAgreement = content;
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Raises a change notification on each set, even when the value is unchanged.
        /// </summary>
        public string LicenseAgreement
        {
            get
            {
                return this.licenseAgreement;
            }
            set
            {
                this.licenseAgreement = value;
                this.RaisePropertyChanged("LicenseAgreement");
            }
        }
    }
}
