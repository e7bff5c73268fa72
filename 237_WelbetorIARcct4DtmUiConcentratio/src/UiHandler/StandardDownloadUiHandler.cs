/*
 * Runs a standard concentration-coefficient download to the device as a chain of asynchronous DTM
 * messages. Each step is started through DtmOperation and continued in the completion handler
 * passed to BeginSendMessages. The order is fixed: check concentration measurement support, check
 * whether the set already has coefficients, read the SI-only flag, read the device's density and
 * temperature units, optionally write the requested units, then write the carrier and product
 * coefficients. The request is kept in a field that later steps read, while the caller's callback
 * travels as the async state of each message and is answered with a
 * Rcct4StandardDownloadResponseMessage where a handler stops the chain. A progress dialog held in
 * a second field is opened and closed around these steps, and requests of other types go to the
 * successor handler.
 */
using Fdt;
using Fdt.Dtm;
using Fdt.Dtm.CommonComponent.Contract.DtmOperations;
using Fdt.Dtm.CommonComponent.Contract.UserInterface;
using Fdt.Dtm.CommonComponent.Infrastructure.DtmOperations;
using Fdt.Frame.Ui;
using System;
using System.Linq;
using System.Windows;
using Welbetor.IA.Rcct.BaseMessage;
using Welbetor.IA.Rcct.Common;
using Welbetor.IA.Rcct.Common.DataTypes.Download;
using Welbetor.IA.Rcct4.Dtm.Ui.Concentration.Properties;
using Welbetor.IA.Rcct.Common.DataTypes;
using Welbetor.IA.Rcct.Common.Utilities;
using Welbetor.IA.Rcct.Dtm.Message.Concentration.Request;
using Welbetor.IA.Rcct.Dtm.Message.Concentration.Response;
using Welbetor.IA.Rcct4.Message.Response;
using Welbetor.IA.Rcct4.Message.Request;

namespace Welbetor.IA.Rcct4.Dtm.Ui.Concentration.UiHandler
{
    /// <summary>
    /// Handles only Rcct4StandardDownloadRequestMessage and passes any other request down the
    /// handler chain through Successor.
    /// </summary>
    class StandardDownloadUiHandler: BaseUiHandler
    {
        #region Private Variable

        /// <summary>
        /// Request from the most recent ProcessMessage call, or null when that call carried another
        /// type. ReadExistingCoeffs, CheckSIUnitViolation, ReadUnits, CheckUnitConflict and
        /// WriteCoefficients read the set number, units, reference temperature and coefficients
        /// from here instead of taking them as arguments.
        /// </summary>
        private Rcct4StandardDownloadRequestMessage downloadRequestMessage;
        /// <summary>
        /// Progress dialog currently shown, or null. CloseProgress disposes and clears it, and
        /// ReadSIOnly and WriteUnits open a new one after an earlier step has closed it.
        /// </summary>
        private IProgressUi downloadProgress;

        #endregion

        #region Constructor

        /// <summary>
        /// Only hands the component to the base class; dtmComponent, used by every step here, is
        /// not declared in this class.
        /// </summary>
        internal StandardDownloadUiHandler(IUserInterfaceFunctionComponent dtmComponent)
            : base(dtmComponent)
        {
        }

        #endregion

        #region Private Method

        /// <summary>
        /// Stores the request for the later steps and starts the chain at the support check. The
        /// callback is not invoked here; a completion handler calls it later after a null check.
        /// </summary>
        internal override void ProcessMessage(RcctBaseRequestMessage rcctRequestMessage, Action<RcctBaseResponseMessage> callback = null)
        {
            // A failed cast gives null rather than throwing, and null selects the forwarding
            // branch.
            downloadRequestMessage = rcctRequestMessage as Rcct4StandardDownloadRequestMessage;
            if (downloadRequestMessage == null)
            {
                // With no successor, a request of another type is dropped and its callback never
                // runs.
                if (Successor != null)
                {
                    Successor.ProcessMessage(rcctRequestMessage, callback);
                }
            }
            else
            {
                // The progress dialog is opened before the support check starts, so
                // downloadProgress is set before any CloseProgress runs.
                Action act = () =>
                {
                    downloadProgress = dtmComponent.FrameUi.ShowProgress(RcctResources.Wait, null); 
                };
                act();
                // The callback is passed on as an object and becomes the async state of the
                // message, so each completion handler gets it back from result.AsyncState and
                // hands it to the next step.
                CheckConcentrationMeasurement(callback);
            }
        }

