/*
 * Backs a write-protect dialog window. OK and Cancel close the window by setting its DialogResult,
 * another command shows a hardware-switch picture through DisplayImageWithOSTool, and
 * InputPassword holds the typed password. Each command is created on the first read and then
 * reused. The window given to the constructor has to be opened with ShowDialog, because WPF allows
 * DialogResult to be set only on such a window. DisableCloseButton and EnablceCloseButton switch
 * the window's system-menu close entry on the window's dispatcher thread.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows;
using System.Windows.Input;

using Welbetor.IA.VerificationTool.UI.Model;
using Welbetor.IA.WPF.Toolkit.MVVM;
using Welbetor.IA.WPF.Toolkit.MVVM.Commands;

namespace Welbetor.IA.VerificationTool.UI.WriteProtect
{
    public class WriteProtectViewModel : ObservableObject
    {
        #region private field
        private string HardwareSwitch_EnableWriteProtect = "HardwareWriteProtectSW.png";

        public Window view = null;

        private RelayCommand enableHardwareSwicthCommand = null;

        private string inputPassword = null;
        private RelayCommand okCommand = null;
        private RelayCommand cancelCommand = null;
        #endregion

        public WriteProtectViewModel(Window view)
        {
            this.view = view;
        }

        public RelayCommand EnableHardwareSwicthCommand
        {
            get
            {
                if (enableHardwareSwicthCommand == null)
                {
                    enableHardwareSwicthCommand = new RelayCommand((p) => OnEnableHardwareSwicthCommand(p));
                }

                return enableHardwareSwicthCommand;
            }
        }
        /// <summary>
        /// Combines the folder of the executing assembly with the file name, and returns an empty
        /// string if that lookup throws.
        /// </summary>
        private string GetGetExecutingRelatedPath(string fileName)
        {
            try
            {
                String path = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                return Path.Combine(path, fileName);
            }
            catch (Exception exception)
            {
                exception.GetType();
            }
            return string.Empty;

        }

        private void OnEnableHardwareSwicthCommand(object parameter)
        {
            // The picture is passed by file name only, without a folder.
            DisplayImageWithOSTool.Display(HardwareSwitch_EnableWriteProtect);
        }
 

        public string InputPassword
        {
            get
            {
                // Reading the property rewrites the stored value without raising a change
                // notification. Null becomes an empty string, an empty string becomes eight
                // spaces, and a shorter value is right-padded to eight characters, so "abc"
                // becomes "abc" followed by five spaces.
                if (inputPassword != null)
                {
                    if (string.IsNullOrEmpty(inputPassword))
                    {
                        inputPassword = "        ";
                    }
                    else if (inputPassword.Length < 8)
                    {
                        inputPassword = inputPassword.PadRight(8);
                    }
                }
                else
                {
                    inputPassword = String.Empty;
                }
                return inputPassword;
            }

            set
            {
                inputPassword = value;
                RaisePropertyChanged("InputPassword");
            }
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
            // Setting DialogResult closes the dialog, and the value becomes the return value of
            // ShowDialog.
            view.DialogResult = true;
        }

        public ICommand CancelCommand
        {
            get
            {
                if (cancelCommand == null)
                {
                    // OnCanCancel returns true unconditionally, so Cancel is never disabled.
                    cancelCommand = new RelayCommand((p) => OnCancel(p), (p) => OnCanCancel(p));
                }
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
            if (wnd != null && wnd.Dispatcher != null)
            {
                // Invoke runs the delegate synchronously on the window's UI thread, so a caller on
                // another thread waits until the menu entry has been changed.
                wnd.Dispatcher.Invoke(delegate
                {
                    SystemMenuUtility.EnableSystemMenu(wnd, SystemMenus.SC_CLOSE, false);
                });
            }
        }

        public void EnablceCloseButton(Window wnd)
        {
            if (wnd != null && wnd.Dispatcher != null)
            {
                wnd.Dispatcher.Invoke(delegate
                {
                    SystemMenuUtility.EnableSystemMenu(wnd, SystemMenus.SC_CLOSE, true);
                });
            }
        }

    }
}
