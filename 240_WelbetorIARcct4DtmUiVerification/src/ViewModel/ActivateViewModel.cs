/*
 * Drives the license activation step of the verification wizard. It looks up a stored license key,
 * sends an activation request, and on success asks which optional functions are enabled before
 * choosing the next verification state. Each request goes through ProcessMessage, and its reply
 * arrives in a callback that picks the next request or state: CheckValidation or OnActivate, then
 * page1_Activated, then OnCheckOptFunctionCodeCompleted, and, when the Tuhc option is on,
 * OnCheckResultCompleted and possibly TuchEnableRequest. One progress window is shared through
 * activateProgress, and each branch that ends the chain updates it with 100, disposes it and
 * clears the field. The next state is announced through OnMoveToNextState, while started and
 * completed notifications go through the base class handlers.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Input;
using Welbetor.IA.Rcct.Common;
using Welbetor.IA.Rcct.Common.Util;
using Welbetor.IA.Rcct4.Dtm.Ui.Verification.Properties;
using Welbetor.IA.Rcct.Dtm.Message.Verification.Request;
using Welbetor.IA.Rcct.Dtm.Message.Verification.Response;
using Fdt.Dtm;
using Fdt.Dtm.CommonComponent.Contract.UserInterface;
using Fdt.Frame.Ui;
using Welbetor.IA.Rcct.Common.Utilities;
using Welbetor.IA.Rcct.Common.DataTypes.Actions;
using Welbetor.IA.Rcct.Common.DataTypes;
using System.Windows;

namespace Welbetor.IA.Rcct4.Dtm.Ui.Verification.ViewModel
{
    /// <summary>
    /// View Model for Input License key user control 
    /// </summary>
    public class ActivateViewModel : VerificationViewModelBase, IDisposable
    {
        #region Private member
        /// <summary>
        /// Input license key
        /// </summary>
        private string licenseKey;

        /// <summary>
        /// License Validated
        /// </summary>
        private bool hasValidated = false;

        /// <summary>
        /// Progress shown during activation
        /// </summary>
        private IProgressUi activateProgress = null;

        #endregion
        #region Public Property
        /// <summary>
        /// Gets or sets whether the license key has been validated
        /// </summary>
        public bool HasValidated
        {
            // True when the key came from the registry in CheckValidation. page1_Activated writes
            // the key to the registry only when this is false, so a key typed in by the user is
            // saved after its first successful activation.
            get { return hasValidated; }
            set { hasValidated = value; }
        }
        /// <summary>
        /// Gets or sets input license key
        /// </summary>
        public string LicenseKey
        {
            // OnActivate reads this to build the activation request; an empty or whitespace-only
            // value stops activation with a message instead of sending a request.
            get { return licenseKey; }
            set { licenseKey = value; }
        }
        #endregion
        #region Events

        /// <summary>
        /// Raised with the state the wizard should show next; VerificationViewModel subscribes to
        /// it to set CurrentState. Every raise in this class is guarded by a null check because
        /// there may be no subscriber.
        /// </summary>
        public override event MoveToNext OnMoveToNextState;

        #endregion
        /// <summary>
        /// Create an instance of ActivateViewModel
        /// </summary>
        /// <param name="functionComponent"></param>
        public ActivateViewModel(IUserInterfaceFunctionComponent functionComponent) : base(functionComponent)
        {
        }
        /// <summary>
        /// Validate if there's input license Key
        /// </summary>
        /// <returns></returns>
        public VerificationState CheckValidation()
        {
            // Reports the Activate step as started before the registry lookup; the paths below
            // report completion either directly or through the activation callbacks.
            HandleOnVerificationActionExecutionStarted(this, new VerificationActionExecutionEventArgs(VerificationState.Activate));

            // Never reassigned, so the method always returns None; the real outcome is reported
            // through OnMoveToNextState and the completion notifications.
            VerificationState state = VerificationState.None;

            // A non-empty stored key skips the input form: the key is copied into LicenseKey and
            // activated at once.
            string licenseKey = RegistryUtilility.RetrieveRcctLicense();
            //first check if there's license key 
            if (!string.IsNullOrEmpty(licenseKey))
            {
                this.LicenseKey = licenseKey;
                // Marks the key as already stored, so a successful activation does not write it
                // back to the registry.
                this.HasValidated = true;
                //Validate the license Key
                OnActivate();
            }
            else
            {
                //it there's no license key
                //goto input license key
                HandleOnVerificationActionExecutionCompleted(this, new VerificationActionExecutionEventArgs(VerificationState.Activate));
                // With no stored key the wizard moves to the Activate state, which shows the
                // license key input form.
                GoToInputLicenseKey();
            }
            return state;
        }

        /// <summary>
        /// Move To input license key
        /// </summary>
        private void GoToInputLicenseKey()
        {
            // Also reused after a failed activation to send the user back to key input so they can
            // try another key.
            if (OnMoveToNextState != null)
            {
                OnMoveToNextState(VerificationState.Activate);
            }
        }
        /// <summary>
        /// Execute the license key activation
        /// </summary>
        public void OnActivate()
        {
            // Also runs when called from CheckValidation, so listeners can see two started
            // notifications for one activation.
            HandleOnVerificationActionExecutionStarted(this, new VerificationActionExecutionEventArgs(VerificationState.Activate));

            // Whitespace-only input, such as three spaces, counts as missing, so no request is
            // sent.
            if (string.IsNullOrWhiteSpace(LicenseKey))
            {
                Action action = new Action(() =>
                {
                    frameUi.ShowMessageBox(Resources.InvalidLicenseKey,
                    Resources.Rotamass,
                    System.Windows.MessageBoxButton.OK,
                    System.Windows.MessageBoxImage.Information);
                    HandleOnVerificationActionExecutionCompleted(this, new VerificationActionExecutionEventArgs(VerificationState.Activate));
                });
                // BeginInvoke runs the message box and the completion notification on a thread
                // pool thread, so OnActivate returns before the user closes the box.
                action.BeginInvoke(null, null); ;
            }
            else
            {
                Action showprogress = new Action(() =>
                {
                    activateProgress = frameUi.ShowProgress(Resources.Wait, null);
                });
                // The activation request is sent only from the completion callback of the progress
                // action, so activateProgress is already assigned before any reply handler tries
                // to close it.
                showprogress.BeginInvoke(new AsyncCallback(asyncResult =>
                {
                    ProcessMessage(new ActivateDtmRequestMessage(invokeId, LicenseKey), response =>
                        {
                            // The reply is matched by type; null or any other type ends the step
                            // with only a completed notification.
                            ActivateDtmResponseMessage activateResponse = response as ActivateDtmResponseMessage;

                            if (activateResponse == null)
                            {
                                HandleOnVerificationActionExecutionCompleted(this, new VerificationActionExecutionEventArgs(VerificationState.Activate));
                                return;
                            }
                            // Success needs IsActivated true and no ErrorInformation, so an
                            // activated reply that still carries error information takes the
                            // failure branch.
                            if (activateResponse.IsActivated == true && activateResponse.ErrorInformation == null)
                            {
                                page1_Activated();
                            }
                            else
                            {
                                // Closes the progress window before showing the failure message,
                                // then reports completion and returns to key input; it runs on a
                                // thread pool thread through BeginInvoke.
                                Action action1 = new Action(() =>
                                {
                                    //first remove progress bar info
                                    if (activateProgress != null)
                                    {
                                        activateProgress.UpdateProgress(new Fdt.ProgressInfo(100));
                                        activateProgress.Dispose();
                                        activateProgress = null;
                                    }
                                    frameUi.ShowMessageBox(Resources.ActivationFailed, Resources.Rotamass,
                                    System.Windows.MessageBoxButton.OK, MessageBoxImage.Information);
                                    HandleOnVerificationActionExecutionCompleted(this, new VerificationActionExecutionEventArgs(VerificationState.Activate));
                                    GoToInputLicenseKey();
                                });
                                action1.BeginInvoke(null, null);
                            }
                        });
                }), null);
            }
        }

        /// <summary>
        /// Action on Success activation
        /// </summary>
        private void page1_Activated()
        {
            try
            {
                //Save the license to registry if it is a new key
                if (!HasValidated)
                {
                    // Only a key typed in by the user (HasValidated false) is written; a key that
                    // came from the registry is not written again.
                    RegistryUtilility.WriteRcctLicenseKey(LicenseKey);
                }

                //First request to check if there's any optional functions
                ProcessMessage(new CheckOptFunctionCodeRequestMessage(invokeId), OnCheckOptFunctionCodeCompleted);

            }
            catch (Exception ex)
            {
                // An exception from the registry write or from sending the request is logged, and
                // the step ends with a completed notification.
                LoggerUtility.Log(ex.Message, ex.StackTrace);
                HandleOnVerificationActionExecutionCompleted(this, new VerificationActionExecutionEventArgs(VerificationState.Activate));
            }
        }

        /// <summary>
        /// Action on Success retrieve optional function code
        /// </summary>
        private void OnCheckOptFunctionCodeCompleted(DtmResponseMessage response)
        {
            // A null reply, one of another type, or one with HasError set goes to the error
            // branch, which closes the progress window, shows a generic error and calls
            // SendCloseRequest.
            var apiResponse = response as CheckOptFunctionCodeResponseMessage;
            if (apiResponse != null && !apiResponse.HasError)
            {
                // With the Tuhc option on, the progress window stays open while the Tuhc result is
                // checked; OnCheckResultCompleted closes it.
                if (apiResponse.IsTuhcEnabled)
                {
                    ProcessMessage(new CheckTuhcResultDtmRequestMessage(invokeId), OnCheckResultCompleted);
                }
                else
                {
                    if (activateProgress != null)
                    {
                        activateProgress.UpdateProgress(new Fdt.ProgressInfo(100));
                        activateProgress.Dispose();
                        activateProgress = null;
                    }
                    // Without the option the flow goes straight to the standard report, so both
                    // the completion notification and the next state are ReportViewerStandard.
                    HandleOnVerificationActionExecutionCompleted(this, new VerificationActionExecutionEventArgs(VerificationState.ReportViewerStandard));
                    if (OnMoveToNextState != null)
                    {
                        OnMoveToNextState(VerificationState.ReportViewerStandard);
                    }
                }
            }
            else
            {
                if (activateProgress != null)
                {
                    activateProgress.UpdateProgress(new Fdt.ProgressInfo(100));
                    activateProgress.Dispose();
                    activateProgress = null;
                }
                frameUi.ShowMessageBox(Welbetor.IA.Rcct.ResourceLibrary.Properties.Resources.MESSAGE_ERROR,
                                       Resources.Rotamass,
                                       System.Windows.MessageBoxButton.OK,
                                       System.Windows.MessageBoxImage.Error);
                HandleOnVerificationActionExecutionCompleted(this, new VerificationActionExecutionEventArgs(VerificationState.Activate));
                SendCloseRequest();
            }
        }

        /// <summary>
        /// Asks the user what to do with the Tuhc result: Yes starts TuchEnableRequest, No moves to
        /// a report state, and any other answer closes. A null reply instead closes progress, shows
        /// an error and calls SendCloseRequest.
        /// </summary>
        private void OnCheckResultCompleted(DtmResponseMessage response)
        {
            if (response != null)
            {              
                var apiResponse = response as CheckTuhcResultDtmResponseMessage;
                if (apiResponse != null)
                {
                    // The progress window is closed before the question box opens, so the two are
                    // never shown together.
                    if (activateProgress != null)
                    {
                        activateProgress.UpdateProgress(new Fdt.ProgressInfo(100));
                        activateProgress.Dispose();
                        activateProgress = null;
                    }
                    // A TuhcResult of 0 shows NotExecutedTuHc, and No leads to
                    // ReportViewerStandard; any other value, for example 1, shows ExecutedTuHc,
                    // and No leads to ReportViewer.
                    if (apiResponse.TuhcResult == 0)
                    {
                        MessageBoxResult boxResult = frameUi.ShowMessageBox(Properties.Resources.NotExecutedTuHc,
                                        Properties.Resources.Rotamass,
                                        MessageBoxButton.YesNoCancel,
                                        MessageBoxImage.Question);
                        // Cancel, which is also what closing a YesNoCancel box returns, falls to
                        // the final else and calls SendCloseRequest.
                        if (boxResult == MessageBoxResult.Yes)
                        {
                            TuchEnableRequest();
                        }
                        else if (boxResult == MessageBoxResult.No)
                        {
                            if (OnMoveToNextState != null)
                            {
                                OnMoveToNextState(VerificationState.ReportViewerStandard);
                            }
                        }
                        else
                        {
                            SendCloseRequest();
                        }
                    }
                    else
                    {
                        MessageBoxResult boxResult = frameUi.ShowMessageBox(Properties.Resources.ExecutedTuHc,
                                        Properties.Resources.Rotamass,
                                        MessageBoxButton.YesNoCancel,
                                        MessageBoxImage.Question);

                        if (boxResult == MessageBoxResult.Yes)
                        {
                            TuchEnableRequest();
                        }
                        else if (boxResult == MessageBoxResult.No)
                        {
                            if (OnMoveToNextState != null)
                            {
                                OnMoveToNextState(VerificationState.ReportViewer);
                            }
                        }
                        else
                        {
                            SendCloseRequest();
                        }
                    }
                }
                // Runs after the user's choice for any non-null reply, including a reply of
                // another type, and reports ReportViewerStandard even when the next state is
                // ReportViewer.
                HandleOnVerificationActionExecutionCompleted(this, new VerificationActionExecutionEventArgs(VerificationState.ReportViewerStandard));
            }
            else
            {
                if (activateProgress != null)
                {
                    activateProgress.UpdateProgress(new Fdt.ProgressInfo(100));
                    activateProgress.Dispose();
                    activateProgress = null;
                }
                frameUi.ShowMessageBox(Welbetor.IA.Rcct.ResourceLibrary.Properties.Resources.MESSAGE_ERROR,
                                       Resources.Rotamass,
                                       System.Windows.MessageBoxButton.OK,
                                       System.Windows.MessageBoxImage.Error);
                HandleOnVerificationActionExecutionCompleted(this, new VerificationActionExecutionEventArgs(VerificationState.Activate));
                SendCloseRequest();

            }
        }

        private void TuchEnableRequest()
        {
            // Opens a new progress window on the calling thread, because the previous one was
            // already disposed before the question box; OnTuchEnableCompleted closes it.
            activateProgress = frameUi.ShowProgress(Resources.Wait, null);
            // The reply to this request is not inspected: OnTuchEnableCompleted moves on whatever
            // it contains.
            ProcessMessage(new CheckTuhcEnabledDtmRequestMessage(invokeId, 0), OnTuchEnableCompleted);
        }

        private void OnTuchEnableCompleted(DtmResponseMessage obj)
        {
            if (activateProgress != null)
            {
                activateProgress.UpdateProgress(new Fdt.ProgressInfo(100));
                activateProgress.Dispose();
                activateProgress = null;
            }
            // Moves to ReportViewer for any reply, including null, and raises no completed
            // notification.
            if (OnMoveToNextState != null)
            {
                OnMoveToNextState(VerificationState.ReportViewer);
            }
        }

        public void Dispose()
        {
            // Closing the progress window is queued on a thread pool thread through BeginInvoke,
            // so Dispose returns before the window is disposed.
            Action dispo = new Action(() =>
            {
                if (activateProgress != null)
                {
                    activateProgress.UpdateProgress(new Fdt.ProgressInfo(100));
                    activateProgress.Dispose();
                    activateProgress = null;
                }
            });
            dispo.BeginInvoke(null, null);
        }
    }
}
