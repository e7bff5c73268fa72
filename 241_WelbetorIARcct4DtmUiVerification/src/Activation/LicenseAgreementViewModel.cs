/*
 * View model for a modal window that shows a license text and closes only through its commands.
 * The constructor keeps the window, hooks its Loaded event and reads a Readme.txt under Program
 * Files into LicenseAgreement, whose setter raises change notification for bindings. Once the
 * window has loaded, its system-menu Close item is turned off. The window then closes through
 * OkCommand or CancelCommand, which set DialogResult to true or false.
 */
using Welbetor.IA.Rcct.Common;
using Welbetor.IA.WPF.Toolkit.MVVM;
using Welbetor.IA.WPF.Toolkit.Navigation;
using System;
using System.Windows.Controls.Primitives;
using System.Windows.Controls;
using System.IO;

namespace Welbetor.IA.Rcct4.Dtm.Ui.Verification2.Activation
{
    public class LicenseAgreementViewModel : ObservableObject
    {
        #region Fields
        public System.Windows.Window view;
        private RelayCommand okCommand;
        private RelayCommand cancelCommand;
        #endregion

        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public LicenseAgreementViewModel(System.Windows.Window view)
        {
            this.view = view;
            // The Close item is turned off here in Loaded rather than in the constructor; a null
            // view makes this line throw.
            this.view.Loaded += new System.Windows.RoutedEventHandler(view_Loaded);
            // The file is read synchronously, so construction waits until the text is loaded or
            // the read is skipped.
            GetString();
        }

        private void view_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            DisableCloseButton(view);
        }
        #endregion

        #region Command
        public System.Windows.Input.ICommand OkCommand
        {
            get
            {
                // Created on first read and reused on every later read.
                if (okCommand == null)
                    okCommand = new RelayCommand((p) => OnOK(p));
                return okCommand;
            }
        }

        void OnOK(object parameter)
        {
            // Setting DialogResult closes a window shown with ShowDialog and makes ShowDialog
            // return this value; WPF throws if the window was not shown modally.
            view.DialogResult = true;
        }

        public System.Windows.Input.ICommand CancelCommand
        {
            get
            {
                if (cancelCommand == null)
                    cancelCommand = new RelayCommand((p) => OnCancel(p), (p) => OnCanCancel(p));
                return cancelCommand;
            }
        }

        bool OnCanCancel(object p)
        {
            return true;
        }

        void OnCancel(object parameter)
        {
            view.DialogResult = false;
        }
        #endregion

        #region DisableCloseButton
        /// <summary>
        /// Dispatcher.Invoke runs the change synchronously on the window's thread, so callers on
        /// other threads can use it; a null window is ignored.
        /// </summary>
        public void DisableCloseButton(System.Windows.Window wnd)
        {
            if (wnd != null && wnd.Dispatcher != null)
            {
                wnd.Dispatcher.Invoke(new Action(() =>
                {
                    SystemMenuUtility.EnableSystemMenu(wnd, SystemMenus.SC_CLOSE, false);
                }));
            }
        }
        #endregion

        /// <summary>
        /// Counterpart of DisableCloseButton that passes true to turn SC_CLOSE back on, with the
        /// same null checks.
        /// </summary>
        public void EnablceCloseButton(System.Windows.Window wnd)
        {
            if (wnd != null && wnd.Dispatcher != null)
            {
                wnd.Dispatcher.Invoke(new Action(() =>
                {
                    SystemMenuUtility.EnableSystemMenu(wnd, SystemMenus.SC_CLOSE, true);
                }));
            }
        }

        #region GetString
        private void GetString()
        {
            // For a 32-bit process on 64-bit Windows, SpecialFolder.ProgramFiles resolves to the
            // x86 Program Files folder.
            string path = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles) ,@"welbetor\DTM\DTMev\Readme\Readme.txt");
            // A missing file leaves LicenseAgreement as its initial empty string.
            if (File.Exists(path))
            {
                try
                {

                    // Any read failure is caught below, so LicenseAgreement keeps its empty
                    // default.
                    string targetString = File.ReadAllText(path);
                    LicenseAgreement = targetString;
                }
                catch
                {
                }
            }
        }
        #endregion

        #region Properties
        private string licenseAgreement = string.Empty;

        public string LicenseAgreement
        {
            get { return licenseAgreement; }
            set
            {
                licenseAgreement = value;
                // Notification is raised on every set, even when the value is unchanged.
                RaisePropertyChanged("LicenseAgreement");
            }
        }
        #endregion
    }
}
