/*
 * Drives the activation page of the verification wizard. When the user moves to it, the page
 * refreshes the DTM online state, loads any stored results and, for an online device, reads the
 * device type and then its VF order flag before deciding whether a license check is needed. A
 * valid order flag skips activation after an informational message; otherwise the activation model
 * checks the license at startup and, on failure, shows the page with a single Active custom
 * action. That action opens the license agreement dialog, and accepting it submits LicenseKey,
 * which either advances the wizard or closes the tool. The steps chain through asynchronous
 * callbacks, and Initialize must run before OnNext because it creates the activation model;
 * callbacks that show messages copy the dispatcher thread's UI culture onto their own thread and
 * restore it afterwards.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;

using Welbetor.IA.VerificationTool.UI.ViewModel;
using Welbetor.IA.WPF.Toolkit.Navigation;
using Welbetor.IA.VerificationTool.Resources;
using Welbetor.IA.Device.AdvFunc.UI;
using Welbetor.IA.VerificationTool.UI.Model;
using Welbetor.IA.VerificationTool.Datatypes.Messages;
using Welbetor.IA.VerificationTool.Datatypes;
using Welbetor.IA.VerificationTool.UI;
using Welbetor.IA.Device.AdvFunc.Datatypes.Message;
using Welbetor.IA.VerificationTool.Datatypes.TraceLog;
using FunctionContext = Welbetor.IA.Device.AdvFunc.UI.FunctionContext;

namespace Welbetor.IA.Dtm.VerificationTool.UI.CA.HART.Activation
{
    public class ActivateViewModel : WizardPageBase
    {
        /// <summary>
        /// Backing field for IsShowActivateView; it stays false until the startup license check
        /// reports failure.
        /// </summary>
        bool isShowActivateView = false;
        /// <summary>
        /// Created in Initialize and used by CheckVerification and OnActivate, so both depend on
        /// Initialize having run first.
        /// </summary>
        private ActivateOperationModel activateOperation = null;
        /// <summary>
        /// Replaced with a new instance on every LoadFromDataset call.
        /// </summary>
        private VerificationResultsAccess resultAccess;
        /// <summary>
        /// Starts true and is overwritten by the result of each startup or key activation check.
        /// </summary>
        private bool isLicenseKeyValidated = true;
        private string licenseKey = "";

        [Flags]
        public enum CustomActionIds
        {
            None = 0,
            /// <summary>
            /// Id given to the custom action item built in CheckVerification; it is what links that
            /// item back to InvokeCustomAction.
            /// </summary>
            Active = 2,
        }


        public ActivateViewModel(Wizard wizard, int id)
            : base(wizard, id)
        {
        }

        public override void InvokeCustomAction(int actionId)
        {
            // This is an equality test, not a flag test: only the exact value 2 opens the license
            // dialog, and a value such as 3 falls through to the base handler.
            if ((CustomActionIds)actionId == CustomActionIds.Active)
            {
                ShowLicenseAgreementView();
                return;
            }

            base.InvokeCustomAction(actionId);
        }

        /// <summary>
        /// BeginInvoke queues the dialog on the context dispatcher, so this method returns at once
        /// and the window is created on that dispatcher's thread.
        /// </summary>
        private void ShowLicenseAgreementView()
        {
            ((FunctionContext)this.VerificationContext).Dispatcher.BeginInvoke(new Action(() =>
            {
                LicenseAgreementView view = new LicenseAgreementView(this.VerificationContext);
                LicenseAgreementViewModel viewModel = new LicenseAgreementViewModel(view);
                view.DataContext = viewModel;
                // ShowDialog holds this dispatcher callback until the dialog sets DialogResult;
                // only true, from OK, continues to activation, while false or null leave the page
                // unchanged.
                bool? result = view.ShowDialog();
                if (result == true)
                {
                    this.OnActivate();
                }
                return;
            }));
        }

        /// <summary>
        /// Get or set whether to show the activate view.
        /// </summary>
        public bool IsShowActivateView
        {
            get
            {
                return this.isShowActivateView;
            }
            set
            {
                this.isShowActivateView = value;
                RaisePropertyChanged("IsShowActivateView");
            }
        }


        public override void Initialize(VerificationFunctionContext verifiContext)
        {
            // Base initialization runs first so that VerificationContext is set before the
            // activation model is built from it.
            base.Initialize(verifiContext);
            this.activateOperation = new ActivateOperationModel(this.VerificationContext);
        }

        public override void OnNext(IWizardPage from)
        {
            base.OnNext(from);
            // Entering the page starts the chain DoOnlineActivateCheck, LoadFromDataset, then
            // either ReadDeviceTypeID for an online device or CheckVerification directly.
            this.DoOnlineActivateCheck();
        }

        /// <summary>
        /// Chooses between skipping activation and checking the license. When
        /// IsDeviceVarificationValid is true, a background action shows the order-flag message and
        /// advances only on OK; otherwise OnStartupCheckActivate reports whether a license is
        /// active, advancing on true or, on false, showing the activate view with one Active action
        /// and notifying the frame through RaiseFunctionChanged.
        /// </summary>
        private void CheckVerification()
        {
            // The caller's UI culture is saved and replaced with the dispatcher thread's culture
            // for the synchronous part, then restored at the end; the asynchronous callbacks do
            // their own swap because they may run on other threads.
            System.Globalization.CultureInfo currentCulture = System.Threading.Thread.CurrentThread.CurrentUICulture;
            System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(this.VerificationContext.Dispatcher.Thread.CurrentUICulture.Name);
            if (this.VerificationContext.VerificationResult.IsDeviceVarificationValid)
            {

                Action deviceVarificationValidAction = () =>
                {
                    System.Globalization.CultureInfo currentCultureInNewThread = System.Threading.Thread.CurrentThread.CurrentUICulture;
                    System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(this.VerificationContext.Dispatcher.Thread.CurrentUICulture.Name);
                    if (this.VerificationContext.UIFrame.ShowMessageBox(Resources.Message_VFOrderFlag_Check,
                        Resources.Caption_Verification_Tool,
                        MessageBoxButton.OK,
                        MessageBoxImage.Asterisk) == MessageBoxResult.OK)
                    {
                        this.GoNext();
                    }
                    System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(currentCultureInNewThread.Name);
                };
                // Delegate BeginInvoke runs the action on a thread-pool thread, so the message box
                // does not hold up the completion callback that called this method.
                deviceVarificationValidAction.BeginInvoke(null, null);
            }
            else
            {
                this.activateOperation.OnStartupCheckActivate((result) =>
                                    {
                                        System.Globalization.CultureInfo currentCultureInNewThread = System.Threading.Thread.CurrentThread.CurrentUICulture;
                                        System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(this.VerificationContext.Dispatcher.Thread.CurrentUICulture.Name);
                                        this.IsLicenseKeyValidated = result;

                                        if (result)
                                        {
                                            this.GoNext();
                                        }
                                        else
                                        {
                                            this.IsShowActivateView = true;
                                            // Assigns a new list rather than appending, so
                                            // repeated failures still leave a single Active entry.
                                            this.specificActions = new List<YApplicationSpecificActionItemCustom>()
                                            {
                                                new YApplicationSpecificActionItemCustom((int)CustomActionIds.Active,
                                                    Resources.Label_Active, Resources.Label_Active, true, true)
                                            };
                                            this.RaiseFunctionChanged();
                                        }
                                        System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(currentCultureInNewThread.Name);
                                    });
            }
            System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(currentCulture.Name);
        }

        /// <summary>
        /// Reads the VF order flag and routes on it. The validity flag is set true only when the
        /// read succeeds with VFOrderFlag_Valid; a successful read with any value other than Valid
        /// or Invalid closes the tool, and a failed read still goes on to CheckVerification with
        /// the flag false, which leads to the license check.
        /// </summary>
        private void ReadVFOrderFlag()
        {

            GeneralEnhancedVerificationSequence sequence = new GeneralEnhancedVerificationSequence(this.VerificationContext);

            // StartBusy and IsBusy are set together here and are both cleared at the start of the
            // completion handler.
            this.VerificationContext.StartBusy();

            this.VerificationContext.IsBusy = true;

            sequence.SequenceCompleted = (s, e) =>
            {
                this.VerificationContext.EndBusy();

                this.VerificationContext.IsBusy = false;

                // The flag is reset before the result is inspected so that a true value left from
                // an earlier run cannot skip activation.
                this.VerificationContext.VerificationResult.IsDeviceVarificationValid = false;

                if (e.Result)
                {
                    if (this.VerificationContext.ReadWriteUtility.DeviceVariables.VFOrderFlag == VFOrderFlagType.VFOrderFlag_Valid)
                    {

                        this.VerificationContext.VerificationResult.IsDeviceVarificationValid = true;
                        this.CheckVerification();

                    }
                    else if (this.VerificationContext.ReadWriteUtility.DeviceVariables.VFOrderFlag == VFOrderFlagType.VFOrderFlag_Invalid)
                    {
                        this.CheckVerification();
                    }
                    else
                    {
                        ConnectionErrorMessageUtility.CloseVerificationTool(this.VerificationContext);
                    }
                }
                else
                {
                    this.CheckVerification();
                }
            };

            // The read is started only after SequenceCompleted is assigned, so the handler is in
            // place before any completion can be reported.
            sequence.ReadVFOrderFlag();
        }

        /// <summary>
        /// Get or set whether the license key is valid.
        /// </summary>
        public bool IsLicenseKeyValidated
        {
            get
            {
                return this.isLicenseKeyValidated;
            }
            set
            {
                this.isLicenseKeyValidated = value;
            }
        }

        /// <summary>
        /// Read by OnActivate once the license agreement dialog is accepted; the setter stores the
        /// value unchanged, and trimming happens only in OnActivate.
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

        /// <summary>
        /// Validates and submits the entered key. Surrounding whitespace is removed first, so a key
        /// of "   " becomes empty and only shows the invalid-key message on a background thread. A
        /// non-empty key goes to CheckActivateState: success advances the wizard, and failure shows
        /// an error and then asks the frame to close.
        /// </summary>
        private void OnActivate()
        {
            string activateCode = this.LicenseKey.Trim();

            if (string.IsNullOrEmpty(activateCode) || string.IsNullOrEmpty(activateCode.Trim()))
            {
                Action licenseKeyInvalidAction = () =>
                {
                    System.Globalization.CultureInfo currentCultureInNewThread = System.Threading.Thread.CurrentThread.CurrentUICulture;
                    System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(this.VerificationContext.Dispatcher.Thread.CurrentUICulture.Name);
                    this.VerificationContext.UIFrame.ShowMessageBox(
                           Resources.InvalidLicenseKey,
                           Resources.Caption_Verification_Tool,
                           MessageBoxButton.OK,
                           MessageBoxImage.Asterisk);
                    System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(currentCultureInNewThread.Name);
                };
                licenseKeyInvalidAction.BeginInvoke(null, null);
                return;
            }

            this.activateOperation.CheckActivateState(activateCode, (result) =>
                {
                    System.Globalization.CultureInfo currentCultureInNewThread = System.Threading.Thread.CurrentThread.CurrentUICulture;
                    System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(this.VerificationContext.Dispatcher.Thread.CurrentUICulture.Name);
                    this.IsLicenseKeyValidated = result;
                    if (result)
                    {
                        this.GoNext();
                    }
                    else
                    {
                        Action activationFailedAction = () =>
                        {
                            System.Globalization.CultureInfo currentCultureInThread = System.Threading.Thread.CurrentThread.CurrentUICulture;
                            System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(this.VerificationContext.Dispatcher.Thread.CurrentUICulture.Name);
                            this.VerificationContext.UIFrame.ShowMessageBox(Resources.ActivationFailed,
                                       Resources.Caption_Verification_Tool,
                                       MessageBoxButton.OK,
                                       MessageBoxImage.Hand);
                            // ShowMessageBox returns a result, so the close request is sent only
                            // after the user dismisses the error box.
                            this.VerificationContext.UIFrame.SendCloseRequest();
                            System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(currentCultureInThread.Name);
                        };
                        activationFailedAction.BeginInvoke(null, null);
                    }
                    System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(currentCultureInNewThread.Name);
                });
        }

        public override string Name
        {
            get
            {
                // Every read returns an empty page name.
                return string.Empty;
            }

        }

        private void DoOnlineActivateCheck()
        {
            // The online state is refreshed first so that LoadFromDataset can branch on
            // IsDeviceOnline; the bool handed to this callback is not used.
            this.UpdateDtmOnlineState((result) =>
            {
                this.LoadFromDataset();
            });
        }

        /// <summary>
        /// Update the dtm online state.
        /// </summary>
        /// <param name="onUpdated">Called when the update process is done.</param>
        private void UpdateDtmOnlineState(Action<bool> onUpdated)
        {
            ReadWriteUtility.UpdateDtmOnlineState(
                new GetDtmOnlineStateRequestMessage(),
                (result, error) =>
                {
                    // The online flag is stored in the shared context before onUpdated starts, and
                    // BeginInvoke runs the next step away from this callback's thread.
                    this.VerificationContext.IsDeviceOnline = result;
                    onUpdated.BeginInvoke(result, null, null);
                });
        }

        /// <summary>
        /// Load data from dataset.
        /// </summary>
        private void LoadFromDataset()
        {
            // Online devices go on to ReadDeviceTypeID and reach CheckVerification later through
            // ReadVFOrderFlag. Offline, the stored device info is used when the dataset loaded and
            // holds it; otherwise device info is requested from the function adaptor, and
            // CheckVerification runs without waiting for that request to finish.
            this.VerificationContext.StartBusy();

            this.resultAccess = new VerificationResultsAccess(this.VerificationContext);
            resultAccess.LoadFromDataset((result, error) =>
            {
                this.VerificationContext.EndBusy();

                // Records whether stored results were found, whatever the online state is.
                this.VerificationContext.HasLastResult = result;

                if (this.VerificationContext.IsDeviceOnline)
                {
                    this.ReadDeviceTypeID();
                }
                else
                {
                    // All three conditions must hold; for example, a dataset that loaded but has a
                    // null DeviceInfo still takes the adaptor path.
                    if (result && this.VerificationContext.VerificationResult != null && this.VerificationContext.VerificationResult.DeviceInfo != null)
                    {
                        this.VerificationContext.DeviceInfo = this.VerificationContext.VerificationResult.DeviceInfo;

                        this.RaisePropertyChanged("TargetImage");
                        // Asks WPF to re-evaluate the CanExecute state of its commands now that
                        // the device info has changed.
                        System.Windows.Input.CommandManager.InvalidateRequerySuggested();
                    }
                    else
                    {
                        this.VerificationContext.ReadWriteUtility.ReadDeviceInfoByIFunctionAdaptor(new GetDeviceTypeInfoFromBLRequestMessage(), (isSucceed, e) =>
                        {
                            this.RaisePropertyChanged("TargetImage");
                            System.Windows.Input.CommandManager.InvalidateRequerySuggested();
                        });
                    }

                    this.CheckVerification();
                }
            });
        }

        /// <summary>
        /// Set UI's property using DTM UI.
        /// </summary>
        private void InitUiDeviceInfo()
        {
            // Copies only the device type from the DTM UI into the context, and does nothing when
            // either the UI device info or the info it returns is null; the context's DeviceInfo
            // and its TypeInfo must already exist.
            if (this.VerificationContext.UIDeviceInfo != null)
            {
                Welbetor.IA.Device.AdvFunc.Datatypes.DeviceInfo info = this.VerificationContext.UIDeviceInfo.GetDeviceInfoFromDTMUI();
                if (info != null)
                {
                    this.VerificationContext.DeviceInfo.TypeInfo.DeviceType = info.TypeInfo.DeviceType;
                }
            }
        }
        /// <summary>
        /// Holds the latest device-type read sequence; each ReadDeviceTypeID call replaces it.
        /// </summary>
        private GeneralEnhancedVerificationSequence generalSequence = null;
        /// <summary>
        /// Read device type id.
        /// </summary>
        private void ReadDeviceTypeID()
        {
            this.VerificationContext.StartBusy();

            this.generalSequence = new GeneralEnhancedVerificationSequence(this.VerificationContext);
            // On success, the device info just read is copied into the verification result and the
            // trace log is restarted under a device-specific name before the order flag is read.
            // On failure the tool is closed, so no order-flag or license check follows.
            this.generalSequence.SequenceCompleted = (s, e) =>
            {
                this.VerificationContext.EndBusy();

                if (e.Result)
                {


                    this.VerificationContext.VerificationResult.DeviceInfo = this.VerificationContext.DeviceInfo;

                    TraceLog.Instance.Stop();
                    // The log name is built from the device ID; for example, an ID of "ABC" gives
                    // "ABC_VerificationTool". The running log is stopped first so that later trace
                    // output goes to this name.
                    TraceLog.Instance.Start(String.Format("{0}_VerificationTool", this.VerificationContext.DeviceInfo.DeviceID));
                    this.ReadVFOrderFlag();

                    this.RaisePropertyChanged("TargetImage");
                    System.Windows.Input.CommandManager.InvalidateRequerySuggested();
                }
                else
                {
                    ConnectionErrorMessageUtility.CloseVerificationTool(this.VerificationContext);
                }
            };
            this.generalSequence.ReadDeviceTypeID();
        }

        public string TargetImage
        {
            // Every device gets the same resource path, and each read also writes that path into
            // targetImage.
            get
            {
                targetImage = "/Welbetor.IA.VerificationTool.Resources;component/ADMAGCA.png";
                return targetImage;
            }
        }
        string targetImage = string.Empty;
    }
}
