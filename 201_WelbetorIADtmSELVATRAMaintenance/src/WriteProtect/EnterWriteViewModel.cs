/*
 * View model for the password dialog shown by
 * MaintenanceWriteProtectOperation.ShowWriteProtectCancellationDlg. The view binds Password, which
 * raises change notification on each set, and the operation reads it after the dialog closes. OK
 * and Cancel set the window's DialogResult to true or false, which closes a window shown as a
 * dialog and becomes the dialog's result. The hardware switch command opens an image located
 * through the context and shows a message box if that fails.
 */
using System;
using System.Windows;
using System.Windows.Input;
using Welbetor.IA.Device.AdvFunc.UI.Utilities;
using Welbetor.IA.WPF.Toolkit.MVVM;
using Welbetor.IA.WPF.Toolkit.MVVM.Commands;
using Welbetor.IA.SELVATRA.Maintenance.UI;
using MaintenanceResources = Welbetor.IA.SELVATRA.Maintenance.Resources.Resources;

namespace Welbetor.IA.Dtm.SELVATRA.Maintenance.UI.HART.WriteProtect
{
    /// <summary>
    /// Enter wite view pmodel
    /// </summary>
    public class EnterWriteViewModel : ObservableObject
    {
        public Window view;
        public MaintenanceFunctionContext Context { get; private set; }

        string HardwareSwitch_EnableWriteProtect = MaintenanceResources.HardwareSwitchEnableWriteProtectHart;

        /// <summary>
        /// Enter write view model constructor
        /// </summary>
        public EnterWriteViewModel(Window view, MaintenanceFunctionContext context)
        {
            this.view = view;
            this.Context = context;
        }

        /// <summary>
        /// User password
        /// </summary>
        private string password;
        /// <summary>
        /// Holds the last value the user entered, or null if nothing was ever set. It is not
        /// cleared when the dialog is canceled, so callers must check the dialog result before
        /// using it.
        /// </summary>
        public string Password
        {
            get
            {
                return this.password;
            }
            set
            {
                this.password = value;
                RaisePropertyChanged("Password");
            }
        }

        /// <summary>
        /// Enable hardware switch command
        /// </summary>
        private RelayCommand enableHardwareSwicthCommand;
        public RelayCommand EnableHardwareSwicthCommand
        {
            get
            {
                if (this.enableHardwareSwicthCommand == null)
                {
                    this.enableHardwareSwicthCommand = new RelayCommand(p => this.OnEnableHardwareSwicthCommand(p));
                }
                return this.enableHardwareSwicthCommand;
            }
        }

        private void OnEnableHardwareSwicthCommand(object parameter)
        {
            // Same image lookup as the confirmation dialog: a false return from Display leads to a
            // message box raised asynchronously via BeginInvoke, so the handler returns at once.
            if (!DisplayImageWithDeaultTool.Display(Context.GetConfigFilePath(HardwareSwitch_EnableWriteProtect)))
            {
                Action act = () =>
                {
                    this.Context.UIFrame.ShowMessageBox(MaintenanceResources.Message_No_Find_Image_Failed);
                };
                act.BeginInvoke(null, null);
            }
        }

        /// <summary>
        /// on ok command
        /// </summary>
        private RelayCommand okCommand;
        public ICommand OKCommand
        {
            get
            {
                if (this.okCommand == null)
                {
                    this.okCommand = new RelayCommand(this.OnOK, this.OnCanOK);
                }
                return this.okCommand;
            }
        }
        public void OnOK(object parameter)
        {
            view.DialogResult = true;
        }

        /// <summary>
        /// OK and Cancel are both always enabled; OK is accepted even with an empty or null
        /// password.
        /// </summary>
        public bool OnCanOK(object parameter)
        {
            return true;
        }

        /// <summary>
        /// on Cancel command
        /// </summary>
        private RelayCommand cancelCommand;
        public ICommand CancelCommand
        {
            get
            {
                if (this.cancelCommand == null)
                {
                    this.cancelCommand = new RelayCommand(this.OnCancel, this.OnCanCancel);
                }
                return this.cancelCommand;
            }
        }
        public void OnCancel(object parameter)
        {
            // False marks the dialog as canceled, and the write protect operation passes that back
            // as its result.
            view.DialogResult = false;
        }

        public bool OnCanCancel(object parameter)
        {
            return true;
        }
    }
}
