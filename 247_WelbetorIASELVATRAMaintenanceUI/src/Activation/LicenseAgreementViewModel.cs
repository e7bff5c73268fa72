/*
 * View model for the license agreement dialog. At construction it fills LicenseAgreement from a
 * readme file under Program Files. It also disables the window's close system-menu entry once the
 * window has loaded. OK and Cancel end the dialog by setting the window's DialogResult to true or
 * false. Enabling and disabling the close entry both run on the window's dispatcher.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Input;
using Welbetor.IA.WPF.Toolkit.MVVM;
using Welbetor.IA.WPF.Toolkit.MVVM.Commands;
using Welbetor.IA.SELVATRA.Maintenance.UI.Model;

namespace Welbetor.IA.SELVATRA.Maintenance.UI.Activation
{
    public class LicenseAgreementViewModel : ObservableObject
    {
        public Window view;

        public LicenseAgreementViewModel(Window view)
        {
            this.view = view;

            this.view.Loaded += new RoutedEventHandler(view_Loaded);

            // Runs synchronously, so LicenseAgreement is already filled, or left empty, when the
            // constructor returns.
            GetString();
        }

        #region Event Handlers

        void view_Loaded(object sender, RoutedEventArgs e)
        {
            this.DisableCloseButton(this.view);
        }

        #endregion

        #region Commands

        private RelayCommand okCommand;

        public ICommand OkCommand
        {
            get
            {
                // Created on first access and then cached, so every binding shares one command
                // instance.
                if (this.okCommand == null)
                    this.okCommand = new RelayCommand(parameter => this.OnOK(parameter));

                return this.okCommand;
            }
        }

        private void OnOK(object parameter)
        {
            // On a window shown with ShowDialog, setting DialogResult closes it and becomes the
            // value ShowDialog returns.
            this.view.DialogResult = true;
        }

        private RelayCommand cancelCommand;

        public ICommand CancelCommand
        {
            get
            {
                if (this.cancelCommand == null)
                    this.cancelCommand
                        = new RelayCommand(parameter => this.OnCancel(parameter),
                                           parameter => this.OnCanCancel(parameter));

                return this.cancelCommand;
            }
        }

        /// <summary>
        /// Always returns true, so the cancel command is never disabled.
        /// </summary>
        private bool OnCanCancel(object p)
        {
            return true;
        }

        private void OnCancel(object parameter)
        {
            this.view.DialogResult = false;
        }

        #endregion

        public void DisableCloseButton(Window wnd)
        {
            // Dispatcher.Invoke blocks until the UI thread has run the action, so a caller on
            // another thread still waits for it.
            if (wnd != null && wnd.Dispatcher != null)
                wnd.Dispatcher.Invoke(new Action(() =>
                    {
                        SystemMenuUtility.EnableSystemMenu(wnd, SystemMenus.SC_CLOSE, false);
                    }));
        }

        /// <summary>
        /// Counterpart of DisableCloseButton that passes true to re-enable the close entry.
        /// </summary>
        public void EnablceCloseButton(Window wnd)
        {
            if (wnd != null && wnd.Dispatcher != null)
                wnd.Dispatcher.Invoke(new Action(() =>
                {
                    SystemMenuUtility.EnableSystemMenu(wnd, SystemMenus.SC_CLOSE, true);
                }));
        }

        private string licenseAgreement = string.Empty;

        public string LicenseAgreement
        {
            get { return licenseAgreement; }
            set
            {
                licenseAgreement = value;
                // Raising the change lets a view bound before the text arrives show it.
                RaisePropertyChanged("LicenseAgreement");
            }
        }

        private void GetString()
        {
            // The path is a fixed folder under the Program Files special folder, and only its
            // existence is checked before reading.
            string SourceFilePath = System.IO.Path.Combine(System.Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles), "welbetor\\DTM\\DTMev\\Readme\\Readme.txt");
            if (File.Exists(SourceFilePath))
            {
                // Read errors are swallowed, leaving LicenseAgreement empty.
                try
                {
                    string line = File.ReadAllText(SourceFilePath);
                    LicenseAgreement = line;
                }
                catch
                {
                }
            }
        }
    }
}
