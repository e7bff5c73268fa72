/*
 * Drives license activation for the maintenance UI. Built with a callback, it first checks the
 * saved license: success passes true to the callback, and failure sets IsShowActivateView so the
 * activation screen can appear. ActivateCommand shows the license agreement dialog on the UI
 * dispatcher. If the user accepts, the entered LicenseKey is checked with the device; success
 * validates and continues, and failure shows an error and asks the frame to close. An empty key is
 * rejected with a message before the dialog opens.
 */
using Welbetor.IA.WPF.Toolkit.MVVM;
using Welbetor.IA.WPF.Toolkit.MVVM.Commands;
using System.Windows.Input;
using Welbetor.IA.SELVATRA.AdvFunc.Datatypes.Utility;
using System;
using Welbetor.IA.SELVATRA.Maintenance.UI.Model;
using Welbetor.IA.SELVATRA.Maintenance.Resources;
using System.Windows;
using Welbetor.IA.Device.AdvFunc.Datatypes.Message;
using Welbetor.IA.Device.AdvFunc.Datatypes;

namespace Welbetor.IA.SELVATRA.Maintenance.UI.Activation
{
	public class ActivateViewModel : DataErrorInfoObject
	{
		private RelayCommand activeCommand;
		private bool isShowActivateView = false;
		private ActivateOperationModel activateOperation;
		/// <summary>
		/// Receives the final validation result; only the two-argument constructor sets it.
		/// </summary>
		private Action<bool> action { get; set; }
		public MaintenanceFunctionContext Context { get; private set; }

		#region Constructor

		/// <summary>
		/// Runs no license check and stores no callback.
		/// </summary>
		public ActivateViewModel(MaintenanceFunctionContext context)
		{
			Context = context;
		}

		public ActivateViewModel(MaintenanceFunctionContext context, Action<bool> action)
		{
			Context = context;
			this.action = action;
			// When no key is saved, OnStartupCheckActivate reports false synchronously, so
			// IsShowActivateView is already true when this constructor returns.
			this.CheckMaintenanceActivateState();
		}

		#endregion

		#region command
		public ICommand ActivateCommand
		{
			get
			{
				// The command is created on first access and cached, so bindings always get the
				// same instance.
				return activeCommand ?? (activeCommand = new RelayCommand((object p) => { this.OnActivate(p); }));
			}
		}

		#endregion

		/// <summary>
		///新添加，说明当Toollicense为空的是否显示激活界面
		/// </summary>
		public bool IsShowActivateView
		{
			get
			{
				return isShowActivateView;
			}
			set
			{
				isShowActivateView = value;
				RaisePropertyChanged("IsShowActivateView");
			}
		}

		private void OnActivate(object parameter)
		{
			this.ShowLicenseAgreementView();
		}

		private void GoNext(bool isLicenseKeyValidated)
		{
			this.action(isLicenseKeyValidated);
		}

		private void ShowLicenseAgreementView()
		{
			// Invoke runs the dialog on the UI thread and blocks the caller until the lambda
			// finishes.
			this.Context.Dispatcher.Invoke(() =>
			{
				var licenseAggreementView = new LicenseAgreementView(Context.GetLicenseAgreementFilePath());
				var licenseAgreementViewModel = new LicenseAgreementViewModel(licenseAggreementView);
				licenseAggreementView.DataContext = licenseAgreementViewModel;
                var licenseKey = this.LicenseKey;
                // A blank or whitespace key stops here, after the agreement view is built but
                // before it is shown, so the user never sees the dialog.
                if (string.IsNullOrEmpty(licenseKey) || string.IsNullOrEmpty(licenseKey.Trim()))
                {
                    // Delegate BeginInvoke runs the message box on a thread-pool thread, so the
                    // dispatcher lambda returns without waiting for it.
                    new Action(() =>
                    {
                        this.Context.UIFrame.ShowMessageBox(Welbetor.IA.SELVATRA.Maintenance.Resources.Resources.InvalidLicenseKey,
                            Welbetor.IA.SELVATRA.Maintenance.Resources.Resources.PopupWnd_Tile, MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    }).BeginInvoke(null, null);
                    return;
                }

				// ShowDialog returns a nullable bool; only an explicit true proceeds, and
				// cancelling leaves every state unchanged.
				if (Context.ShowDialog(licenseAggreementView) == true)
				{
					this.OnActivate();
				}
			});
        }

        /// <summary>
        /// Replaces the stored ActivateOperationModel with a new one on each call.
        /// </summary>
        public void CheckMaintenanceActivateState()
        {
            activateOperation = new ActivateOperationModel(Context);
            activateOperation.OnStartupCheckActivate(r =>
            {
                // The result is stored before branching, so bindings see false as well as true.
                this.IsLicenseKeyValidated = r;
                if (r)
                {
                    this.GoNext(r);
                }
                else
                {
                    this.IsShowActivateView = true;
                }
            });
        }

        #region license

        /// <summary>
        /// Starts true so a bound view shows no invalid-key state before any check has run.
        /// </summary>
        bool isLicenseKeyValidated = true;

        public bool IsLicenseKeyValidated
        {
            get
            {
                return isLicenseKeyValidated;
            }

            set
            {
                isLicenseKeyValidated = value;
                RaisePropertyChanged("IsLicenseKeyValidated");
            }
        }

        string licenseKey = "";

        /// <summary>
        /// The setter raises no change notification; the value is only read when activation starts.
        /// </summary>
        public string LicenseKey
        {
            get
            {
                return licenseKey;
            }

            set
            {
                licenseKey = value;
            }
        }

        private void OnActivate()
        {
            activateOperation = new ActivateOperationModel(Context);
            var licenseKey = this.LicenseKey;

            // A failed check leaves IsLicenseKeyValidated unchanged and never calls the callback.
            activateOperation.CheckActivateState(licenseKey, r =>
            {
                if (r)
                {
                    this.IsLicenseKeyValidated = r;
                    this.GoNext(r);
                }
                else
                {
                    // Runs on a thread-pool thread; the close request is sent only after
                    // ShowMessageBox returns.
                    new Action(()=>{
                        this.Context.UIFrame.ShowMessageBox(Welbetor.IA.SELVATRA.Maintenance.Resources.Resources.ActivationFailed,
						Welbetor.IA.SELVATRA.Maintenance.Resources.Resources.PopupWnd_Tile, MessageBoxButton.OK, MessageBoxImage.Hand);
                        this.Context.UIFrame.SendCloseRequest();
                    }).BeginInvoke(null, null);
                }
            });
        }

        #endregion
    }
}
