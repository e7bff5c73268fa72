/*
 * Backs the dialog that asks for a password to lift write protection. The view binds to Password,
 * and the caller reads it after the dialog closes. Like the confirmation model, it can show the
 * hardware-switch image in another window. OK sets DialogResult to true and Cancel sets it to
 * false, which closes the dialog either way. Both commands are always enabled.
 */
using System.Windows.Input;

using Welbetor.IA.Device.AdvFunc.UI;
using Welbetor.IA.WPF.Toolkit.MVVM;
using Welbetor.IA.WPF.Toolkit.MVVM.Commands;
using Welbetor.IA.SELVATRA.Verification.UI;
using Welbetor.IA.SELVATRA.Verification.UI.Model;

namespace Welbetor.IA.Dtm.SELVATRA.Verification.UI.HART.WriteProtect
{
	public class EnterWriteViewModel : ObservableObject
	{
		public System.Windows.Window view;
        public VerificationFunctionContext Context { get; private set; }
        /// <summary>
        /// Holds what the view last set, or null if nothing was entered.
        /// </summary>
        private string password;
        private string HardwareSwitch_EnableWriteProtect = Welbetor.IA.SELVATRA.Verification.Resources.Resources.HardwareSwitchEnableWriteProtectHart;
		public EnterWriteViewModel(VerificationFunctionContext context, System.Windows.Window view)
		{
			this.view = view;
            this.Context = context;
        }
        public string Password
        {
            get
            {
                return password;
            }
            set
            {
                password = value;
                // The change notice lets bindings pick up values that are set from code.
                base.RaisePropertyChanged("Password");
            }
        }       

        private RelayCommand enableHardwareSwicthCommand;
        public RelayCommand EnableHardwareSwicthCommand
        {
            get
            {
                if (enableHardwareSwicthCommand == null)
                    enableHardwareSwicthCommand = new RelayCommand(p => OnEnableHardwareSwicthCommand(p));

                return enableHardwareSwicthCommand;

            }
        }
        DisplayImageInOtherWindowOperation reOpenImageOperation;
        private void OnEnableHardwareSwicthCommand(object parameter)
        {
            string imagePath =Context.GetConfigFilePath(HardwareSwitch_EnableWriteProtect);
             // A fresh operation, built from the path resolved through the context, replaces the
             // stored one on each call.
             reOpenImageOperation = new DisplayImageInOtherWindowOperation(imagePath);
            
             reOpenImageOperation.ReOpenImageCommand(this.Context, parameter);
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
			// A true DialogResult closes the modal window, and the calling operation returns true
			// as its result.
			view.DialogResult = true;
        }
        public bool OnCanOK(object parameter)
        {
            return true;
        }
		private RelayCommand cancelCommand;
        public ICommand CancelCommand
        {
            get
            {
                if (cancelCommand == null)
                    cancelCommand = new RelayCommand(OnCancel, OnCanCancel);

                return cancelCommand;
            }
        }
        public void OnCancel(object parameter)
        {
			// A false DialogResult closes the window and makes ShowDialog return false, which the
			// calling operation passes on.
			view.DialogResult = false;
        }
        public bool OnCanCancel(object parameter)
        {
            return true;
        }
	}
}