        /// <summary>
        /// Check whether concentration measurement is supported by the device.
        /// </summary>
        private void CheckConcentrationMeasurement(object callback)
        {
            // Every step builds its request with the InvokeId of the current function.
            ReadConcMeasurementDtmRequestMessage requestMessage = new ReadConcMeasurementDtmRequestMessage(dtmComponent.Function.InvokeId);
            // Each list holds one request, so the completion handlers only inspect response[0].
            var requests = new FdtList<DtmRequestMessage> { requestMessage };

            // The operation only begins the send. OnCheckConcentrationMeasurementCompleted
            // continues when the reply arrives and receives callback as its async state.
            var operation = new DtmOperation("CheckConcentrationMeasurement", context => dtmComponent.DtmUiMessaging
                .BeginSendMessages(requests, null, OnCheckConcentrationMeasurementCompleted, callback));

            dtmComponent.DtmOperation
                .Start("CheckConcentrationMeasurement", operation,
                    DtmOperationExecutionType.Synchronous, DtmOperationThreadType.Background);
        }

        /// <summary>
        /// Decides from the support value reported by the device whether the download may go on.
        /// Every outcome except moving on closes the progress and answers the callback.
        /// </summary>
        private void OnCheckConcentrationMeasurementCompleted(IAsyncResult result)
        {
            try
            {
                // EndSendMessages sits inside the try, so a failure there is logged, reported and
                // still answers the callback through the catch block.
                var response = dtmComponent.DtmUiMessaging.EndSendMessages(result);
                if (response != null && response.Count > 0)
                {
                    if (response[0] != null && response[0] is ReadConcMeasurementDtmResponseMessage)
                    {
                        var sensorInfo = response[0] as ReadConcMeasurementDtmResponseMessage;
                        int concentrationMeasurementSupported = sensorInfo.ConcentrationMeasurementSupported;
                        // The accepted support values depend on the device type, and the reported
                        // value must be one of them for the chain to continue.
                        var applicableValues = VersionUtility.GetStandardConcentrationMeasurementSupport(DtmInfo.DeviceTypeId);

                        // Example: if the device type's list holds the reported value, the chain
                        // goes to ReadExistingCoeffs. A value of 0 that is not in the list gives
                        // the inhibit message. Any other value not in the list gives the general
                        // concentration measurement message.
                        if (applicableValues.Contains(concentrationMeasurementSupported))
                        {
                            ReadExistingCoeffs(result.AsyncState);
                        }
                        else if (concentrationMeasurementSupported == 0)
                        {
                            // Progress is closed before the modal message box, so it is gone while
                            // the user reads the message.
                            CloseProgress();
                            dtmComponent.FrameUi.ShowMessageBox(
                                string.Format(RcctResources.ConcentrationMeasurement_Inhibit,
                                    RcctResources.Standard), RcctResources.Rotamass, MessageBoxButton.OK,
                                MessageBoxImage.Asterisk);

                            // AsyncState is null when ProcessMessage got no callback. The response
                            // text is empty on every exit except the catch blocks of this handler
                            // and OnReadSIOnlyCompleted.
                            if (result.AsyncState != null)
                                ((Action<RcctBaseResponseMessage>)result.AsyncState)(
                                    new Rcct4StandardDownloadResponseMessage(string.Empty));
                        }
                        else
                        {
                            CloseProgress();
                            dtmComponent.FrameUi.ShowMessageBox(
                                string.Format(RcctResources.ConcentrationMeasurement,
                                    RcctResources.Standard), RcctResources.Rotamass, MessageBoxButton.OK,
                                MessageBoxImage.Asterisk);

                            if (result.AsyncState != null)
                                ((Action<RcctBaseResponseMessage>)result.AsyncState)(
                                    new Rcct4StandardDownloadResponseMessage(string.Empty));
                        }
                    }
                    else
                    {
                        // A reply of an unexpected type counts as a failed read. Here the callback
                        // is answered before the error box is shown.
                        CloseProgress();

                        if (result.AsyncState != null)
                            ((Action<RcctBaseResponseMessage>)result.AsyncState)(
                                new Rcct4StandardDownloadResponseMessage(string.Empty));

                        dtmComponent.FrameUi.ShowMessageBox(RcctResources.Failed, RcctResources.Rotamass,
                            MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                }
                else
                {
                    // A null or empty reply list is treated the same as a reply of the wrong type.
                    CloseProgress();

                    if (result.AsyncState != null)
                        ((Action<RcctBaseResponseMessage>)result.AsyncState)(
                            new Rcct4StandardDownloadResponseMessage(string.Empty));

                    dtmComponent.FrameUi.ShowMessageBox(RcctResources.Failed, RcctResources.Rotamass,
                        MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
            catch (Exception ex)
            {
                // The exception text is logged and also returned to the caller in the response.
                LoggerUtility.Log(ex.Message, ex.StackTrace);

                CloseProgress();

                if (result.AsyncState != null)
                    ((Action<RcctBaseResponseMessage>) result.AsyncState)(
                        new Rcct4StandardDownloadResponseMessage(ex.Message));

                dtmComponent.FrameUi.ShowMessageBox(RcctResources.Failed, RcctResources.Rotamass,
                    MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Close the progress bar
        /// </summary>
        private void CloseProgress()
        {
            // The null check makes repeated calls harmless. Several paths call this twice, such as
            // the start and the finally block of OnWriteCoefficientsCompleted.
            if (downloadProgress != null)
            {
                downloadProgress.UpdateProgress(new ProgressInfo(100));
                downloadProgress.Dispose();
                // Clearing the field turns later calls into no-ops until a step opens a new
                // dialog.
                downloadProgress = null;
            }
        }

        /// <summary>
        /// Write Coefficients and Specific gravity
        /// </summary>
        private void WriteCoefficients(object callback)
        {
            // Last step of the chain. Copies coefficient A, coefficient B and reference density
            // for the carrier and for the product from the stored request into
            // StandardCoefficientArgs, carrier first.
            var carrierCoeff = downloadRequestMessage.StandardCoefficients.Carrier;
            var productCoeff = downloadRequestMessage.StandardCoefficients.Product;
            StandardCoefficientArgs coefficientInfo = new StandardCoefficientArgs(
                new StandardCoefficientInfo(carrierCoeff.CoefficientA, carrierCoeff.CoefficientB, carrierCoeff.ReferenceDensity),
                new StandardCoefficientInfo(productCoeff.CoefficientA, productCoeff.CoefficientB, productCoeff.ReferenceDensity));
            // One message writes both coefficient pairs together with the request's set info and
            // reference temperature.
            WriteStandardCoefficientsDtmRequestMessage requestMessage = new WriteStandardCoefficientsDtmRequestMessage(dtmComponent.Function.InvokeId, downloadRequestMessage.SetInfo, downloadRequestMessage.ReferenceTemperature, coefficientInfo);
            var requests = new FdtList<DtmRequestMessage> { requestMessage };

            // OnWriteCoefficientsCompleted ends the chain; callback travels along as the async
            // state.
            var operation = new DtmOperation("WriteCoefficients", context => dtmComponent.DtmUiMessaging
                .BeginSendMessages(requests, null, OnWriteCoefficientsCompleted, callback));

            dtmComponent.DtmOperation
                .Start("WriteCoefficients", operation,
                       DtmOperationExecutionType.Synchronous, DtmOperationThreadType.Background);
        }

        /// <summary>
        /// Shows the final outcome to the user, then answers the callback in the finally block with
        /// an empty text, whether or not an exception was caught.
        /// </summary>
        private void OnWriteCoefficientsCompleted(IAsyncResult result)
        {
            try
            {
                // Progress is closed before the result box is shown, so the call in the finally
                // block finds it null and does nothing.
                CloseProgress();
                var response = dtmComponent.DtmUiMessaging.EndSendMessages(result);
                if (response != null && response.Count > 0)
                {
                    var responseMessage = response[0] as WriteStandardCoefficientsDtmResponseMessage;
                    if (responseMessage != null)
                    {
                        // Success needs both no ErrorInformation and HasError false; either one
                        // alone makes the download count as failed.
                        if (responseMessage.ErrorInformation == null && !responseMessage.HasError)
                        {
                            dtmComponent.FrameUi.ShowMessageBox(RcctResources.DownloadSuccessful,
                                RcctResources.Rotamass, MessageBoxButton.OK, MessageBoxImage.Information);
                        }
                        else
                        {
                            dtmComponent.FrameUi.ShowMessageBox(RcctResources.DownloadFailed,
                                RcctResources.Rotamass, MessageBoxButton.OK, MessageBoxImage.Error);
                        }
                    }
                    else
                    {
                        dtmComponent.FrameUi.ShowMessageBox(RcctResources.DownloadFailed,
                            RcctResources.Rotamass, MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                }
                else
                {
                    dtmComponent.FrameUi.ShowMessageBox(RcctResources.DownloadFailed,
                          RcctResources.Rotamass, MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
            catch (Exception ex)
            {
                // Unlike the earlier handlers, this one does not pass the exception text to the
                // caller, because the finally block sends an empty response.
                LoggerUtility.Log(ex.Message, ex.StackTrace);
                dtmComponent.FrameUi.ShowMessageBox(RcctResources.DownloadFailed,
                            RcctResources.Rotamass, MessageBoxButton.OK, MessageBoxImage.Error);
            }
            finally
            {
                CloseProgress();

                if (result.AsyncState != null)
                    ((Action<RcctBaseResponseMessage>)result.AsyncState)(
                        new Rcct4StandardDownloadResponseMessage(string.Empty));
            }
        }

        /// <summary>
        /// Read the display unit of SI only parameter
        /// </summary>
        private void ReadSIOnly(object callback)
        {
            // Reopens the progress dialog that OnReadExistingCoeffsCompleted closed before its
            // prompt.
            Action act = () =>
            {
                downloadProgress = dtmComponent.FrameUi.ShowProgress(RcctResources.Wait, null);
            };
            act();

            // Reads the device's SI-only flag, which OnReadSIOnlyCompleted checks against the
            // requested units.
            ReadSIOnlyDtmRequestMessage requestMessage = new ReadSIOnlyDtmRequestMessage(dtmComponent.Function.InvokeId);
            var requests = new FdtList<DtmRequestMessage> { requestMessage };

            var operation = new DtmOperation("ReadSIOnly", context => dtmComponent.DtmUiMessaging
                .BeginSendMessages(requests, null, OnReadSIOnlyCompleted, callback));

            dtmComponent.DtmOperation
                .Start("ReadSIOnly", operation,
                    DtmOperationExecutionType.Synchronous, DtmOperationThreadType.Background);
        }

        /// <summary>
        /// Stops the download when the device accepts only SI units and a requested unit is not SI.
        /// Otherwise it moves on to ReadUnits.
        /// </summary>
        private void OnReadSIOnlyCompleted(IAsyncResult result)
        {
            try
            {
                var response = dtmComponent.DtmUiMessaging.EndSendMessages(result);
                // The reply must be present and of the expected type; anything else is reported as
                // a failed read.
                if (response != null && response.Count > 0 && response[0] is ReadSIOnlyDtmResponseMessage)
                {
                    var readSIOnlyResponse = response[0] as ReadSIOnlyDtmResponseMessage;
                    // The requested units are checked even when the device is not SI-only, but the
                    // result only matters when IsSIOnly is true.
                    var errorMessage = CheckSIUnitViolation();
                    // Example: if the device is SI-only and the requested temperature unit is in
                    // the SI list but the density unit is not, errorMessage names density and the
                    // chain stops. On a device that is not SI-only, any units pass.
                    if (readSIOnlyResponse.IsSIOnly && !string.IsNullOrEmpty(errorMessage))
                    {
                        CloseProgress();

                        if (result.AsyncState != null)
                            ((Action<RcctBaseResponseMessage>)result.AsyncState)(
                                new Rcct4StandardDownloadResponseMessage(string.Empty));

                        // The violation text is shown without an icon, after the callback has
                        // already been answered.
                        dtmComponent.FrameUi.ShowMessageBox(errorMessage, RcctResources.Rotamass,
                            MessageBoxButton.OK);
                        return;
                    }

                    // Progress stays open through ReadUnits and its handler.
                    ReadUnits(result.AsyncState);
                }
                else
                {
                    CloseProgress();

                    // In this branch the error box comes before the callback, the reverse of the
                    // SI violation branch.
                    dtmComponent.FrameUi.ShowMessageBox(RcctResources.Failed, RcctResources.Rotamass,
                            MessageBoxButton.OK, MessageBoxImage.Error);

                    if (result.AsyncState != null)
                        ((Action<RcctBaseResponseMessage>)result.AsyncState)(
                            new Rcct4StandardDownloadResponseMessage(string.Empty));
                }
            }
            catch (Exception ex)
            {
                LoggerUtility.Log(ex.Message, ex.StackTrace);

                CloseProgress();

                if (result.AsyncState != null)
                    ((Action<RcctBaseResponseMessage>)result.AsyncState)(
                        new Rcct4StandardDownloadResponseMessage(ex.Message));

                dtmComponent.FrameUi.ShowMessageBox(RcctResources.Failed, RcctResources.Rotamass,
                    MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// To check whether SI units are violated
        /// </summary>
        private string CheckSIUnitViolation()
        {
            // Returns empty when both requested units are SI units; otherwise it returns a message
            // naming what is non-SI.
            var message = string.Empty;
            // A unit counts as non-SI when no entry of the SI list has a UnitKey equal to the
            // requested unit. The density line below applies the same test to the density list.
            bool isTempNonSIUnit = (UnitDetail.GetTemperatureSIUnits().Find(p => p.UnitKey == downloadRequestMessage.TemperatureUnit) != null) ? false : true;
            bool isDenNonSIUnit = (UnitDetail.GetDensitySIUnits().Find(p => p.UnitKey == downloadRequestMessage.DensityUnit) != null) ? false : true;

            if (isTempNonSIUnit && isDenNonSIUnit)
            {
                // When both units are non-SI, the message is formatted with both requested units,
                // temperature first.
                message = string.Format(RcctResources.AllUnitsAreNonSI_Standard, downloadRequestMessage.TemperatureUnit, downloadRequestMessage.DensityUnit);
            }
            else if (isTempNonSIUnit && isDenNonSIUnit == false)
            {
                message = string.Format(RcctResources.OneUnitIsNonSI, RcctResources.Temperature);
            }
            else if (isTempNonSIUnit == false)
            {
                // What remains is temperature SI with density non-SI, which names density; when
                // both are SI, the message stays empty.
                if (isDenNonSIUnit)
                {
                    message = string.Format(RcctResources.OneUnitIsNonSI, RcctResources.Density);
                }
            }
            return message;
        }

        /// <summary>
        /// Read the device display units
        /// </summary>
        private void ReadUnits(object callback)
        {
            // Reads the device's current density and temperature units for the requested set
            // number and device type.
            ReadDeviceUnitDtmRequestMessage requestMessage = new ReadDeviceUnitDtmRequestMessage(dtmComponent.Function.InvokeId, downloadRequestMessage.SetInfo.SetNumber, DtmInfo.DeviceTypeId);
            var requests = new FdtList<DtmRequestMessage> { requestMessage };

            var operation = new DtmOperation("ReadUnits", context => dtmComponent.DtmUiMessaging
                .BeginSendMessages(requests, null, OnReadUnitsCompleted, callback));

            dtmComponent.DtmOperation
                .Start("ReadUnits", operation,
                       DtmOperationExecutionType.Synchronous, DtmOperationThreadType.Background);
        }

        /// <summary>
        /// Compares the device's units with the requested ones. A match goes straight to
        /// WriteCoefficients, and a mismatch asks the user whether to write the requested units
        /// first.
        /// </summary>
        private void OnReadUnitsCompleted(IAsyncResult result)
        {
            var response = dtmComponent.DtmUiMessaging.EndSendMessages(result);
            if (response != null && response.Count > 0)
            {
                // The pattern match checks the type and binds the variable in one step. A null
                // entry fails the match and is reported as a failure.
                if (response[0] is ReadDeviceUnitDtmResponseMessage deviceUnitResponse)
                {
                    var deviceUnit = deviceUnitResponse;
                    EnumUnit densityUnit = deviceUnit.DensityUnit;
                    EnumUnit temperatureUnit = deviceUnit.TemperatureUnit;
                    // An empty result means both units already match.
                    var confMsg = CheckUnitConflict(densityUnit, temperatureUnit);

                    if (string.IsNullOrEmpty(confMsg) == false)
                    {
                        // Progress is closed before the Yes/No question, which has Yes as its
                        // default.
                        CloseProgress();
                        var dialog = dtmComponent.FrameUi.ShowMessageBox(confMsg, RcctResources.Rotamass, MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.Yes);
                        if (dialog == MessageBoxResult.Yes)
                        {
                            // Writes the requested units, not the device's. WriteUnits opens a
                            // fresh progress dialog, and its handler continues to
                            // WriteCoefficients.
                            WriteUnits(downloadRequestMessage.DensityUnit, downloadRequestMessage.TemperatureUnit, result.AsyncState);
                        }
                        else
                        {
                            // Progress was already closed above, so this call does nothing.
                            // Declining ends the download with an empty response and no
                            // coefficients written.
                            CloseProgress();

                            if (result.AsyncState != null)
                                ((Action<RcctBaseResponseMessage>)result.AsyncState)(
                                    new Rcct4StandardDownloadResponseMessage(string.Empty));
                        }
                    }
                    else
                    {
                        WriteCoefficients(result.AsyncState);
                    }
                }
                else
                {
                    CloseProgress();

                    dtmComponent.FrameUi.ShowMessageBox(RcctResources.Failed, RcctResources.Rotamass, MessageBoxButton.OK, MessageBoxImage.Error);

                    if (result.AsyncState != null)
                        ((Action<RcctBaseResponseMessage>)result.AsyncState)(
                            new Rcct4StandardDownloadResponseMessage(string.Empty));
                }
            }
            else
            {
                CloseProgress();

                dtmComponent.FrameUi.ShowMessageBox(RcctResources.Failed, RcctResources.Rotamass,
                            MessageBoxButton.OK, MessageBoxImage.Error);
                if (result.AsyncState != null)
                    ((Action<RcctBaseResponseMessage>)result.AsyncState)(
                        new Rcct4StandardDownloadResponseMessage(string.Empty));
            }
        }

        /// <summary>
        /// Check Unit conflict
        /// </summary>
        private string CheckUnitConflict(EnumUnit densityUnit, EnumUnit temperatureUnit)
        {
            // Example: requested density D1 and temperature T1 against device D1 and T2 gives
            // TemperatureUnitConflict. Against D2 and T2 it gives BothUnitConflict, and against D1
            // and T1 it returns empty.
            var confMsg = string.Empty;
            if (downloadRequestMessage.DensityUnit != densityUnit && downloadRequestMessage.TemperatureUnit != temperatureUnit)
            {
                confMsg = RcctResources.BothUnitConflict;
            }
            else if (downloadRequestMessage.DensityUnit == densityUnit && downloadRequestMessage.TemperatureUnit != temperatureUnit)
            {
                confMsg = RcctResources.TemperatureUnitConflict;
            }
            else if (downloadRequestMessage.DensityUnit != densityUnit && downloadRequestMessage.TemperatureUnit == temperatureUnit)
            {
                confMsg = RcctResources.DensityUnitConflict;
            }
            return confMsg;
        }

        /// <summary>
        /// Write Units
        /// </summary>
        private void WriteUnits(EnumUnit densityUnit, EnumUnit tempUnit)
        {
            Action act = () =>
            {
                downloadProgress = dtmComponent.FrameUi.ShowProgress(RcctResources.Wait, null);
            };
            act();

            WriteDensTempUnitDtmRequestMessage requestMessage = new WriteDensTempUnitDtmRequestMessage(dtmComponent.Function.InvokeId, densityUnit, tempUnit);
            var requests = new FdtList<DtmRequestMessage> { requestMessage };

            var operation = new DtmOperation("WriteUnits", context =>
            {
                var response = dtmComponent.DtmUiMessaging.BeginSendMessages(requests, null, null, null);

                //To complete the asynchronous operation
                dtmComponent.DtmUiMessaging.EndSendMessages(response);
            });

            dtmComponent.DtmOperation
                .Start("WriteUnits", operation,
                       DtmOperationExecutionType.Synchronous, DtmOperationThreadType.Background);
        }

        /// <summary>
        /// Reopens the progress dialog closed before the conflict question and writes both units in
        /// one message. OnWriteUnitCompleted continues the chain.
        /// </summary>
        private void WriteUnits(EnumUnit densityUnit, EnumUnit tempUnit, object callback)
        {
            Action act = () =>
            {
                downloadProgress = dtmComponent.FrameUi.ShowProgress(RcctResources.Wait, null);
            };
            act();

            WriteDensTempUnitDtmRequestMessage requestMessage = new WriteDensTempUnitDtmRequestMessage(dtmComponent.Function.InvokeId, densityUnit, tempUnit);
            var requests = new FdtList<DtmRequestMessage> { requestMessage };

            var operation = new DtmOperation("WriteUnits", context => dtmComponent.DtmUiMessaging
                .BeginSendMessages(requests, null, OnWriteUnitCompleted, callback));

            dtmComponent.DtmOperation
                .Start("WriteUnits", operation,
                       DtmOperationExecutionType.Synchronous, DtmOperationThreadType.Background);
        }

        private void OnWriteUnitCompleted(IAsyncResult result)
        {
            var response = dtmComponent.DtmUiMessaging.EndSendMessages(result);
            if (response != null && response.Count > 0)
            {
                // The FirstOrDefault below reads the same element as response[0] checked here.
                if (response[0] != null && response[0] is WriteDensTempUnitDtmResponseMessage)
                {
                    var inhibitResponse = response.FirstOrDefault() as WriteDensTempUnitDtmResponseMessage;
                    // A non-null ErrorInformation means the unit write failed. Otherwise the chain
                    // proceeds to WriteCoefficients with progress still open.
                    if (inhibitResponse != null && inhibitResponse.ErrorInformation != null)
                    {
                        CloseProgress();
                        dtmComponent.FrameUi.ShowMessageBox(RcctResources.DownloadFailed,
                            RcctResources.Rotamass, MessageBoxButton.OK, MessageBoxImage.Error);

                        if (result.AsyncState != null)
                            ((Action<RcctBaseResponseMessage>)result.AsyncState)(
                                new Rcct4StandardDownloadResponseMessage(string.Empty));
                    }
                    else
                    {
                        WriteCoefficients(result.AsyncState);
                    }
                }
                else
                {
                    CloseProgress();

                    dtmComponent.FrameUi.ShowMessageBox(RcctResources.Failed, RcctResources.Rotamass,
                                MessageBoxButton.OK, MessageBoxImage.Error);

                    if (result.AsyncState != null)
                        ((Action<RcctBaseResponseMessage>)result.AsyncState)(
                            new Rcct4StandardDownloadResponseMessage(string.Empty));
                }
            }
            else
            {
                CloseProgress();

                dtmComponent.FrameUi.ShowMessageBox(RcctResources.Failed, RcctResources.Rotamass,
                            MessageBoxButton.OK, MessageBoxImage.Error);
                if (result.AsyncState != null)
                    ((Action<RcctBaseResponseMessage>)result.AsyncState)(
                        new Rcct4StandardDownloadResponseMessage(string.Empty));
            }
        }

        /// <summary>
        /// To read existing Coeffs
        /// </summary>
        private void ReadExistingCoeffs(object callback)
        {
            // Asks whether the requested set number already holds coefficients.
            ReadCoefficientDtmRequestMessage requestMessage = new ReadCoefficientDtmRequestMessage(dtmComponent.Function.InvokeId, downloadRequestMessage.SetInfo.SetNumber);
            var requests = new FdtList<DtmRequestMessage> { requestMessage };

            var operation = new DtmOperation("ReadExistingCoeffs", context => dtmComponent.DtmUiMessaging
                .BeginSendMessages(requests, null, OnReadExistingCoeffsCompleted, callback));

            dtmComponent.DtmOperation
                .Start("ReadExistingCoeffs", operation,
                    DtmOperationExecutionType.Synchronous, DtmOperationThreadType.Background);
        }

        private void OnReadExistingCoeffsCompleted(IAsyncResult result)
        {
            var response = dtmComponent.DtmUiMessaging.EndSendMessages(result);
            // Progress is closed right after the reply, before any overwrite prompt. ReadSIOnly
            // opens it again if the chain goes on.
            CloseProgress();
            if (response != null && response.Count > 0)
            {
                if (response[0] != null && response[0] is ReadCoefficientDtmResponseMessage)
                {
                    // The element was type-checked just above, so this cast cannot fail.
                    var readCoefficientResponse = (ReadCoefficientDtmResponseMessage)response.FirstOrDefault();
                    var hasCoefficients = readCoefficientResponse.HasCoefficient;

                    var shouldContinue = true;
                    // Existing coefficients need the user's consent. Answering No answers the
                    // callback and ends the chain. Yes, or no existing coefficients, continues to
                    // ReadSIOnly.
                    if (hasCoefficients)
                    {
                        var answer = dtmComponent.FrameUi.ShowMessageBox(RcctResources.CoefficientAlreadyExists, RcctResources.Rotamass, MessageBoxButton.YesNo);
                        if (answer == MessageBoxResult.No)
                        {
                            shouldContinue = false;
                            if (result.AsyncState != null)
                                ((Action<RcctBaseResponseMessage>)result.AsyncState)(
                                    new Rcct4StandardDownloadResponseMessage(string.Empty));
                        }
                    }

                    if (shouldContinue)
                    {
                        ReadSIOnly(result.AsyncState);
                        // Returning here keeps the failure reporting below from running after the
                        // chain has moved on.
                        return;
                    }

                    // Reached only after the user declined; progress is already closed, so this
                    // call does nothing.
                    CloseProgress();
                    return;
                }

                // A reply of another type falls through to this failure report.
                CloseProgress();

                dtmComponent.FrameUi.ShowMessageBox(RcctResources.Failed, RcctResources.Rotamass,
                                            MessageBoxButton.OK, MessageBoxImage.Error);
                if (result.AsyncState != null)
                    ((Action<RcctBaseResponseMessage>)result.AsyncState)(
                        new Rcct4StandardDownloadResponseMessage(string.Empty));
            }

            else
            {
                CloseProgress();

                dtmComponent.FrameUi.ShowMessageBox(RcctResources.Failed, RcctResources.Rotamass,
                            MessageBoxButton.OK, MessageBoxImage.Error);


                if (result.AsyncState != null)
                    ((Action<RcctBaseResponseMessage>)result.AsyncState)(
                        new Rcct4StandardDownloadResponseMessage(string.Empty));
            }
        }

        #endregion
    }
}
