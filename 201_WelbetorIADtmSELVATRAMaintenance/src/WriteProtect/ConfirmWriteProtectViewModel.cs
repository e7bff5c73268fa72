/*
 * View model for the confirmation dialog shown by
 * MaintenanceWriteProtectOperation.ShowConfigrmDlg. It holds the dialog window and the maintenance
 * context. Its hardware switch command tries to open an image from a path that the context derives
 * from a resource value. Its OK command sets the window's DialogResult to true, which closes a
 * window shown as a dialog and becomes that dialog's result.
 */
using System;
using System.Windows;
using System.Windows.Input;
using Welbetor.IA.Device.AdvFunc.UI.Utilities;
using Welbetor.IA.WPF.Toolkit.MVVM.Commands;
using Welbetor.IA.SELVATRA.Maintenance.UI;
using MaintenanceResources = Welbetor.IA.SELVATRA.Maintenance.Resources.Resources;

namespace Welbetor.IA.Dtm.SELVATRA.Maintenance.UI.HART.WriteProtect
{
    public class ConfirmWriteProtectViewModel
    {
        /// <summary>
        /// Kept so that OnOK can set DialogResult on the same window the context is showing.
        /// </summary>
        public Window view;
        public MaintenanceFunctionContext Context { get; private set; }

        RelayCommand enableHardwareSwicthCommand;
        RelayCommand okCommand;

        string HardwareSwitch_EnableWriteProtect = MaintenanceResources.HardwareSwitchEnableWriteProtectHart;

        public ConfirmWriteProtectViewModel(Window view, MaintenanceFunctionContext context)
        {
            this.view = view;
            this.Context = context;
        }

        /// <summary>
        /// Get the command of hardware
        /// </summary>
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

        /// <summary>
        /// Execute the command of hardware
        /// </summary>
        /// <param name="parameter"></param>
        private void OnEnableHardwareSwicthCommand(object parameter)
        {
            // Display returns false when the image cannot be shown; the message box is then raised
            // through BeginInvoke on a thread-pool thread, so this command handler returns without
            // waiting for it.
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
        /// Get the ok command
        /// </summary>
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

        /// <summary>
        /// Execute the ok command
        /// </summary>
        /// <param name="parameter"></param>
        public void OnOK(object parameter)
        {
            view.DialogResult = true;
        }

        /// <summary>
        /// Query whether the ok can be executed
        /// </summary>
        /// <param name="parameter"></param>
        /// <returns></returns>
        public bool OnCanOK(object parameter)
        {
            // OK is always enabled, so nothing in this view model blocks confirmation.
            return true;
        }

    }

}
