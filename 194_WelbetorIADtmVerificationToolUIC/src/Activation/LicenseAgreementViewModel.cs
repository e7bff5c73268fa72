/*
 * Backs the license agreement dialog. The OK and Cancel commands set the window's DialogResult,
 * which closes it and gives ShowDialog its true or false result. When the window loads, its
 * system-menu close command is disabled, so the dialog has to be left through these commands.
 */
using System;
using System.Windows.Input;
using Welbetor.IA.WPF.Toolkit.MVVM;
using Welbetor.IA.WPF.Toolkit.MVVM.Commands;
using System.Windows;
using Welbetor.IA.VerificationTool.UI;

namespace Welbetor.IA.Dtm.VerificationTool.UI.CA.HART.Activation
{
    public class LicenseAgreementViewModel : ObservableObject
    {
        /// <summary>
        /// The window whose DialogResult and system menu this model controls; it is set once, in
        /// the constructor.
        /// </summary>
        public Window view;
        public LicenseAgreementViewModel(Window view)
        {
            this.view = view;
          
            // Subscribed in the constructor, so the close command is disabled each time this
            // window raises Loaded.
            this.view.Loaded += new RoutedEventHandler(view_Loaded);
        }

        void view_Loaded(object sender, RoutedEventArgs e)
        {
            DisableCloseButton(this.view);
        }

        private RelayCommand okCommand = null;
        public ICommand OkCommand
        {
            get
            {
                if (this.okCommand == null)
                {
                    // Created on first access and reused afterwards; it has no can-execute
                    // delegate, so OK is always enabled.
                    this.okCommand = new RelayCommand(
                        (p) => this.OnOK(p));
                }
                return this.okCommand;
            }
        }

        private void OnOK(object parameter)
        {
            // Setting DialogResult on a window shown with ShowDialog closes it, and ShowDialog
            // then returns this value.
            this.view.DialogResult = true;
        }

        private RelayCommand cancelCommand = null;
        public ICommand CancelCommand
        {
            get
            {
                if (this.cancelCommand == null)
                {
                    this.cancelCommand = new RelayCommand(
                        (p) => this.OnCancel(p),
                        (p) => this.OnCanCancel(p));
                }
                return this.cancelCommand;
            }
        }

        private bool OnCanCancel(object p)
        {
            return true;
        }

        private void OnCancel(object parameter)
        {
            this.view.DialogResult = false;
        }

        #region SystemMenu Operation

        public void DisableCloseButton(Window wnd)
        {
            // Dispatcher.Invoke applies the change on the window's thread before this method
            // returns; a null window or dispatcher skips it.
            if (wnd != null && wnd.Dispatcher != null)
            {
                wnd.Dispatcher.Invoke((Action)(() =>
                {
                    Welbetor.IA.Dtm.VerificationTool.UI.CA.HART.Rollback.SystemMenuUtility.EnableSystemMenu(wnd, Welbetor.IA.Dtm.VerificationTool.UI.CA.HART.Rollback.SystemMenus.SC_CLOSE, false);
                }));
            }
        }

        public void EnablceCloseButton(Window wnd)
        {
            if (wnd != null && wnd.Dispatcher != null)
            {
                wnd.Dispatcher.Invoke((Action)(() =>
                {
                    Welbetor.IA.Dtm.VerificationTool.UI.CA.HART.Rollback.SystemMenuUtility.EnableSystemMenu(wnd, Welbetor.IA.Dtm.VerificationTool.UI.CA.HART.Rollback.SystemMenus.SC_CLOSE, true);
                }));
            }
        }

        /// <summary>
        /// Loads a readme text file under Program Files into LicenseAgreement; a missing file or a
        /// read error leaves the current value unchanged.
        /// </summary>
        private void GetString()
        {

            string readmePath;

            readmePath = System.IO.Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles),
                         "welbetor\\DTM\\DTMev\\Readme\\Readme.txt");

            
            if (System.IO.File.Exists(readmePath))
            {
                try
                {
                    string readText = System.IO.File.ReadAllText(readmePath);
                    LicenseAgreement = readText;
                }
                catch
                {
                }
            }
        }

        #endregion

        private string licenseAgreement = string.Empty;

        public string LicenseAgreement
        {
            get { return this.licenseAgreement; }
            // Raises PropertyChanged on every set, even when the value has not changed.
            set { this.licenseAgreement = value; RaisePropertyChanged("LicenseAgreement"); }
        }
    }
}
