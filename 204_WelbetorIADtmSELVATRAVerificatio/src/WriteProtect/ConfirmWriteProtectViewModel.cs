/*
 * Backs the write-protect confirmation dialog. It holds the dialog window and the verification
 * context. One command shows the hardware-switch image in another window, and the OK command
 * closes the dialog by setting its result to true.
 */
using System.Windows.Input;

using Welbetor.IA.Device.AdvFunc.UI;
using Welbetor.IA.WPF.Toolkit.MVVM.Commands;
using Welbetor.IA.SELVATRA.Verification.UI;
using Welbetor.IA.SELVATRA.Verification.UI.Model;

namespace Welbetor.IA.Dtm.SELVATRA.Verification.UI.HART.WriteProtect
{
	public class ConfirmWriteProtectViewModel
	{
		public System.Windows.Window view;
        public VerificationFunctionContext Context { get; private set; }
        /// <summary>
        /// A resource string that Context.GetConfigFilePath turns into the path of the image the
        /// hardware-switch command shows.
        /// </summary>
        private string HardwareSwitch_EnableWriteProtect = Welbetor.IA.SELVATRA.Verification.Resources.Resources.HardwareSwitchEnableWriteProtectHart;
		public ConfirmWriteProtectViewModel(VerificationFunctionContext context, System.Windows.Window view)
		{
			this.view = view;
            this.Context = context;
        }


        private RelayCommand enableHardwareSwicthCommand;
        public RelayCommand EnableHardwareSwicthCommand
        {
            get
            {
                // The command is created on first access and then reused, so every binding sees
                // the same instance.
                if (enableHardwareSwicthCommand == null)
                    enableHardwareSwicthCommand = new RelayCommand(p => OnEnableHardwareSwicthCommand(p));

                return enableHardwareSwicthCommand;

            }
        }
        DisplayImageInOtherWindowOperation reOpenImageOperation;
        private void OnEnableHardwareSwicthCommand(object parameter)
        {
            string imagePath = Context.GetConfigFilePath(HardwareSwitch_EnableWriteProtect);
            // Each call builds a new operation, which replaces the one kept in the field.
            reOpenImageOperation = new DisplayImageInOtherWindowOperation(imagePath);

            reOpenImageOperation.ReOpenImageCommand(Context, parameter);
        }

        private RelayCommand okCommand;
        public ICommand OKCommand
        {
            get
            {
                if (okCommand == null)
                    okCommand = new RelayCommand(OnOK, OnCanOK);

                return okCommand;
            }
        }
        public void OnOK(object parameter)
        {
            // Setting DialogResult on a modally shown window closes it and makes ShowDialog return
            // true.
            view.DialogResult = true;
        }
        public bool OnCanOK(object parameter)
        {
            // OK is always enabled.
            return true;
        }
    }
}
