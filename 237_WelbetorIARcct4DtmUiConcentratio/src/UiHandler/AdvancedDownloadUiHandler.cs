/*
 * Runs an advanced concentration-coefficient download to a device as a chain of asynchronous DTM
 * request steps, and hands any other request type to the next handler. Each step builds a
 * one-message request list and starts it as a UI DtmOperation on the event thread. Its completion
 * handler reads the first response and either starts the next step or ends the sequence. The steps
 * run in order: support check, read existing coefficients, clear them, read the SI-only flag, read
 * device units, optionally write units, then write the coefficients. The caller's callback travels
 * through the chain as the async state and is cast back to Action<RcctBaseResponseMessage> to
 * report the end with an empty response. Two fields are shared by all steps: the request stored by
 * ProcessMessage, which later steps read for the set number and units, and the progress window,
 * which is opened at the start, before clearing and before writing, and closed through
 * CloseAdvancedProgress.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Fdt;
using Fdt.Dtm;
using Fdt.Dtm.CommonComponent.Contract.DtmOperations;
using Fdt.Dtm.CommonComponent.Contract.UserInterface;
using Fdt.Dtm.CommonComponent.Infrastructure.DtmOperations;
using Fdt.Frame.Ui;
using Welbetor.IA.Rcct.BaseMessage;
using Welbetor.IA.Rcct.Common;
using Welbetor.IA.Rcct.Common.Utilities;
using Welbetor.IA.Rcct.Dtm.Message.Concentration.Request;
using Welbetor.IA.Rcct.Dtm.Message.Concentration.Response;
using Welbetor.IA.Rcct4.Dtm.Ui.Concentration.Properties;
using Welbetor.IA.Rcct4.Message.Request;
using Welbetor.IA.Rcct4.Message.Response;

namespace Welbetor.IA.Rcct4.Dtm.Ui.Concentration.UiHandler
{
    /// <summary>
    /// Advanced download handler class.
    /// </summary>
    internal class AdvancedDownloadUiHandler : BaseUiHandler
    {
        /// <summary>
        /// Message requested to be down loaded.
        /// </summary>
        private Rcct4AdvancedDownloadRequestMessage downloadRequestMessage;

        /// <summary>
        /// The advanced progress value.
        /// </summary>
        private IProgressUi advancedProgress;

        /// <summary>
        /// Initializes a new instance of the <see cref="AdvancedDownloadUiHandler"/> class.
        /// </summary>
        /// <param name="dtmComponent">DTM component.</param>
        internal AdvancedDownloadUiHandler(IUserInterfaceFunctionComponent dtmComponent)
            : base(dtmComponent)
        {
        }

        /// <summary>
        /// Process the message for the advanced download.
        /// </summary>
        /// <param name="rcctRequestMessage">The input request message</param>
        /// <param name="callback">The callback to be returned to.</param>
        internal override void ProcessMessage(RcctBaseRequestMessage rcctRequestMessage, Action<RcctBaseResponseMessage> callback = null)
        {
            // Do work.
            this.downloadRequestMessage = rcctRequestMessage as Rcct4AdvancedDownloadRequestMessage;

            // A null result means the request is another message type, so it goes to the successor
            // unchanged with the same callback. If no successor is set, the request is dropped
            // here and the callback is never invoked.
            if (this.downloadRequestMessage == null)
            {
                // The request is not handled by this handler.
                if (this.Successor != null)
                {
                    // Call the next successor.
                    this.Successor.ProcessMessage(rcctRequestMessage, callback);
                }

                // Returning here keeps the download sequence and its progress window from starting
                // for requests this handler does not own.
                return;
            }
            else
            {
                // The progress window is opened before the support check below starts, so the
                // field is assigned before any completion handler can close it.
                Action prCheckAction = () =>
                {
                    // This window stays open across the support check and the read of existing
                    // coefficients, and is first closed in OnReadExistingCoefsCompleted or on a
                    // failure branch of the support check.
                    this.advancedProgress = this.dtmComponent.FrameUi.ShowProgress(RcctResources.Wait, null);
                };
                // The lambda is invoked at once on the current thread, so the window exists before
                // the first DTM request is started.
                prCheckAction();

                // The callback is passed on as an object and comes back to each completion handler
                // as IAsyncResult.AsyncState.
                this.CheckConcentrationMeasurement(callback);
            }
        }

        /// <summary>
        /// Check the Concentration Measurement support.
        /// </summary>
        /// <param name="callback">The callback to be invoked.</param>
        private void CheckConcentrationMeasurement(object callback)
        {
            // Starts the chain with one read of the device's concentration measurement support
            // value, tagged with the function's InvokeId like every request in this handler.
            var dtmRequest = new ReadConcMeasurementDtmRequestMessage(this.dtmComponent.Function.InvokeId);
            var dtmRequestList = new FdtList<DtmRequestMessage> { dtmRequest };

            // The lambda only begins the send; the result is handled in
            // OnCheckConcentrationMeasurementCompleted, which receives the callback back as the
            // async state.
            DtmOperation concCheckOperation = new DtmOperation(
                "CheckConcentrationMeasurement",
                (context) =>
                {
                    this.dtmComponent.DtmUiMessaging.BeginSendMessages(dtmRequestList, null, this.OnCheckConcentrationMeasurementCompleted, callback);
                }
                );

            // The operation is started as a UI operation on the event thread under the same name,
            // and each later step repeats this pattern.
            this.dtmComponent.DtmOperation.Start(
                "CheckConcentrationMeasurement",
                concCheckOperation,
                DtmOperationExecutionType.UI,
                DtmOperationThreadType.EventThread);
        }

        /// <summary>
        /// Called after Check concentration measurement operation on completion.
        /// </summary>
        /// <param name="result">The async result.</param>
        private void OnCheckConcentrationMeasurementCompleted(IAsyncResult result)
        {
            try
            {
                // EndSendMessages is called inside the try, so an exception it raises lands in the
                // catch below, which still closes the progress window and reports completion.
                var responses = this.dtmComponent.DtmUiMessaging.EndSendMessages(result);
                if (responses != null && responses.Count > 0)
                {
                    // Only the first response is examined; a missing or other-typed first response
                    // is treated as a failure.
                    if (responses[0] != null && responses[0] is ReadConcMeasurementDtmResponseMessage)
                    {
                        int ConcentrationMeasurementSupported = (responses[0] as ReadConcMeasurementDtmResponseMessage).ConcentrationMeasurementSupported;

                        // The device type decides which support values count as advanced support.
                        // Because this check runs before the comparison with 0, a 0 in that list
                        // would continue the download instead of showing the inhibit message.
                        var concSupportNo = VersionUtility.GetAdvancedConcentrationMeasurementSupport(DtmInfo.DeviceTypeId);
                        if (concSupportNo.Contains(ConcentrationMeasurementSupported))
                        {
                            // On support the progress window is left open and the chain moves on
                            // to reading existing coefficients for the requested set.
                            this.ReadExistingCoefs(result.AsyncState);
                        }
                        else if (ConcentrationMeasurementSupported == 0)
                        {
                            // Value 0 leads to the inhibit message, and any other value not in the
                            // list leads to the general message in the last branch. In both, the
                            // window is closed before the box is shown and the callback runs after
                            // the box returns.
                            this.CloseAdvancedProgress();

                            this.dtmComponent.FrameUi.ShowMessageBox(
                                string.Format(RcctResources.ConcentrationMeasurement_Inhibit, RcctResources.Advanced),
                                RcctResources.Rotamass,
                                MessageBoxButton.OK,
                                MessageBoxImage.Asterisk);

                            // The callback is optional; when present it gets an empty
                            // Rcct4AdvancedDownloadResponseMessage, the same response used
                            // throughout this handler to report that the sequence has ended.
                            if (result.AsyncState != null)
                            {
                                ((Action<RcctBaseResponseMessage>)result.AsyncState).Invoke(new Rcct4AdvancedDownloadResponseMessage());
                            }
                        }
                        else
                        {
                            this.CloseAdvancedProgress();

                            this.dtmComponent.FrameUi.ShowMessageBox(
                                string.Format(RcctResources.ConcentrationMeasurement, RcctResources.Advanced),
                                RcctResources.Rotamass,
                                MessageBoxButton.OK,
                                MessageBoxImage.Asterisk);

                            if (result.AsyncState != null)
                            {
                                ((Action<RcctBaseResponseMessage>)result.AsyncState).Invoke(new Rcct4AdvancedDownloadResponseMessage());
                            }
                        }
                    }
                    else
                    {
                        // Here the callback is invoked before the failure box appears, whereas in
                        // the two branches above the box comes first.
                        this.CloseProgressAndExecuteCallback(result);

                        this.dtmComponent.FrameUi.ShowMessageBox(RcctResources.Failed, RcctResources.Rotamass, MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                }
                else
                {
                    this.CloseProgressAndExecuteCallback(result);

                    this.dtmComponent.FrameUi.ShowMessageBox(RcctResources.Failed, RcctResources.Rotamass, MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
            catch (Exception ex)
            {
                // On an exception the error is logged, the window closed and the callback invoked
                // before the failure box, so the caller is notified before any box is shown.
                LoggerUtility.Log(ex.Message, ex.StackTrace);
                this.CloseAdvancedProgress();

                if (result.AsyncState != null)
                {
                    ((Action<RcctBaseResponseMessage>)result.AsyncState).Invoke(new Rcct4AdvancedDownloadResponseMessage());
                }

                this.dtmComponent.FrameUi.ShowMessageBox(RcctResources.Failed, RcctResources.Rotamass, MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Close the progress window and notify the callback.
        /// </summary>
        /// <param name="result">Async result.</param>
        private void CloseProgressAndExecuteCallback(IAsyncResult result)
        {
            // Shared ending for failure and cancel branches. Closing is harmless when the window
            // is already gone, so in that case only the callback runs.
            this.CloseAdvancedProgress();

            // AsyncState is the object handed to BeginSendMessages, which in this chain is the
            // callback from ProcessMessage, so the cast to Action<RcctBaseResponseMessage> matches
            // it.
            if (result.AsyncState != null)
            {
                ((Action<RcctBaseResponseMessage>)result.AsyncState).Invoke(new Rcct4AdvancedDownloadResponseMessage());
            }
        }

        /// <summary>
        /// Close advanced progress.
        /// </summary>
        private void CloseAdvancedProgress()
        {
            // The null check and the reset to null below let this run more than once in one pass
            // without effect the second time, as happens in OnWriteCoefsCompleted at the start and
            // again in finally.
            if (this.advancedProgress != null)
            {
                // The window is moved to 100 before it is disposed.
                this.advancedProgress.UpdateProgress(new ProgressInfo(100));
                this.advancedProgress.Dispose();
                this.advancedProgress = null;
            }
        }

        /// <summary>
        /// Read existing coefs.
        /// </summary>
        /// <param name="callback">The callback.</param>
        private void ReadExistingCoefs(object callback)
        {
            // Reads whether coefficients already exist for the set number of the stored request,
            // while the window opened in ProcessMessage is still showing.
            var dtmRequest = new ReadCoefficientDtmRequestMessage(this.dtmComponent.Function.InvokeId, this.downloadRequestMessage.SetInfo.SetNumber);
            var dtmRequestList = new FdtList<DtmRequestMessage> { dtmRequest };

            DtmOperation readCoefOperation = new DtmOperation(
                "ReadExistingCoefs",
                (context) =>
                {
                    this.dtmComponent.DtmUiMessaging.BeginSendMessages(dtmRequestList, null, this.OnReadExistingCoefsCompleted, callback);
                }
                );

            this.dtmComponent.DtmOperation.Start(
                "ReadExistingCoefs",
                readCoefOperation,
                DtmOperationExecutionType.UI,
                DtmOperationThreadType.EventThread);
        }

        /// <summary>
        /// Called after read existing coef method on completion.
        /// </summary>
        /// <param name="result">The async result.</param>
        private void OnReadExistingCoefsCompleted(IAsyncResult result)
        {
            try
            {
                var responses = this.dtmComponent.DtmUiMessaging.EndSendMessages(result);
                // The window is closed as soon as the response arrives, before any branch, so it
                // is gone before the overwrite question below; ClearExistingCoefs opens a fresh
                // one.
                this.CloseAdvancedProgress();

                if (responses != null && responses.Count > 0)
                {
                    if (responses[0] != null && responses[0] is ReadCoefficientDtmResponseMessage)
                    {
                        // FirstOrDefault returns the same element as responses[0], already checked
                        // to be a ReadCoefficientDtmResponseMessage.
                        bool hasCoefficient = ((ReadCoefficientDtmResponseMessage)responses.FirstOrDefault()).HasCoefficient;

                        bool proceedWithDownload = true;
                        if (hasCoefficient)
                        {
                            // The user is asked only when coefficients exist; with none present
                            // the download proceeds without a question.
                            MessageBoxResult result1 = this.dtmComponent.FrameUi.ShowMessageBox(RcctResources.CoefficientAlreadyExists, RcctResources.Rotamass, MessageBoxButton.YesNo);
                            // Only No stops the sequence, and Yes keeps proceedWithDownload true.
                            // Since the window is already closed, the call below only invokes the
                            // callback, with no message box.
                            if (result1 == MessageBoxResult.No)
                            {
                                proceedWithDownload = false;

                                // If the user doesn't want to proceed we should complete the operation
                                this.CloseProgressAndExecuteCallback(result);
                            }
                        }

                        if (proceedWithDownload)
                        {
                            // Proceeding starts by clearing the set's existing coefficients before
                            // anything is written.
                            this.ClearExistingCoefs(result.AsyncState);
                        }
                    }
                    else
                    {
                        this.CloseProgressAndExecuteCallback(result);

                        this.dtmComponent.FrameUi.ShowMessageBox(RcctResources.Failed, RcctResources.Rotamass, MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                }
                else
                {
                    this.CloseProgressAndExecuteCallback(result);

                    this.dtmComponent.FrameUi.ShowMessageBox(RcctResources.Failed, RcctResources.Rotamass, MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
            catch (Exception ex)
            {
                LoggerUtility.Log(ex.Message, ex.StackTrace);
                this.CloseAdvancedProgress();

                if (result.AsyncState != null)
                {
                    ((Action<RcctBaseResponseMessage>)result.AsyncState).Invoke(new Rcct4AdvancedDownloadResponseMessage());
                }

                // This catch shows the download-failed text, whereas the other failure branches of
                // this step show the general failure text.
                this.dtmComponent.FrameUi.ShowMessageBox(RcctResources.DownloadFailed, RcctResources.Rotamass, MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Clear the existing coefs.
        /// </summary>
        /// <param name="callback">The callback to be invoked.</param>
        private void ClearExistingCoefs(object callback)
        {
            // A new window is opened for the clear step and stays open through the SI-only read
            // and the unit read, until OnReadUnitsCompleted, CheckSIUnitViolation or a failure
            // branch closes it.
            this.advancedProgress = this.dtmComponent.FrameUi.ShowProgress(RcctResources.Wait, null);
            // The set number comes from the request stored in ProcessMessage, so the field must
            // still hold that request; one handler instance can therefore run only one sequence at
            // a time.
            var dtmRequest = new ClearExistingCoefDtmRequestMessage(this.dtmComponent.Function.InvokeId, this.downloadRequestMessage.SetInfo.SetNumber);
            var dtmRequestList = new FdtList<DtmRequestMessage> { dtmRequest };

            DtmOperation clearOperation = new DtmOperation(
                "ClearExistingCoefs",
                (context) =>
                {
                    this.dtmComponent.DtmUiMessaging.BeginSendMessages(dtmRequestList, null, this.OnClearExistingCoefsCompleted, callback);
                }
                );

            this.dtmComponent.DtmOperation.Start(
                "ClearExistingCoefs",
                clearOperation,
                DtmOperationExecutionType.UI,
                DtmOperationThreadType.EventThread);
        }

        /// <summary>
        /// Called after Clear existing coef method on completion.
        /// </summary>
        /// <param name="result">The async result.</param>
        private void OnClearExistingCoefsCompleted(IAsyncResult result)
        {
            try
            {
                var responses = this.dtmComponent.DtmUiMessaging.EndSendMessages(result);

                if (responses != null && responses.Count > 0)
                {
                    if (responses[0] != null && responses[0] is ClearExistingCoefDtmResponseMessage)
                    {
                        // A null ErrorInformation is the only success sign here; any error
                        // information ends the sequence with the download-failed message.
                        if (((ClearExistingCoefDtmResponseMessage)responses[0]).ErrorInformation == null)
                        {
                            // On success the window stays open and the chain reads the SI-only
                            // flag next.
                            this.ReadSIOnly(result.AsyncState);
                        }
                        else
                        {
                            // ShowDownloadFailed closes the window and shows the box before the
                            // callback is invoked.
                            this.ShowDownloadFailed();

                            if (result.AsyncState != null)
                            {
                                ((Action<RcctBaseResponseMessage>)result.AsyncState).Invoke(new Rcct4AdvancedDownloadResponseMessage());
                            }
                        }
                    }
                    else
                    {
                        this.CloseProgressAndExecuteCallback(result);

                        this.dtmComponent.FrameUi.ShowMessageBox(RcctResources.Failed, RcctResources.Rotamass, MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                }
                else
                {
                    this.CloseProgressAndExecuteCallback(result);

                    this.dtmComponent.FrameUi.ShowMessageBox(RcctResources.Failed, RcctResources.Rotamass, MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
            catch (Exception ex)
            {
                LoggerUtility.Log(ex.Message, ex.StackTrace);

                // The catch invokes the callback first and then ShowDownloadFailed, which closes
                // the still-open window and shows the box.
                if (result.AsyncState != null)
                {
                    ((Action<RcctBaseResponseMessage>)result.AsyncState).Invoke(new Rcct4AdvancedDownloadResponseMessage());
                }

                this.ShowDownloadFailed();
            }
        }

        /// <summary>
        /// Retrieve the SI Unit
        /// </summary>
        /// <param name="callback">The callback to be invoked.</param>
        private void ReadSIOnly(object callback)
        {
            // Reads whether the device is restricted to SI units, while the window from the clear
            // step remains open.
            var dtmRequest = new ReadSIOnlyDtmRequestMessage(this.dtmComponent.Function.InvokeId);
            var dtmRequestList = new FdtList<DtmRequestMessage> { dtmRequest };

            DtmOperation readSIOnlyOperation = new DtmOperation(
                "ReadSIOnly",
                (context) =>
                {
                    this.dtmComponent.DtmUiMessaging.BeginSendMessages(dtmRequestList, null, this.OnReadSIOnlyCompleted, callback);
                }
                );

            this.dtmComponent.DtmOperation.Start(
                "ReadSIOnly",
                readSIOnlyOperation,
                DtmOperationExecutionType.UI,
                DtmOperationThreadType.EventThread);
        }

        /// <summary>
        /// Called after read SI only method on completion.
        /// </summary>
        /// <param name="result">The async result.</param>
        private void OnReadSIOnlyCompleted(IAsyncResult result)
        {
            try
            {
                var responses = this.dtmComponent.DtmUiMessaging.EndSendMessages(result);

                if (responses != null && responses.Count > 0)
                {
                    if (responses[0] != null && responses[0] is ReadSIOnlyDtmResponseMessage)
                    {
                        ReadSIOnlyDtmResponseMessage message = (responses[0] as ReadSIOnlyDtmResponseMessage);

                        // When the device is SI-only, the request's units are checked against the
                        // SI lists before any unit read; otherwise that check is skipped.
                        if (message.IsSIOnly)
                        {
                            // CheckSIUnitViolation does more than test: on a violation it closes
                            // the window and shows the non-SI message itself, so the else branch
                            // only needs to end the sequence.
                            if (!this.CheckSIUnitViolation())
                            {
                                this.ReadUnits(result.AsyncState);
                            }
                            else
                            {
                                // If the units violate the SI only setting we should complete the operation
                                this.CloseProgressAndExecuteCallback(result);
                            }
                        }
                        else
                        {
                            // Without the SI-only restriction the chain goes straight to reading
                            // the device units.
                            this.ReadUnits(result.AsyncState);
                        }
                    }
                    else
                    {
                        this.CloseProgressAndExecuteCallback(result);

                        this.dtmComponent.FrameUi.ShowMessageBox(RcctResources.Failed, RcctResources.Rotamass, MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                }
                else
                {
                    this.CloseProgressAndExecuteCallback(result);

                    this.dtmComponent.FrameUi.ShowMessageBox(RcctResources.Failed, RcctResources.Rotamass, MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
            catch (Exception ex)
            {
                LoggerUtility.Log(ex.Message, ex.StackTrace);

                if (result.AsyncState != null)
                {
                    ((Action<RcctBaseResponseMessage>)result.AsyncState).Invoke(new Rcct4AdvancedDownloadResponseMessage());
                }

                this.ShowDownloadFailed();
            }
        }

        /// <summary>
        /// Checks if the units are SI Units.
        /// </summary>
        /// <returns>True, if violation is there.</returns>
        private bool CheckSIUnitViolation()
        {
            // Each of the request's temperature, density and concentration units is looked up by
            // UnitKey in the matching SI list, and a unit not found there counts as non-SI. The
            // method returns true only when a message was built, and it closes the window and
            // shows that message itself.
            bool returnVal = false;
            // Find returns null when no list entry has the same UnitKey, which marks the unit as
            // non-SI.
            bool tempNonStandardUnit = UnitDetail.GetTemperatureSIUnits().Find(p => p.UnitKey == this.downloadRequestMessage.TemperatureUnit) == null ? true : false;
            bool densityNonStadardUnit = UnitDetail.GetDensitySIUnits().Find(p => p.UnitKey == this.downloadRequestMessage.DensityUnit) == null ? true : false;
            bool concNonStadardUnit = UnitDetail.GetConcentrationSIUnits().Find(p => p.UnitKey == this.downloadRequestMessage.ConcentrationUnit) == null ? true : false;

            if (tempNonStandardUnit || densityNonStadardUnit || concNonStadardUnit)
            {
                List<string> unitlist = new List<string>();
                string unitMsg = string.Empty;
                // Names are added in the fixed order concentration, density, temperature, which is
                // the order they fill the placeholders. Example: density and temperature non-SI
                // gives [Density, Temperature], so TwoUnitsAreNonSI gets Density as its first and
                // Temperature as its second argument.
                if (concNonStadardUnit)
                {
                    unitlist.Add(RcctResources.Concentration);
                }

                if (densityNonStadardUnit)
                {
                    unitlist.Add(RcctResources.Density);
                }

                if (tempNonStandardUnit)
                {
                    unitlist.Add(RcctResources.Temperature);
                }

                // The count picks the message: 3 uses the text with no arguments, while 2 and 1
                // pass the names collected above.
                if (unitlist.Count == 3)
                {
                    unitMsg = string.Format(RcctResources.AllUnitsAreNonSI);
                }
                else if (unitlist.Count == 2)
                {
                    unitMsg = string.Format(RcctResources.TwoUnitsAreNonSI, unitlist[0], unitlist[1]);
                }
                else if (unitlist.Count == 1)
                {
                    unitMsg = string.Format(RcctResources.OneUnitIsNonSI, unitlist[0]);
                }

                if (!string.IsNullOrEmpty(unitMsg))
                {
                    returnVal = true;
                    // The window is closed here, so the caller does not have to close it before
                    // ending the sequence.
                    this.CloseAdvancedProgress();
                    this.dtmComponent.FrameUi.ShowMessageBox(unitMsg, RcctResources.Rotamass, MessageBoxButton.OK);
                }
            }

            return returnVal;
        }

        /// <summary>
        /// Read the Unit.
        /// </summary>
        /// <param name="callback">The callback to be invoked.</param>
        private void ReadUnits(object callback)
        {
            // Reads the device's current density and temperature units for the requested set,
            // passing the device type id along with the set number.
            var dtmRequest = new ReadDeviceUnitDtmRequestMessage(this.dtmComponent.Function.InvokeId, this.downloadRequestMessage.SetInfo.SetNumber, DtmInfo.DeviceTypeId);
            var dtmRequestList = new FdtList<DtmRequestMessage> { dtmRequest };

            DtmOperation readUnitOperation = new DtmOperation(
                "ReadUnits",
                (context) =>
                {
                    this.dtmComponent.DtmUiMessaging.BeginSendMessages(dtmRequestList, null, this.OnReadUnitsCompleted, callback);
                }
                );

            this.dtmComponent.DtmOperation.Start(
                "ReadUnits",
                readUnitOperation,
                DtmOperationExecutionType.UI,
                DtmOperationThreadType.EventThread);
        }

        /// <summary>
        /// Called after read units method on completion.
        /// </summary>
        /// <param name="result">The async result.</param>
        private void OnReadUnitsCompleted(IAsyncResult result)
        {
            // An exception from EndSendMessages is caught below and the caller is notified.
            try
            {
            // EndSendMessages is inside the try, so an exception is logged, reported to the
            // callback and followed by the download-failed message.
            var responses = this.dtmComponent.DtmUiMessaging.EndSendMessages(result);

            // Close the progress bar.
            this.CloseAdvancedProgress();

            if (responses != null && responses.Count > 0)
            {
                // The as-cast gives null for a missing or other-typed first response, which ends
                // the sequence with the download-failed message.
                ReadDeviceUnitDtmResponseMessage message = responses[0] as ReadDeviceUnitDtmResponseMessage;
                if (message != null)
                {
                    ReadDeviceUnitDtmResponseMessage downloadedMessage = message;
                    // The device's units, as read, are compared with the request's units; an empty
                    // result means they match and the coefficients can be written directly.
                    string unitConflictMessage = this.CheckUnitConflict(downloadedMessage.DensityUnit, downloadedMessage.TemperatureUnit);

                    if (!string.IsNullOrEmpty(unitConflictMessage))
                    {
                        // The question defaults to Yes. Yes writes the request's units to the
                        // device before the coefficients, and No ends the sequence without writing
                        // anything.
                        MessageBoxResult result1 = this.dtmComponent.FrameUi.ShowMessageBox(
                            unitConflictMessage,
                            RcctResources.Rotamass,
                            MessageBoxButton.YesNo,
                            MessageBoxImage.Question,
                            MessageBoxResult.Yes);
                        if (result1 == MessageBoxResult.Yes)
                        {
                            // The units come from the stored request, not from the device
                            // response, so after this write the device's units match the request.
                            this.WriteUnits(this.downloadRequestMessage.DensityUnit, this.downloadRequestMessage.TemperatureUnit, result.AsyncState);
                        }
                        else
                        {
                            // The window was closed above, so this only invokes the callback.
                            this.CloseProgressAndExecuteCallback(result);
                        }
                    }
                    else
                    {
                        this.WriteCoefs(result.AsyncState);
                    }
                }
                else
                {
                    // Here the callback runs before ShowDownloadFailed shows its box.
                    this.CloseProgressAndExecuteCallback(result);
                    this.ShowDownloadFailed();
                }
            }
            else
            {
                // A null or empty response list ends the sequence with only the callback, and no
                // message box is shown on this branch.
                this.CloseProgressAndExecuteCallback(result);
            }
            }
            catch (Exception ex)
            {
                LoggerUtility.Log(ex.Message, ex.StackTrace);

                if (result.AsyncState != null)
                {
                    ((Action<RcctBaseResponseMessage>)result.AsyncState).Invoke(new Rcct4AdvancedDownloadResponseMessage());
                }

                this.ShowDownloadFailed();
            }
        }

        /// <summary>
        /// Checks if the unit has conflict.
        /// </summary>
        /// <param name="densityUnit">The density unit.</param>
        /// <param name="temperatureUnit">The temperature unit.</param>
        /// <returns>The conflict message, or an empty string if there is no conflict.</returns>
        private string CheckUnitConflict(EnumUnit densityUnit, EnumUnit temperatureUnit)
        {
            // The stored request's units are compared with the given device units. Example:
            // request density D and temperature T1 against device density D and temperature T2
            // gives TemperatureUnitConflict; both different gives BothUnitConflict; both equal
            // leaves the empty string.
            string unitConflictMessage = string.Empty;
            
            // Both differing is tested first, so each single-unit case below applies only when the
            // other unit matches.
            if (this.downloadRequestMessage.DensityUnit != densityUnit && this.downloadRequestMessage.TemperatureUnit != temperatureUnit)
            {
                unitConflictMessage = RcctResources.BothUnitConflict;
            }
            else if (this.downloadRequestMessage.DensityUnit == densityUnit && this.downloadRequestMessage.TemperatureUnit != temperatureUnit)
            {
                unitConflictMessage = RcctResources.TemperatureUnitConflict;
            }
            else if (this.downloadRequestMessage.DensityUnit != densityUnit && this.downloadRequestMessage.TemperatureUnit == temperatureUnit)
            {
                unitConflictMessage = RcctResources.DensityUnitConflict;
            }

            return unitConflictMessage;
        }

        /// <summary>
        /// Write the Unit.
        /// </summary>
        /// <param name="densityUnit">The Unit</param>
        /// <param name="tempUnit">The temperature unit.</param>
        private void WriteUnits(EnumUnit densityUnit, EnumUnit tempUnit)
        {
            // This overload passes no async state, so OnWriteUnitCompleted has no callback to
            // invoke when it ends the sequence.
            var dtmRequest = new WriteDensTempUnitDtmRequestMessage(this.dtmComponent.Function.InvokeId, densityUnit, tempUnit);
            var dtmRequestList = new FdtList<DtmRequestMessage> { dtmRequest };

            DtmOperation writeUnitOperation = new DtmOperation(
                "WriteUnits",
                (context) =>
                {
                    var result = this.dtmComponent.DtmUiMessaging.BeginSendMessages(dtmRequestList, null, this.OnWriteUnitCompleted, null);
                    // The lambda starts the send and then calls EndSendMessages on the same result
                    // inside the operation, and OnWriteUnitCompleted calls EndSendMessages on it
                    // again when the send completes.
                    this.dtmComponent.DtmUiMessaging.EndSendMessages(result);
                }
                );

            this.dtmComponent.DtmOperation.Start(
                "WriteUnits",
                writeUnitOperation,
                DtmOperationExecutionType.UI,
                DtmOperationThreadType.EventThread);
        }

        /// <summary>
        /// Write the Unit.
        /// </summary>
        /// <param name="densityUnit">The Density Unit</param>
        /// <param name="tempUnit">The temperature unit.</param>
        /// <param name="callback">The callback to be invoked.</param>
        private void WriteUnits(EnumUnit densityUnit, EnumUnit tempUnit, object callback)
        {
            // Writes the given density and temperature units and carries the callback on as the
            // async state, so the chain continues in OnWriteUnitCompleted.
            var dtmRequest = new WriteDensTempUnitDtmRequestMessage(this.dtmComponent.Function.InvokeId, densityUnit, tempUnit);
            var dtmRequestList = new FdtList<DtmRequestMessage> { dtmRequest };

            DtmOperation writeUnitOperation = new DtmOperation(
                "WriteUnits",
                (context) =>
                {
                    // As in the overload above, EndSendMessages is called here right after the
                    // send is begun, and again in OnWriteUnitCompleted on the same result.
                    var result = this.dtmComponent.DtmUiMessaging.BeginSendMessages(dtmRequestList, null, this.OnWriteUnitCompleted, callback);
                    this.dtmComponent.DtmUiMessaging.EndSendMessages(result);
                }
                );

            this.dtmComponent.DtmOperation.Start(
                "WriteUnits",
                writeUnitOperation,
                DtmOperationExecutionType.UI,
                DtmOperationThreadType.EventThread);
        }

        /// <summary>
        /// Called after write density and temp unit method on completion.
        /// </summary>
        /// <param name="result">The async result.</param>
        private void OnWriteUnitCompleted(IAsyncResult result)
        {
            // Get response from async result.
            try
            {
            // When reached from OnReadUnitsCompleted the window is already closed, so the close
            // below has no effect; WriteCoefs opens the next one.
            var responses = this.dtmComponent.DtmUiMessaging.EndSendMessages(result);

            // Close the progress bar.
            this.CloseAdvancedProgress();

            if (responses != null && responses.Count > 0)
            {
                if (responses[0] != null && responses[0] is WriteDensTempUnitDtmResponseMessage)
                {
                    var response = (WriteDensTempUnitDtmResponseMessage)responses.FirstOrDefault();
                    // A non-null ErrorInformation ends the sequence with the download-failed
                    // message; a response without error information continues to the coefficient
                    // write.
                    if (response != null && response.ErrorInformation != null)
                    {
                        this.CloseProgressAndExecuteCallback(result);

                        this.dtmComponent.FrameUi.ShowMessageBox(RcctResources.DownloadFailed, RcctResources.Rotamass, MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                    else
                    {
                        this.WriteCoefs(result.AsyncState);
                    }
                }
                else
                {
                    this.CloseProgressAndExecuteCallback(result);

                    this.dtmComponent.FrameUi.ShowMessageBox(RcctResources.Failed, RcctResources.Rotamass, MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
            else
            {
                this.CloseProgressAndExecuteCallback(result);
                this.dtmComponent.FrameUi.ShowMessageBox(RcctResources.Failed, RcctResources.Rotamass, MessageBoxButton.OK, MessageBoxImage.Error);
            }
            }
            catch (Exception ex)
            {
                LoggerUtility.Log(ex.Message, ex.StackTrace);

                if (result.AsyncState != null)
                {
                    ((Action<RcctBaseResponseMessage>)result.AsyncState).Invoke(new Rcct4AdvancedDownloadResponseMessage());
                }

                this.ShowDownloadFailed();
            }
        }

        /// <summary>
        /// Write the coef.
        /// </summary>
        /// <param name="callback">The callback</param>
        private void WriteCoefs(object callback)
        {
            // A fresh window covers the final write, and OnWriteCoefsCompleted closes it on every
            // path.
            this.advancedProgress = this.dtmComponent.FrameUi.ShowProgress(RcctResources.Wait, null);
            // The whole stored request is passed, so the coefficients and set written are those
            // received in ProcessMessage.
            var dtmRequest = new WriteAdvancedCoefficientsDtmRequestMessage(this.dtmComponent.Function.InvokeId, this.downloadRequestMessage);
            var dtmRequestList = new FdtList<DtmRequestMessage> { dtmRequest };

            DtmOperation writeCoefOperation = new DtmOperation(
                "WriteCoefs",
                (context) =>
                {
                    this.dtmComponent.DtmUiMessaging.BeginSendMessages(dtmRequestList, null, this.OnWriteCoefsCompleted, callback);
                }
                );

            this.dtmComponent.DtmOperation.Start(
                "WriteCoefs",
                writeCoefOperation,
                DtmOperationExecutionType.UI,
                DtmOperationThreadType.EventThread);
        }

        /// <summary>
        /// Called after write coef method on completion.
        /// </summary>
        /// <param name="result">The async result.</param>
        private void OnWriteCoefsCompleted(IAsyncResult result)
        {
            // Get response from async result.
            try
            {
                // The window is closed before EndSendMessages, so it is gone even when that call
                // throws; the close in finally then has no effect.
                this.CloseAdvancedProgress();
                var responses = this.dtmComponent.DtmUiMessaging.EndSendMessages(result);

                if (responses != null && responses.Count > 0)
                {
                    WriteAdvancedCoefficientsDtmResponseMessage message = responses[0] as WriteAdvancedCoefficientsDtmResponseMessage;
                    if (message != null)
                    {
                        // Success needs both no ErrorInformation and HasError false; if either
                        // check fails, the download-failed message is shown.
                        if (message.ErrorInformation == null && !message.HasError)
                        {
                            this.dtmComponent.FrameUi.ShowMessageBox(RcctResources.DownloadSuccessful, RcctResources.Rotamass, MessageBoxButton.OK, MessageBoxImage.Information);
                        }
                        else
                        {
                            this.dtmComponent.FrameUi.ShowMessageBox(RcctResources.DownloadFailed, RcctResources.Rotamass, MessageBoxButton.OK, MessageBoxImage.Error);
                        }
                    }
                    else
                    {
                        this.dtmComponent.FrameUi.ShowMessageBox(RcctResources.DownloadFailed, RcctResources.Rotamass, MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                }
                else
                {
                    this.dtmComponent.FrameUi.ShowMessageBox(RcctResources.DownloadFailed, RcctResources.Rotamass, MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
            catch (Exception ex)
            {
                LoggerUtility.Log(ex.Message, ex.StackTrace);
                this.dtmComponent.FrameUi.ShowMessageBox(RcctResources.DownloadFailed, RcctResources.Rotamass, MessageBoxButton.OK, MessageBoxImage.Error);
            }
            finally
            {
                // The finally runs on success, failure and exception alike, so the callback is
                // invoked once at the end of the final step, after any message box has returned.
                this.CloseAdvancedProgress();

                // Notify to Client module about the end of request operation.
                if (result.AsyncState != null)
                {
                    ((Action<RcctBaseResponseMessage>)result.AsyncState).Invoke(new Rcct4AdvancedDownloadResponseMessage());
                }
            }
        }

        /// <summary>
        /// Show download failed message.
        /// </summary>
        private void ShowDownloadFailed()
        {
            // Closing first means the failure box never appears while this handler's progress
            // window is still open.
            this.CloseAdvancedProgress();

            // Show download failed message.
            this.dtmComponent.FrameUi.ShowMessageBox(RcctResources.DownloadFailed, RcctResources.Rotamass, MessageBoxButton.OK, MessageBoxImage.Error);
        }
    }
}
