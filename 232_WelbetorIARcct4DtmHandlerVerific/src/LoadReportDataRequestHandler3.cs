/*
 * Loads the data for a device verification report. It puts the device into service mode, reads a
 * fixed set of device parameters in batches of seven and turns the replies into device-information
 * and verification-result items, which go back in one response message. ProcessDtmMessage drives
 * the sequence. GenerateReadRequestParameters decides what is read, GetSplittedList batches it,
 * and CreateResultModel and CreateStiffnessReferenceData pass the replies to Create helpers. Each
 * helper looks values up through GetReadResponseInfo and writes into the two item fields. Those
 * fields and the selected result index live on the handler instance and are shared by all the
 * helpers, so the helpers only work after ProcessDtmMessage has created fresh items. Failed reads,
 * exceptions and service-mode problems inside the processing path end as an unsuccessful response
 * instead of propagating.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Dtm.AdvanceFunction.Interface;
using Welbetor.IA.Rcct.Dtm.Message.Verification.Response;
using Welbetor.IA.Rcct.Dtm.Message.Verification.Request;
using Welbetor.IA.Rcct.Common.DataTypes.Verification;
using Welbetor.IA.Rcct.Dtm.Message.EventMessage;
using Welbetor.IA.Rcct4.Dtm.Handler.Verification.Properties;
using Welbetor.IA.Rcct4.Dtm.Parameters;
using Welbetor.IA.Rcct.Common;
using Fdt;
using ProgressInfo = Fdt.ProgressInfo;
using Fdt.Datatypes;

namespace Welbetor.IA.Rcct4.Dtm.Handler.Verification
{
    /// <summary>
    /// Link in a chain of request handlers: only LoadReportDataRequestMessage3 is processed here,
    /// and every other message type goes to Successor.
    /// </summary>
    public sealed class LoadReportDataRequestHandler3 : DtmRequestHandler
    {
        /// <summary>
        /// Filled by CreateMSCodeResult, CreateSensorConstantResult and
        /// CreateDeviceInformationResult. It is recreated during a processed request once service
        /// mode has been entered. When entering fails, the response carries whatever object this
        /// field already holds: the one from an earlier call, or null on the first.
        /// </summary>
        private NewDeviceInfomationItems deviceInfoItems;
        /// <summary>
        /// Written by the other Create helpers, including both stiffness reference builders; it
        /// follows the same lifetime rule as deviceInfoItems.
        /// </summary>
        private NewVerificationResultItems3 verificationResultItems;
        /// <summary>
        /// Zero-based slot, 0 to 19, of the stored check result to report, added to the base IDs of
        /// per-result parameters. It changes only when a request carries a number from 1 to 20. An
        /// out-of-range number reuses the slot chosen by an earlier request on this instance, or 0
        /// if there was none.
        /// </summary>
        private int currentResultIndex = 0;

        /// <summary>
        /// Processes the DTM message.
        /// </summary>
        /// <param name="requestMessage">The request message.</param>
        /// <returns>Device Verification Response Message.</returns>
        public override AdvancedFunctionDtmResponseMessage ProcessDtmMessage(AdvancedFunctionDtmRequestMessage requestMessage)
        {
            LoadReportDataResponseMessage3 responseMessage = null;

            // A failed as-cast yields null, which is how other message types are recognised and
            // passed along.
            LoadReportDataRequestMessage3 message = requestMessage as LoadReportDataRequestMessage3;
            if (message == null)
            {
                // With no successor the method falls through and returns null.
                if (Successor != null)
                {
                    return Successor.ProcessDtmMessage(requestMessage);
                }
            }
            else
            {
                // These flags are only ever set to true in this method, so one failing batch marks
                // the whole response unsuccessful even when later batches succeed.
                bool isFailure = false;
                bool isCommunicationError = false;

                ServiceModeOperation serviceMode = new ServiceModeOperation(Adaptor.DeviceDataAccess);
                try
                {

                    // Example: a requested result number of 5 selects slot 4; 0 or 21 leave the
                    // field as it was.
                    if (message.TuHCCurrentResultNumber >= 1 && message.TuHCCurrentResultNumber <= 20)
                    {
                        currentResultIndex = message.TuHCCurrentResultNumber - 1;
                    }

                    // When service mode cannot be entered, nothing is read and the
                    // communication-error flag is copied from the operation; IsSuccessed ends
                    // false either way.
                    if (serviceMode.EnterServiceMode() == false)
                    {
                        isCommunicationError = serviceMode.HasCommunicationError;
                        isFailure = true;
                    }
                    else
                    {
                        try
                        {
                            // One ID is shared by every read request of this call.
                            Guid requestId = Guid.NewGuid();
                            List<ReadRequestInfo> verificationRequests = new List<ReadRequestInfo>();
                            GenerateReadRequestParameters(requestId, verificationRequests);

                            // Requests go out in groups of at most seven per BeginRead/EndRead
                            // round, e.g. 30 requests give four groups of seven and one of two.
                            IEnumerable<IEnumerable<ReadRequestInfo>> splittedVerificationRequestList = this.GetSplittedList(verificationRequests, 7);

                            List<TransactionResponseInfo> responses = new List<TransactionResponseInfo>();
                            double totalStep = 1.0;
                            foreach (var requestList in splittedVerificationRequestList)
                            {
                                // EndRead is called straight after BeginRead, so each batch is a
                                // blocking round trip and the batches are sent strictly in order.
                                IAsyncResult readAsyncResult = Adaptor.DeviceDataAccess.BeginRead(requestList, null, null, null);
                                List<TransactionResponseInfo> response = Adaptor.DeviceDataAccess.EndRead(readAsyncResult).ToList();
                                bool roundFailureFlag = false;
                                bool roundCommErrorFlag = false;
                                // A false return from CheckResponseErrorInfo counts as a failed
                                // batch, and its out value is taken as this batch's
                                // communication-error flag.
                                roundFailureFlag = ((response.CheckResponseErrorInfo(out roundCommErrorFlag)) == false);
                                if (roundFailureFlag) isFailure = roundFailureFlag;
                                if (roundCommErrorFlag) isCommunicationError = roundCommErrorFlag;

                                // The replies of every batch, including those with errors, are
                                // collected into one list for the lookups below;
                                // GetReadResponseInfo later turns the error entries into null.
                                if (response != null && response.Count > 0)
                                {
                                    responses.AddRange(response);
                                }
                                ++totalStep;
                            }

                            #region Create Res

                            // Fresh items are created before any helper runs, because every Create
                            // method writes properties on these fields; if there are no replies at
                            // all they stay empty.
                            deviceInfoItems = new NewDeviceInfomationItems();
                            verificationResultItems = new NewVerificationResultItems3();
                            if (responses != null && responses.Count() > 0)
                            {
                                // CreateResultModel runs first, and CreateStiffnessReferenceData
                                // then adds the stiffness reference entries to the same
                                // verificationResultItems. A reply that is missing or carries an
                                // error makes GetReadResponseInfo return null or throw, and the
                                // exception lands in the catch below.
                                CreateResultModel(responses, message.IsEnhancedResultEnabled);
                                CreateStiffnessReferenceData(responses);
                            }

                            #endregion
                        }
                        catch (Exception e)
                        {
                            // Exceptions from reading or building the model are logged and mark
                            // the response as failed, but execution still continues to the
                            // leave-service-mode step below.
                            LoggerUtility.Log(e.Message, e.StackTrace);
                            isFailure = true;
                        }

                        // Leaving service mode is only attempted when no communication error has
                        // been seen; the flag then takes the operation's communication-error state
                        // after leaving.
                        if (!isCommunicationError)
                        {
                            serviceMode.LeaveServiceMode();
                            isCommunicationError = serviceMode.HasCommunicationError;
                        }
                    }
                }
                catch (Exception e)
                {

                    // Reached by exceptions outside the inner catch, such as those from entering
                    // or leaving service mode; the response then carries empty items.
                    LoggerUtility.Log(e.Message, e.StackTrace);


                    deviceInfoItems = new NewDeviceInfomationItems();
                    verificationResultItems = new NewVerificationResultItems3();
                    isFailure = true;
                }

                // IsSuccessed is true only when no batch, exception or service-mode step reported
                // a failure or a communication error.
                responseMessage = new LoadReportDataResponseMessage3(deviceInfoItems, verificationResultItems) { IsSuccessed = !isFailure && !isCommunicationError };
            }
            return responseMessage;
        }


        /// <summary>
        /// Gets two sets of stiffness reference values by switching the device's result_cal_set
        /// setting. It writes 2 and reads the last_plus sxd_ref1 and sxg_ref1 values as the first
        /// set. It then writes 3 and reads the same two parameters again as the second set. Finally
        /// it writes back the setting value found in the batch replies. Each pair is reduced by
        /// that original setting, using the same rule as CalculateKic, and shown with one decimal.
        /// </summary>
        private void CreateStiffnessReferenceData_Old(List<TransactionResponseInfo> responses)
        {
            float Sxd_ref1 = 0;
            float Sxd_ref2 = 0;
            float Sxg_ref1 = 0;
            float Sxg_ref2 = 0;

            uint TUHC_SETTING_result_cal_set;
            // TryParse leaves 0 when the text is not an unsigned number, which selects case 0 in
            // the switch below.
            uint.TryParse(DataConvertor.ProcessValue(GetReadResponseInfo(responses.Select(res => (ReadResponseInfo)res).ToList(), (int)RcctDtmParameter.TUHC_SETTING_result_cal_set).DataValue), out TUHC_SETTING_result_cal_set);

            Guid writeRequestID = Guid.NewGuid();
            List<WriteRequestInfo> setSKSettingWriteRequests = new List<WriteRequestInfo>();
            // EndWrite completes each write before the read that follows it.
            setSKSettingWriteRequests.Add(new WriteRequestInfo(writeRequestID, Parameter.GetSpecificParameter((int)RcctDtmParameter.TUHC_SETTING_result_cal_set)) { Value = new UIntValue(2) });
            IAsyncResult writeAsyncResult = Adaptor.DeviceDataAccess.BeginWrite(setSKSettingWriteRequests, null, null, null);
            Adaptor.DeviceDataAccess.EndWrite(writeAsyncResult).ToList();

            Guid readRequestID = Guid.NewGuid();
            List<ReadRequestInfo> psgStifnessDiviationReadRequests = new List<ReadRequestInfo>();
            psgStifnessDiviationReadRequests.Add(new ReadRequestInfo(readRequestID, this.Parameter.GetSpecificParameter((int)RcctDtmParameter.TUHC_RESULT_last_plus_sxd_ref1), 0, DataAttributeType.Value));
            psgStifnessDiviationReadRequests.Add(new ReadRequestInfo(readRequestID, this.Parameter.GetSpecificParameter((int)RcctDtmParameter.TUHC_RESULT_last_plus_sxg_ref1), 0, DataAttributeType.Value));
            IAsyncResult readAsyncResult1 = Adaptor.DeviceDataAccess.BeginRead(psgStifnessDiviationReadRequests, null, null, null);
            List<ReadResponseInfo> responses1 = Adaptor.DeviceDataAccess.EndRead(readAsyncResult1).Select(res => (ReadResponseInfo)res).ToList();

            DataValue tmpDataValue = this.GetReadResponseInfo(responses1, (int)RcctDtmParameter.TUHC_RESULT_last_plus_sxd_ref1).DataValue;
            if (tmpDataValue != null)
            {
                // A null DataValue leaves the value at 0.
                Sxd_ref1 = (float)tmpDataValue.Value;
            }
            tmpDataValue = this.GetReadResponseInfo(responses1, (int)RcctDtmParameter.TUHC_RESULT_last_plus_sxg_ref1).DataValue;
            if (tmpDataValue != null)
            {
                Sxg_ref1 = (float)tmpDataValue.Value;
            }

            // oil reference
            Guid writeRequestIDf = Guid.NewGuid();
            List<WriteRequestInfo> setSKSettingWriteRequestsf = new List<WriteRequestInfo>();
            // The second pass reads the same two ref1 parameters after the setting has been
            // changed to 3, and the results become the second set.
            setSKSettingWriteRequestsf.Add(new WriteRequestInfo(writeRequestIDf, Parameter.GetSpecificParameter((int)RcctDtmParameter.TUHC_SETTING_result_cal_set)) { Value = new UIntValue(3) });
            IAsyncResult writeAsyncResultf = Adaptor.DeviceDataAccess.BeginWrite(setSKSettingWriteRequestsf, null, null, null);
            Adaptor.DeviceDataAccess.EndWrite(writeAsyncResultf).ToList();

            List<ReadRequestInfo> psgStifnessDiviationReadRequestsf = new List<ReadRequestInfo>();
            Guid readRequestIDf = Guid.NewGuid();

            psgStifnessDiviationReadRequestsf.Add(new ReadRequestInfo(readRequestIDf, this.Parameter.GetSpecificParameter((int)RcctDtmParameter.TUHC_RESULT_last_plus_sxd_ref1), 0, DataAttributeType.Value));
            psgStifnessDiviationReadRequestsf.Add(new ReadRequestInfo(readRequestIDf, this.Parameter.GetSpecificParameter((int)RcctDtmParameter.TUHC_RESULT_last_plus_sxg_ref1), 0, DataAttributeType.Value));
            IAsyncResult readAsyncResult1f = Adaptor.DeviceDataAccess.BeginRead(psgStifnessDiviationReadRequestsf, null, null, null);
            List<ReadResponseInfo> responses1f = Adaptor.DeviceDataAccess.EndRead(readAsyncResult1f).ToList().Select(res => (ReadResponseInfo)res).ToList();

            tmpDataValue = this.GetReadResponseInfo(responses1f, (int)RcctDtmParameter.TUHC_RESULT_last_plus_sxd_ref1).DataValue;
            if (tmpDataValue != null)
            {
                Sxd_ref2 = (float)tmpDataValue.Value;
            }

            tmpDataValue = this.GetReadResponseInfo(responses1f, (int)RcctDtmParameter.TUHC_RESULT_last_plus_sxg_ref1).DataValue;
            if (tmpDataValue != null)
            {
                Sxg_ref2 = (float)tmpDataValue.Value;
            }

            // rev cal set
            Guid writeRequestIDr = Guid.NewGuid();
            List<WriteRequestInfo> setSKSettingWriteRequestsr = new List<WriteRequestInfo>();
            // Writes back the setting value read in the batch replies, undoing the two temporary
            // writes above.
            setSKSettingWriteRequestsr.Add(new WriteRequestInfo(writeRequestIDr, Parameter.GetSpecificParameter((int)RcctDtmParameter.TUHC_SETTING_result_cal_set)) { Value = new UIntValue(TUHC_SETTING_result_cal_set) });
            IAsyncResult writeAsyncResultr = Adaptor.DeviceDataAccess.BeginWrite(setSKSettingWriteRequestsr, null, null, null);
            Adaptor.DeviceDataAccess.EndWrite(writeAsyncResultr).ToList();

            // Example with Sxd_ref1 = 1.2 and Sxd_ref2 = 1.6: case 0 shows 1.2 (smaller
            // magnitude), case 1 shows 1.4 (mean), case 2 shows 1.2, case 3 shows 1.6, and any
            // other setting shows 0.0.
            switch (TUHC_SETTING_result_cal_set)
            {
                case 0:
                    verificationResultItems.StiffnessReferenceStiffnessInlet = new SensorConstantModel(Resources.StiffnessInlet, string.Format("{0:F1}", Math.Abs(Sxd_ref1) < Math.Abs(Sxd_ref2) ? Sxd_ref1 : Sxd_ref2), "");
                    verificationResultItems.StiffnessReferenceStiffnessOutlet = new SensorConstantModel(Resources.StiffnessOutlet, string.Format("{0:F1}", Math.Abs(Sxg_ref1) < Math.Abs(Sxg_ref2) ? Sxg_ref1 : Sxg_ref2), "");
                    break;
                case 1:
                    verificationResultItems.StiffnessReferenceStiffnessInlet = new SensorConstantModel(Resources.StiffnessInlet, string.Format("{0:F1}", (Sxd_ref1 + Sxd_ref2) / 2), "");
                    verificationResultItems.StiffnessReferenceStiffnessOutlet = new SensorConstantModel(Resources.StiffnessOutlet, string.Format("{0:F1}", (Sxg_ref1 + Sxg_ref2) / 2), "");
                    break;
                case 2:
                    verificationResultItems.StiffnessReferenceStiffnessInlet = new SensorConstantModel(Resources.StiffnessInlet, string.Format("{0:F1}", Sxd_ref1), "");
                    verificationResultItems.StiffnessReferenceStiffnessOutlet = new SensorConstantModel(Resources.StiffnessOutlet, string.Format("{0:F1}", Sxg_ref1), "");
                    break;
                case 3:
                    verificationResultItems.StiffnessReferenceStiffnessInlet = new SensorConstantModel(Resources.StiffnessInlet, string.Format("{0:F1}", Sxd_ref2), "");
                    verificationResultItems.StiffnessReferenceStiffnessOutlet = new SensorConstantModel(Resources.StiffnessOutlet, string.Format("{0:F1}", Sxg_ref2), "");
                    break;
                default:
                    verificationResultItems.StiffnessReferenceStiffnessInlet = new SensorConstantModel(Resources.StiffnessInlet, string.Format("{0:F1}", 0), "");
                    verificationResultItems.StiffnessReferenceStiffnessOutlet = new SensorConstantModel(Resources.StiffnessOutlet, string.Format("{0:F1}", 0), "");
                    break;
            }
        }
        /// <summary>
        /// Derives the inlet (sxd) and outlet (sxg) stiffness references from values already in the
        /// batch replies, with no further device I/O. The last-check pair, and the factory pair
        /// chosen by TUHC_SETTING_result, are each reduced to one value by CalculateKic under the
        /// result_cal_set rule. The current value is the last-check value scaled by the stored
        /// percentage deviation.
        /// </summary>
        private void CreateStiffnessReferenceData(List<TransactionResponseInfo> responses)
        {
            uint TUHC_SETTING_result_cal_set;
            // Every TryParse here stores 0 when the text does not parse; a cal_set of 0 then
            // selects by smallest magnitude.
            uint.TryParse(DataConvertor.ProcessValue(GetReadResponseInfo(responses.Select(res => (ReadResponseInfo)res).ToList(), (int)RcctDtmParameter.TUHC_SETTING_result_cal_set).DataValue), out TUHC_SETTING_result_cal_set);

            float sxd_ref1;
            float.TryParse(DataConvertor.ProcessValue(GetReadResponseInfo(responses.Select(res => (ReadResponseInfo)res).ToList(), (int)RcctDtmParameter.TUHC_RESULT_last_plus_sxd_ref1).DataValue), out sxd_ref1);

            float sxd_ref2;
            float.TryParse(DataConvertor.ProcessValue(GetReadResponseInfo(responses.Select(res => (ReadResponseInfo)res).ToList(), (int)RcctDtmParameter.TUHC_RESULT_last_plus_sxd_ref2).DataValue), out sxd_ref2);

            float sxg_ref1;
            float.TryParse(DataConvertor.ProcessValue(GetReadResponseInfo(responses.Select(res => (ReadResponseInfo)res).ToList(), (int)RcctDtmParameter.TUHC_RESULT_last_plus_sxg_ref1).DataValue), out sxg_ref1);

            float sxg_ref2;
            float.TryParse(DataConvertor.ProcessValue(GetReadResponseInfo(responses.Select(res => (ReadResponseInfo)res).ToList(), (int)RcctDtmParameter.TUHC_RESULT_last_plus_sxg_ref2).DataValue), out sxg_ref2);

            // These are the last-check values after the cal_set rule, e.g. cal_set 1 with sxd refs
            // 2.0 and 2.2 gives 2.1.
            float Kic_sxd = this.CalculateKic(TUHC_SETTING_result_cal_set, sxd_ref1, sxd_ref2);
            float Kic_sxg = this.CalculateKic(TUHC_SETTING_result_cal_set, sxg_ref1, sxg_ref2);

            // referece value
            uint TUHC_SETTING_result;
            uint.TryParse(DataConvertor.ProcessValue(GetReadResponseInfo(responses.Select(res => (ReadResponseInfo)res).ToList(), (int)RcctDtmParameter.TUHC_SETTING_result).DataValue), out TUHC_SETTING_result);

            float fix1_sxd_ref1;
            float.TryParse(DataConvertor.ProcessValue(GetReadResponseInfo(responses.Select(res => (ReadResponseInfo)res).ToList(), (int)RcctDtmParameter.TUHC_RESULT_fix1_sxd_ref1).DataValue), out fix1_sxd_ref1);

            float fix1_sxd_ref2;
            float.TryParse(DataConvertor.ProcessValue(GetReadResponseInfo(responses.Select(res => (ReadResponseInfo)res).ToList(), (int)RcctDtmParameter.TUHC_RESULT_fix1_sxd_ref2).DataValue), out fix1_sxd_ref2);

            float fix2_sxd_ref1;
            float.TryParse(DataConvertor.ProcessValue(GetReadResponseInfo(responses.Select(res => (ReadResponseInfo)res).ToList(), (int)RcctDtmParameter.TUHC_RESULT_fix2_sxd_ref1).DataValue), out fix2_sxd_ref1);

            float fix2_sxd_ref2;
            float.TryParse(DataConvertor.ProcessValue(GetReadResponseInfo(responses.Select(res => (ReadResponseInfo)res).ToList(), (int)RcctDtmParameter.TUHC_RESULT_fix2_sxd_ref2).DataValue), out fix2_sxd_ref2);

            float fix1_sxg_ref1;
            float.TryParse(DataConvertor.ProcessValue(GetReadResponseInfo(responses.Select(res => (ReadResponseInfo)res).ToList(), (int)RcctDtmParameter.TUHC_RESULT_fix1_sxg_ref1).DataValue), out fix1_sxg_ref1);

            float fix1_sxg_ref2;
            float.TryParse(DataConvertor.ProcessValue(GetReadResponseInfo(responses.Select(res => (ReadResponseInfo)res).ToList(), (int)RcctDtmParameter.TUHC_RESULT_fix1_sxg_ref2).DataValue), out fix1_sxg_ref2);

            float fix2_sxg_ref1;
            float.TryParse(DataConvertor.ProcessValue(GetReadResponseInfo(responses.Select(res => (ReadResponseInfo)res).ToList(), (int)RcctDtmParameter.TUHC_RESULT_fix2_sxg_ref1).DataValue), out fix2_sxg_ref1);

            float fix2_sxg_ref2;
            float.TryParse(DataConvertor.ProcessValue(GetReadResponseInfo(responses.Select(res => (ReadResponseInfo)res).ToList(), (int)RcctDtmParameter.TUHC_RESULT_fix2_sxg_ref2).DataValue), out fix2_sxg_ref2);

            float fix_sxd_ref1;
            float fix_sxd_ref2;
            float fix_sxg_ref1;
            float fix_sxg_ref2;

            // 0 selects the fix1 set and 1 selects the fix2 set. Any other value uses NaN, which
            // CalculateKic passes through for cal_set 0 to 3. For cal_set 0 this happens because a
            // comparison with NaN is false, so the second value is returned. The factory figure
            // then prints as the culture's NaN symbol; for any other cal_set it prints 0.00.
            switch (TUHC_SETTING_result)
            {
                case 0:
                    fix_sxd_ref1 = fix1_sxd_ref1;
                    fix_sxd_ref2 = fix1_sxd_ref2;
                    fix_sxg_ref1 = fix1_sxg_ref1;
                    fix_sxg_ref2 = fix1_sxg_ref2;
                    break;
                case 1:
                    fix_sxd_ref1 = fix2_sxd_ref1;
                    fix_sxd_ref2 = fix2_sxd_ref2;
                    fix_sxg_ref1 = fix2_sxg_ref1;
                    fix_sxg_ref2 = fix2_sxg_ref2;
                    break;
                default:
                    fix_sxd_ref1 = float.NaN;
                    fix_sxd_ref2 = float.NaN;
                    fix_sxg_ref1 = float.NaN;
                    fix_sxg_ref2 = float.NaN;
                    break;
            }

            float Kic_sxd_factory = this.CalculateKic(TUHC_SETTING_result_cal_set, fix_sxd_ref1, fix_sxd_ref2);
            float Kic_sxg_factory = this.CalculateKic(TUHC_SETTING_result_cal_set, fix_sxg_ref1, fix_sxg_ref2);

            // deviation
            float tuhc_result_sxd_dev;
            float.TryParse(DataConvertor.ProcessValue(GetReadResponseInfo(responses.Select(res => (ReadResponseInfo)res).ToList(), (int)RcctDtmParameter.TUHC_RESULT_last_fix_sxd_dev).DataValue), out tuhc_result_sxd_dev);

            float tuhc_result_sxg_dev;
            float.TryParse(DataConvertor.ProcessValue(GetReadResponseInfo(responses.Select(res => (ReadResponseInfo)res).ToList(), (int)RcctDtmParameter.TUHC_RESULT_last_fix_sxg_dev).DataValue), out tuhc_result_sxg_dev);

            // The deviation is a percentage: Kic_sxd = 2.00 with a deviation of 5 gives 2.00 ×
            // 1.05 = 2.10, and -5 gives 1.90. A deviation that fails to parse is 0 and leaves the
            // value unchanged.
            float sxd_current_factory = Kic_sxd * (1 + tuhc_result_sxd_dev / 100);

            float sxg_current_factory = Kic_sxg * (1 + tuhc_result_sxg_dev / 100);

            // Shown as the last-check value followed by the factory value in brackets, two
            // decimals each, e.g. 2.00(1.95).
            verificationResultItems.StiffnessReferenceStiffnessInletFactory = new SensorConstantModel(Resources.StiffnessInletFactory, $"{Kic_sxd.ToString(@"0.00")}({Kic_sxd_factory.ToString(@"0.00")})", "");
            verificationResultItems.StiffnessReferenceStiffnessOutletFactory = new SensorConstantModel(Resources.StiffnessOutletFactory, $"{Kic_sxg.ToString(@"0.00")}({Kic_sxg_factory.ToString(@"0.00")})", "");

            // The plain Inlet and Outlet entries carry the deviation-scaled value, with two
            // decimals.
            verificationResultItems.StiffnessReferenceStiffnessInlet = new SensorConstantModel(Resources.StiffnessInlet, sxd_current_factory.ToString(@"0.00"), "");
            verificationResultItems.StiffnessReferenceStiffnessOutlet = new SensorConstantModel(Resources.StiffnessOutlet, sxg_current_factory.ToString(@"0.00"), "");
        }


        /// <summary>
        /// Reduces a pair of reference values to one by the cal_set rule. 0 keeps the value with
        /// the smaller magnitude (the second one on a tie), 1 averages them, 2 keeps the first, 3
        /// keeps the second, and any other setting gives 0. Callers pass the ref1 and ref2 values
        /// of one quantity as the first and second arguments. Example: -3 and 2 under case 0 gives
        /// 2, and under case 1 gives -0.5.
        /// </summary>
        private float CalculateKic(uint TUHC_SETTING_result_cal_set, float sxd_ref1, float sxg_ref1)
        {
            float Kic = 0;
            switch (TUHC_SETTING_result_cal_set)
            {
                case 0:
                    Kic = Math.Abs(sxd_ref1) < Math.Abs(sxg_ref1) ? sxd_ref1 : sxg_ref1;
                    break;
                case 1:
                    Kic = (sxd_ref1 + sxg_ref1) / 2;
                    break;
                case 2:
                    Kic = sxd_ref1;
                    break;
                case 3:
                    Kic = sxg_ref1;
                    break;
                default:
                    Kic = 0;
                    break;
            }
            return Kic;
        }

        /// <summary>
        /// Generate the request to read the required parameter.
        /// </summary>
        /// <param name="requestId">The request id.</param>
        /// <param name="verificationRequests">The verification requests.</param>
        private void GenerateReadRequestParameters(Guid requestId, List<ReadRequestInfo> verificationRequests)
        {
            // verification #1
            for (int rcctParameterId = (int)RcctDtmParameter.ICA2136_ExtendedModelCode_1; rcctParameterId <= (int)RcctDtmParameter.SK20; rcctParameterId++)
            {
                // Reads every parameter whose enum value lies from ICA2136_ExtendedModelCode_1 to
                // SK20 inclusive, so this depends on the enum ordering; any member placed inside
                // that range is read too.
                verificationRequests.Add(new ReadRequestInfo(requestId, this.Parameter.GetSpecificParameter(rcctParameterId), 0, DataAttributeType.Value));
            }
            // verification #2

            verificationRequests.Add(new ReadRequestInfo(requestId, this.Parameter.GetSpecificParameter((int)RcctDtmParameter.KD), 0, DataAttributeType.Value));
            verificationRequests.Add(new ReadRequestInfo(requestId, this.Parameter.GetSpecificParameter((int)RcctDtmParameter.FL20), 0, DataAttributeType.Value));
            verificationRequests.Add(new ReadRequestInfo(requestId, this.Parameter.GetSpecificParameter((int)RcctDtmParameter.TUHC_ADMIN_sensor_serial_number), 0, DataAttributeType.Value));
            verificationRequests.Add(new ReadRequestInfo(requestId, this.Parameter.GetSpecificParameter((int)RcctDtmParameter.TuHC_trans_op_time), 0, DataAttributeType.Value));
            verificationRequests.Add(new ReadRequestInfo(requestId, this.Parameter.GetSpecificParameter((int)RcctDtmParameter.TUHC_ADMIN_sensor_software_revision), 0, DataAttributeType.Value));
            verificationRequests.Add(new ReadRequestInfo(requestId, this.Parameter.GetSpecificParameter((int)RcctDtmParameter.TUHC_ADMIN_indicator_software_revision), 0, DataAttributeType.Value));


            // This and the next two loops likewise read each consecutive ID from the first named
            // member to the last, both included.
            for (int rcctParameterId = (int)RcctDtmParameter.ICA2136_SystemErrorcode_2; rcctParameterId <= (int)RcctDtmParameter.ICA2136_SystemErrorcode_3; rcctParameterId++)
            {
                ReadRequestInfo requestInfo = new ReadRequestInfo(requestId, this.Parameter.GetSpecificParameter(rcctParameterId), 0, DataAttributeType.Value);
                verificationRequests.Add(requestInfo);
            }

            // SystemErrorcode_0 is read on its own, outside the 2..3 range above;
            // CreatStandardVerificationNewResult looks up all three.
            verificationRequests.Add(new ReadRequestInfo(requestId, this.Parameter.GetSpecificParameter((int)RcctDtmParameter.ICA2136_SystemErrorcode_0), 0, DataAttributeType.Value));

            for (int rcctParameterId = (int)RcctDtmParameter.ICA2136_Processerrorcode_2; rcctParameterId <= (int)RcctDtmParameter.ICA2136_Processerrorcode_4; rcctParameterId++)
            {
                ReadRequestInfo requestInfo = new ReadRequestInfo(requestId, this.Parameter.GetSpecificParameter(rcctParameterId), 0, DataAttributeType.Value);
                verificationRequests.Add(requestInfo);
            }

            for (int rcctParameterId = (int)RcctDtmParameter.ICA2136_Configerrorcode_0; rcctParameterId <= (int)RcctDtmParameter.ICA2136_Configerrorcode_6; rcctParameterId++)
            {
                ReadRequestInfo requestInfo = new ReadRequestInfo(requestId, this.Parameter.GetSpecificParameter(rcctParameterId), 0, DataAttributeType.Value);
                verificationRequests.Add(requestInfo);
            }

            verificationRequests.Add(new ReadRequestInfo(requestId, this.Parameter.GetSpecificParameter((int)RcctDtmParameter.TuHC_Setting_customer_limit), 0, DataAttributeType.Value));
            verificationRequests.Add(new ReadRequestInfo(requestId, this.Parameter.GetSpecificParameter((int)RcctDtmParameter.TUHC_ADMIN_CURRENT_count), 0, DataAttributeType.Value));
            verificationRequests.Add(new ReadRequestInfo(requestId, this.Parameter.GetSpecificParameter((int)RcctDtmParameter.TUHC_REF_last_op_time), 0, DataAttributeType.Value));
            verificationRequests.Add(new ReadRequestInfo(requestId, this.Parameter.GetSpecificParameter((int)RcctDtmParameter.TUHC_REF_last_sensor_temp), 0, DataAttributeType.Value));
            verificationRequests.Add(new ReadRequestInfo(requestId, this.Parameter.GetSpecificParameter((int)RcctDtmParameter.TUHC_RESULT_custom_dev_limit), 0, DataAttributeType.Value));
            verificationRequests.Add(new ReadRequestInfo(requestId, this.Parameter.GetSpecificParameter((int)RcctDtmParameter.TUHC_RESULT_cal_set_dev_limit), 0, DataAttributeType.Value));
            // Per-result parameters add currentResultIndex to the base ID, so slot k reads the
            // member k places after the base; this only works if the stored results have
            // consecutive IDs.
            verificationRequests.Add(new ReadRequestInfo(requestId, this.Parameter.GetSpecificParameter((int)RcctDtmParameter.TUHC_RESULT_last_op_time + currentResultIndex), 0, DataAttributeType.Value));
            verificationRequests.Add(new ReadRequestInfo(requestId, this.Parameter.GetSpecificParameter((int)RcctDtmParameter.TUHC_RESULT_last_sens_temp + currentResultIndex), 0, DataAttributeType.Value));
            verificationRequests.Add(new ReadRequestInfo(requestId, this.Parameter.GetSpecificParameter((int)RcctDtmParameter.TUHC_RESULT_last_liquid_density + currentResultIndex), 0, DataAttributeType.Value));
            verificationRequests.Add(new ReadRequestInfo(requestId, this.Parameter.GetSpecificParameter((int)RcctDtmParameter.TUHC_RESULT_last_liquid_pressure + currentResultIndex), 0, DataAttributeType.Value));
            verificationRequests.Add(new ReadRequestInfo(requestId, this.Parameter.GetSpecificParameter((int)RcctDtmParameter.SGLD_UNIT_measured_liquid_sensor_temp_unit), 0, DataAttributeType.Value));
            verificationRequests.Add(new ReadRequestInfo(requestId, this.Parameter.GetSpecificParameter((int)RcctDtmParameter.SGLD_UNIT_measured_liquid_density_unit), 0, DataAttributeType.Value));
            verificationRequests.Add(new ReadRequestInfo(requestId, this.Parameter.GetSpecificParameter((int)RcctDtmParameter.SGLD_UNIT_measured_liquid_pressure_unit), 0, DataAttributeType.Value));
            verificationRequests.Add(new ReadRequestInfo(requestId, this.Parameter.GetSpecificParameter((int)RcctDtmParameter.StiffnessDeviation1 + currentResultIndex), 0, DataAttributeType.Value));
            verificationRequests.Add(new ReadRequestInfo(requestId, this.Parameter.GetSpecificParameter((int)RcctDtmParameter.StiffnessDeviation2 + currentResultIndex), 0, DataAttributeType.Value));
            verificationRequests.Add(new ReadRequestInfo(requestId, this.Parameter.GetSpecificParameter((int)RcctDtmParameter.TUHC_RESULT_date_today), 0, DataAttributeType.Value));
            verificationRequests.Add(new ReadRequestInfo(requestId, this.Parameter.GetSpecificParameter((int)RcctDtmParameter.TUHC_RESULT_status), 0, DataAttributeType.Value));
            verificationRequests.Add(new ReadRequestInfo(requestId, this.Parameter.GetSpecificParameter((int)RcctDtmParameter.TuHC_Setting_set_limit), 0, DataAttributeType.Value));
            verificationRequests.Add(new ReadRequestInfo(requestId, this.Parameter.GetSpecificParameter((int)RcctDtmParameter.TUHC_RESULT_op_time), 0, DataAttributeType.Value));

            // sg reference
            verificationRequests.Add(new ReadRequestInfo(requestId, this.Parameter.GetSpecificParameter((int)RcctDtmParameter.TUHC_SETTING_result_cal_set), 0, DataAttributeType.Value));
            // These reference and deviation values feed CreateStiffnessReferenceData. Every
            // parameter any Create helper looks up must be in this list, either directly or inside
            // one of the ranges, because GetReadResponseInfo cannot find a parameter that was
            // never read.
            verificationRequests.Add(new ReadRequestInfo(requestId, this.Parameter.GetSpecificParameter((int)RcctDtmParameter.TUHC_RESULT_last_plus_sxd_ref1), 0, DataAttributeType.Value));
            verificationRequests.Add(new ReadRequestInfo(requestId, this.Parameter.GetSpecificParameter((int)RcctDtmParameter.TUHC_RESULT_last_plus_sxg_ref1), 0, DataAttributeType.Value));
            verificationRequests.Add(new ReadRequestInfo(requestId, this.Parameter.GetSpecificParameter((int)RcctDtmParameter.TUHC_RESULT_last_plus_sxd_ref2), 0, DataAttributeType.Value));
            verificationRequests.Add(new ReadRequestInfo(requestId, this.Parameter.GetSpecificParameter((int)RcctDtmParameter.TUHC_RESULT_last_plus_sxg_ref2), 0, DataAttributeType.Value));
            verificationRequests.Add(new ReadRequestInfo(requestId, this.Parameter.GetSpecificParameter((int)RcctDtmParameter.TUHC_RESULT_last_fix_sxd_dev), 0, DataAttributeType.Value));
            verificationRequests.Add(new ReadRequestInfo(requestId, this.Parameter.GetSpecificParameter((int)RcctDtmParameter.TUHC_RESULT_last_fix_sxg_dev), 0, DataAttributeType.Value));
            // TUHC_SETTING_result chooses between the fix1 and fix2 sets that are read next.
            verificationRequests.Add(new ReadRequestInfo(requestId, this.Parameter.GetSpecificParameter((int)RcctDtmParameter.TUHC_SETTING_result), 0, DataAttributeType.Value));
            verificationRequests.Add(new ReadRequestInfo(requestId, this.Parameter.GetSpecificParameter((int)RcctDtmParameter.TUHC_RESULT_fix1_sxd_ref1), 0, DataAttributeType.Value));
            verificationRequests.Add(new ReadRequestInfo(requestId, this.Parameter.GetSpecificParameter((int)RcctDtmParameter.TUHC_RESULT_fix1_sxd_ref2), 0, DataAttributeType.Value));
            verificationRequests.Add(new ReadRequestInfo(requestId, this.Parameter.GetSpecificParameter((int)RcctDtmParameter.TUHC_RESULT_fix2_sxd_ref1), 0, DataAttributeType.Value));
            verificationRequests.Add(new ReadRequestInfo(requestId, this.Parameter.GetSpecificParameter((int)RcctDtmParameter.TUHC_RESULT_fix2_sxd_ref2), 0, DataAttributeType.Value));
            verificationRequests.Add(new ReadRequestInfo(requestId, this.Parameter.GetSpecificParameter((int)RcctDtmParameter.TUHC_RESULT_fix1_sxg_ref1), 0, DataAttributeType.Value));
            verificationRequests.Add(new ReadRequestInfo(requestId, this.Parameter.GetSpecificParameter((int)RcctDtmParameter.TUHC_RESULT_fix1_sxg_ref2), 0, DataAttributeType.Value));
            verificationRequests.Add(new ReadRequestInfo(requestId, this.Parameter.GetSpecificParameter((int)RcctDtmParameter.TUHC_RESULT_fix2_sxg_ref1), 0, DataAttributeType.Value));
            verificationRequests.Add(new ReadRequestInfo(requestId, this.Parameter.GetSpecificParameter((int)RcctDtmParameter.TUHC_RESULT_fix2_sxg_ref2), 0, DataAttributeType.Value));
        }


        private void updateProgress(ProgressInfo progInfo, object data)
        {
            // Forwards the progress message and percentage to the UI through the adaptor as a
            // ProgressUpdateEventMessage.
            ProgressUpdateEventMessage eventMessage = new ProgressUpdateEventMessage();
            eventMessage.Message = progInfo.Message;
            eventMessage.Percentage = progInfo.PercentComplete;
            Adaptor.SetUiFunctionEvent(eventMessage);
        }

        /// <summary>
        /// Gets the splitted request list.
        /// </summary>
        /// <param name="requestList">The original requests list.</param>
        /// <param name="splitSize">Size of the maximum splitted request group.</param>
        /// <returns>The Splitted requests list.</returns>
        private IEnumerable<IEnumerable<ReadRequestInfo>> GetSplittedList(List<ReadRequestInfo> requestList, int splitSize)
        {
            // Cuts the list into consecutive slices of splitSize, with the last one shorter,
            // keeping the original order: 17 requests with size 7 give slices of 7, 7 and 3. An
            // empty list gives no slices, so no read is sent; splitSize must be positive.
            List<List<ReadRequestInfo>> splittedList = new List<List<ReadRequestInfo>>();
            for (int i = 0; i < requestList.Count(); i += splitSize)
            {
                splittedList.Add(requestList.GetRange(i, Math.Min(splitSize, requestList.Count() - i)));
            }

            return splittedList;
        }

        /// <summary>
        /// Creates the result model.
        /// </summary>
        /// <param name="result">The result.</param>
        /// <param name="isEnhancedEnabled">Whether IsEnhancedResultEnabled is enabled.</param>
        private void CreateResultModel(List<TransactionResponseInfo> result, bool isEnhancedEnabled)
        {
            #region Verification Result

            // Each reply is cast directly to ReadResponseInfo; a reply of another type throws
            // InvalidCastException, which the catch in ProcessDtmMessage turns into a failed
            // response.
            List<ReadResponseInfo> responses = result.Select(res => (ReadResponseInfo)res).ToList();


            #endregion
            #region Device information

            // The helpers run in this order, and one that throws stops the rest; the exception
            // then reaches the catch in ProcessDtmMessage.
            CreateMSCodeResult(responses);
            CreateSensorConstantResult(responses);

            CreateDeviceInformationResult(responses);

            #endregion

            #region Standard verification


            CreatStandardVerificationNewResult(responses);

            #endregion

            #region TuHC verification

            CreatTuHCNewVerificationDate(responses);
            CreateTubeHealthCheckResult(responses);

            #endregion

            #region Stiffness deviation verification

            CreateStiffnessDeviationVerificationResult(responses);

            #endregion

            #region Overall status

            CreateOverallStatus(responses);

            #endregion
        }
        /// <summary>
        /// Creates the m s code result.
        /// </summary>
        /// <param name="result">The result.</param>
        private void CreateMSCodeResult(List<ReadResponseInfo> result)
        {

            // The first model code segment decides IsRemote. When it has more than 18 characters,
            // a digit at index 18 gives false and any other character gives true; shorter codes
            // give true. Example: a 20-character code whose 19th character is 5 sets IsRemote to
            // false.
            string ExtendedModelCode_1 = DataConvertor.ProcessValue(GetReadResponseInfo(result, (int)RcctDtmParameter.ICA2136_ExtendedModelCode_1).DataValue);

            if (ExtendedModelCode_1.ToCharArray() != null && ExtendedModelCode_1.ToCharArray().Count() > 18)
            {
                deviceInfoItems.IsRemote = Convert.ToBoolean(Char.IsDigit(Convert.ToChar(ExtendedModelCode_1.ToCharArray().GetValue(18))) ? 0 : 1);
            }
            else
            {
                deviceInfoItems.IsRemote = true;
            }

            // The same segment is read again and joined with segments 2 and 3 before whitespace is
            // stripped, e.g. AB1 followed by C D gives AB1CD.
            string ExtendedModelCode_1_dis = DataConvertor.ProcessValue(GetReadResponseInfo(result, (int)RcctDtmParameter.ICA2136_ExtendedModelCode_1).DataValue);
            string ExtendedModelCode_2 = DataConvertor.ProcessValue(GetReadResponseInfo(result, (int)RcctDtmParameter.ICA2136_ExtendedModelCode_2).DataValue);
            string ExtendedModelCode_3 = DataConvertor.ProcessValue(GetReadResponseInfo(result, (int)RcctDtmParameter.ICA2136_ExtendedModelCode_3).DataValue);
            string _ModelSuffixCode = ExtendedModelCode_1_dis + ExtendedModelCode_2 + ExtendedModelCode_3;


            deviceInfoItems.ModelSuffixCode = RemoveWhitespace(_ModelSuffixCode);
        }
        /// <summary>
        /// Remove Whitespace form string
        /// </summary>
        /// <param name="str"> The string value which need to join</param>
        /// <returns>The string which remove whte space </returns>
        private string RemoveWhitespace(string str)
        {
            // Splitting with a null separator array splits on every whitespace character, and
            // RemoveEmptyEntries drops the empty pieces. Joining the pieces therefore removes all
            // whitespace, including inside the text: a b c becomes abc. A null string throws.
            return string.Join("", str.Split((char[])null, StringSplitOptions.RemoveEmptyEntries));
        }

        /// <summary>
        /// Creates the device information result.
        /// </summary>
        /// <param name="result">The result.</param>
        private void CreateDeviceInformationResult(List<ReadResponseInfo> result)
        {
            // Each value is shown as text under its resource label; a missing or errored reply
            // throws when .DataValue is read.
            string Tag = DataConvertor.ProcessValue(GetReadResponseInfo(result, (int)RcctDtmParameter.TUHC_ADMIN_tag).DataValue);
            string TransmitterSerialNumber = DataConvertor.ProcessValue(GetReadResponseInfo(result, (int)RcctDtmParameter.TUHC_ADMIN_device_serial_number).DataValue);
            string MainSoftwareRevision = DataConvertor.ProcessValue(GetReadResponseInfo(result, (int)RcctDtmParameter.TUHC_ADMIN_main_software_revision).DataValue);
            string IndicatiorSoftwareRevision = DataConvertor.ProcessValue(GetReadResponseInfo(result, (int)RcctDtmParameter.TUHC_ADMIN_indicator_software_revision).DataValue);
            string Operationtime = DataConvertor.ProcessValue(GetReadResponseInfo(result, (int)RcctDtmParameter.TuHC_trans_op_time).DataValue);
            string SensorSerialNumber = DataConvertor.ProcessValue(GetReadResponseInfo(result, (int)RcctDtmParameter.TUHC_ADMIN_sensor_serial_number).DataValue);
            string SensorSoftwareRevision = DataConvertor.ProcessValue(GetReadResponseInfo(result, (int)RcctDtmParameter.TUHC_ADMIN_sensor_software_revision).DataValue);

            deviceInfoItems.Tag = new DeviceInformationModel(Resources.Tag, Tag);
            deviceInfoItems.TransmitterSerialNumber = new DeviceInformationModel(Resources.TransmitterSerialNumber, TransmitterSerialNumber);
            deviceInfoItems.MainSoftwareRevision = new DeviceInformationModel(Resources.SoftwareRevision, MainSoftwareRevision);
            deviceInfoItems.IndicatiorSoftwareRevision = new DeviceInformationModel(Resources.IndicatorSoftwareRevision, IndicatiorSoftwareRevision);
            deviceInfoItems.Operationtime = new DeviceInformationModel(Resources.OperationTime, Operationtime);
            deviceInfoItems.SensorSerialNumber = new DeviceInformationModel(Resources.SensorSerialNumber, SensorSerialNumber);
            deviceInfoItems.SensorSoftwareRevision = new DeviceInformationModel(Resources.SensorSoftwareRevision, SensorSoftwareRevision);
        }

        /// <summary>
        /// Creates the sensor constant result.
        /// </summary>
        /// <param name="result">The result.</param>
        private void CreateSensorConstantResult(List<ReadResponseInfo> result)
        {
            // A null DataValue shows as 0.00; other values print with two decimals, e.g. 1.5 shows
            // as 1.50.
            DataValue dataValue = GetReadResponseInfo(result, (int)RcctDtmParameter.SK20).DataValue;
            float v = 0;
            if (dataValue != null)
            {
                v = (float)dataValue.Value;
            }

            deviceInfoItems.SK20 = new SensorConstantModel(Resources.SK20, v.ToString(@"0.00"), Resources.UnitMHzkgh);

            dataValue = GetReadResponseInfo(result, (int)RcctDtmParameter.KD).DataValue;
            v = 0;
            if (dataValue != null)
            {
                v = (float)dataValue.Value;
            }
            deviceInfoItems.KD = new SensorConstantModel(Resources.KD, v.ToString(@"0.00"), Resources.UnitKgL);

            dataValue = GetReadResponseInfo(result, (int)RcctDtmParameter.FL20).DataValue;
            v = 0;
            if (dataValue != null)
            {
                v = (float)dataValue.Value;
            }
            deviceInfoItems.Fl20 = new SensorConstantModel(Resources.FL20, v.ToString(@"0.00"), Resources.UnitHz);
        }

        /// <summary>
        /// Creats the standard verification new result.
        /// </summary>
        /// <param name="result">The result.</param>
        private void CreatStandardVerificationNewResult(List<ReadResponseInfo> result)
        {
            // Alarm status words are parsed as integers, and text that does not parse leaves 0.
            // They are stored under matching names: SystemErrorcode_n goes to SystemAlmStsn,
            // Processerrorcode_n to ProcessAlmStsn, and Configerrorcode_n to SettingAlmStsn.
            int verification1OperatingConditions = 0;
            int verification1DiagnosticConditions = 0;
            int verification1HardwareConditions = 0;
            int verification1TemperatureConditions = 0;
            int verification1DensityConditions = 0;
            int verification1PressureConditions = 0;

            int verification2MIConfiguration1Conditions = 0;
            int verification2MIConfiguration2Conditions = 0;
            int verification2MIConfiguration3Conditions = 0;
            int verification2MIConfiguration4Conditions = 0;
            int verification2MIConfiguration5Conditions = 0;
            int verification2MIConfiguration6Conditions = 0;
            int verification2MIConfiguration7Conditions = 0;
            int.TryParse(DataConvertor.ProcessValue(GetReadResponseInfo(result, (int)RcctDtmParameter.ICA2136_SystemErrorcode_2).DataValue), out verification1OperatingConditions);
            int.TryParse(DataConvertor.ProcessValue(GetReadResponseInfo(result, (int)RcctDtmParameter.ICA2136_SystemErrorcode_3).DataValue), out verification1DiagnosticConditions);
            int.TryParse(DataConvertor.ProcessValue(GetReadResponseInfo(result, (int)RcctDtmParameter.ICA2136_SystemErrorcode_0).DataValue), out verification1HardwareConditions);

            int.TryParse(DataConvertor.ProcessValue(GetReadResponseInfo(result, (int)RcctDtmParameter.ICA2136_Processerrorcode_2).DataValue), out verification1TemperatureConditions);
            int.TryParse(DataConvertor.ProcessValue(GetReadResponseInfo(result, (int)RcctDtmParameter.ICA2136_Processerrorcode_3).DataValue), out verification1DensityConditions);
            int.TryParse(DataConvertor.ProcessValue(GetReadResponseInfo(result, (int)RcctDtmParameter.ICA2136_Processerrorcode_4).DataValue), out verification1PressureConditions);

            int.TryParse(DataConvertor.ProcessValue(GetReadResponseInfo(result, (int)RcctDtmParameter.ICA2136_Configerrorcode_0).DataValue), out verification2MIConfiguration1Conditions);
            int.TryParse(DataConvertor.ProcessValue(GetReadResponseInfo(result, (int)RcctDtmParameter.ICA2136_Configerrorcode_1).DataValue), out verification2MIConfiguration2Conditions);
            int.TryParse(DataConvertor.ProcessValue(GetReadResponseInfo(result, (int)RcctDtmParameter.ICA2136_Configerrorcode_2).DataValue), out verification2MIConfiguration3Conditions);
            int.TryParse(DataConvertor.ProcessValue(GetReadResponseInfo(result, (int)RcctDtmParameter.ICA2136_Configerrorcode_3).DataValue), out verification2MIConfiguration4Conditions);

            int.TryParse(DataConvertor.ProcessValue(GetReadResponseInfo(result, (int)RcctDtmParameter.ICA2136_Configerrorcode_4).DataValue), out verification2MIConfiguration5Conditions);
            int.TryParse(DataConvertor.ProcessValue(GetReadResponseInfo(result, (int)RcctDtmParameter.ICA2136_Configerrorcode_5).DataValue), out verification2MIConfiguration6Conditions);
            int.TryParse(DataConvertor.ProcessValue(GetReadResponseInfo(result, (int)RcctDtmParameter.ICA2136_Configerrorcode_6).DataValue), out verification2MIConfiguration7Conditions);

            this.verificationResultItems.SystemAlmSts2 = verification1OperatingConditions;
            this.verificationResultItems.SystemAlmSts3 = verification1DiagnosticConditions;
            this.verificationResultItems.SystemAlmSts0 = verification1HardwareConditions;

            this.verificationResultItems.ProcessAlmSts2 = verification1TemperatureConditions;
            this.verificationResultItems.ProcessAlmSts3 = verification1DensityConditions;
            this.verificationResultItems.ProcessAlmSts4 = verification1PressureConditions;

            this.verificationResultItems.SettingAlmSts0 = verification2MIConfiguration1Conditions;
            this.verificationResultItems.SettingAlmSts1 = verification2MIConfiguration2Conditions;
            this.verificationResultItems.SettingAlmSts2 = verification2MIConfiguration3Conditions;
            this.verificationResultItems.SettingAlmSts3 = verification2MIConfiguration4Conditions;
            this.verificationResultItems.SettingAlmSts4 = verification2MIConfiguration5Conditions;
            this.verificationResultItems.SettingAlmSts5 = verification2MIConfiguration6Conditions;
            this.verificationResultItems.SettingAlmSts6 = verification2MIConfiguration7Conditions;
        }


        /// <summary>
        /// Creats the tu h c new verification date.
        /// </summary>
        /// <param name="result">The result.</param>
        private void CreatTuHCNewVerificationDate(List<ReadResponseInfo> result)
        {
            // Conversion is left to CreatTuHCVerificationItems. The number built from the
            // date_today reply is passed on to form the stiffness deviation result, and the
            // operation time comes from the slot chosen by currentResultIndex.
            CreatTuHCVerificationItems tuhcverification = new CreatTuHCVerificationItems();
            verificationResultItems.TuHCTestCounter = tuhcverification.CreatTuhcTestCounter(GetReadResponseInfo(result, (int)RcctDtmParameter.TUHC_ADMIN_CURRENT_count));


            int operatetimeInMinutes = tuhcverification.CreatTuHCTestResult(GetReadResponseInfo(result, (int)RcctDtmParameter.TUHC_RESULT_date_today));

            verificationResultItems.StiffnessdeviationResult = tuhcverification.CreatStiffnessdeviationResult(operatetimeInMinutes);
            verificationResultItems.OperationTimeOfResult = tuhcverification.CreateTuHCOperationTime(GetReadResponseInfo(result, (int)RcctDtmParameter.TUHC_RESULT_last_op_time + currentResultIndex));
        }

        /// <summary>
        /// Creates the tube health check result.
        /// </summary>
        /// <param name="result">The result.</param>
        private void CreateTubeHealthCheckResult(List<ReadResponseInfo> result)
        {
            CreatTuHCVerificationItems tuhcverification = new CreatTuHCVerificationItems();

            #region Device Information

            // int.Parse throws FormatException when a unit reply is not an integer, which ends
            // CreateResultModel and fails the response. The code is matched against HartUnit, and
            // an unknown code leaves the unit text empty.
            int temperatureUnit = int.Parse(DataConvertor.ProcessValue(GetReadResponseInfo(result, (int)RcctDtmParameter.SGLD_UNIT_measured_liquid_sensor_temp_unit).DataValue));
            UnitDetail tempUnit = UnitDetail.GetTemperatureUnits().Where(d => d.HartUnit == temperatureUnit).FirstOrDefault();

            int densityUnit = int.Parse(DataConvertor.ProcessValue(GetReadResponseInfo(result, (int)RcctDtmParameter.SGLD_UNIT_measured_liquid_density_unit).DataValue));
            UnitDetail dentUnit = UnitDetail.GetDensityUnits().Where(d => d.HartUnit == densityUnit).FirstOrDefault();

            int pressureUnit = int.Parse(DataConvertor.ProcessValue(GetReadResponseInfo(result, (int)RcctDtmParameter.SGLD_UNIT_measured_liquid_pressure_unit).DataValue));
            UnitDetail psiUnit = UnitDetail.GetPressureUnits().Where(d => d.HartUnit == pressureUnit).FirstOrDefault();

            // The customer limit is printed with one decimal as a percentage; a null value shows
            // 0.0.
            DataValue _dataValue = GetReadResponseInfo(result, (int)RcctDtmParameter.TuHC_Setting_customer_limit).DataValue;
            float _sensorTemp = 0;
            if (_dataValue != null)
            {
                _sensorTemp = (float)_dataValue.Value;
            }
            verificationResultItems.CustomerStiffnessDeviationLimit = new SensorConstantModel(Resources.CustomerStiffnessDeviationLimit, _sensorTemp.ToString(@"0.0"), Resources.UnitPercentage);
            verificationResultItems.NumberOfAccomplishedChecks = new SensorConstantModel(Resources.NumberOfAccomplishedChecks, DataConvertor.ProcessValue(GetReadResponseInfo(result, (int)RcctDtmParameter.TUHC_ADMIN_CURRENT_count).DataValue), string.Empty);

            #endregion

            // This reference sensor temperature is used both for the entry in the device's unit
            // and for the degree-Celsius stiffness reference entry below.
            DataValue _dataValueKD = GetReadResponseInfo(result, (int)RcctDtmParameter.TUHC_REF_last_sensor_temp).DataValue;
            float _sensorTempKD = 0;
            if (_dataValueKD != null)
            {
                _sensorTempKD = (float)_dataValueKD.Value;
            }

            verificationResultItems.ReferenceTemperture = new SensorConstantModel(Resources.Sensor_temperature, _sensorTempKD.ToString(@"0.0"), tempUnit != null ? tempUnit.UnitDescription : "");
            // ReferenceDensity and ReferencePressure show the custom_dev_limit and
            // cal_set_dev_limit replies as text in the device's density and pressure units.
            verificationResultItems.ReferenceDensity = new SensorConstantModel(Resources.Density, DataConvertor.ProcessValue(GetReadResponseInfo(result, (int)RcctDtmParameter.TUHC_RESULT_custom_dev_limit).DataValue), dentUnit != null ? dentUnit.UnitDescription : "");
            verificationResultItems.ReferencePressure = new SensorConstantModel(Resources.Pressure, DataConvertor.ProcessValue(GetReadResponseInfo(result, (int)RcctDtmParameter.TUHC_RESULT_cal_set_dev_limit).DataValue), psiUnit != null ? psiUnit.UnitDescription : "");
            verificationResultItems.OperationTimeOfReference = tuhcverification.CreateTuHCOperationTime(GetReadResponseInfo(result, (int)RcctDtmParameter.TUHC_REF_last_op_time));


            // The current-result temperature, density and pressure come from the slot chosen by
            // currentResultIndex; a null temperature shows 0.0.
            DataValue sensorSrResult = GetReadResponseInfo(result, (int)RcctDtmParameter.TUHC_RESULT_last_sens_temp + currentResultIndex).DataValue;
            float sensorTemperature = 0;
            if (sensorSrResult != null)
            {
                sensorTemperature = (float)sensorSrResult.Value;
            }
            verificationResultItems.IndicatorTemperture = new SensorConstantModel(Resources.Sensor_temperature, sensorTemperature.ToString(@"0.0"), tempUnit != null ? tempUnit.UnitDescription : "");
            verificationResultItems.Density = new SensorConstantModel(Resources.Density, DataConvertor.ProcessValue(GetReadResponseInfo(result, (int)RcctDtmParameter.TUHC_RESULT_last_liquid_density + currentResultIndex).DataValue), dentUnit != null ? dentUnit.UnitDescription : "");
            verificationResultItems.Pressure = new SensorConstantModel(Resources.Pressure, DataConvertor.ProcessValue(GetReadResponseInfo(result, (int)RcctDtmParameter.TUHC_RESULT_last_liquid_pressure + currentResultIndex).DataValue), psiUnit != null ? psiUnit.UnitDescription : "");

            uint operatetimeInMinutes = tuhcverification.CreateTuHCOperationTime(GetReadResponseInfo(result, (int)RcctDtmParameter.TUHC_RESULT_op_time));


            DataValue dataValueTime = GetReadResponseInfo(result, (int)RcctDtmParameter.TuHC_Setting_set_limit).DataValue;
            // The set_limit reply must hold a DateTime value. Any other DataValue type makes the
            // as-cast null and the .Value access throws.
            object objTime = (dataValueTime as DataValue<DateTime>).Value;
            string TimeObj = ((DateTime)objTime).ToString(@"MM.dd.yyyy");
            // The MM.dd.yyyy date is followed by the clock suffix from FormatTimeValueType, e.g.
            // 01:30 with a leading space.
            verificationResultItems.StiffnessReferenceDateTime = new SensorConstantModel(Resources.ReferenceDateTime, TimeObj + FormatTimeValueType(operatetimeInMinutes), "");


            // The reference operation time is read a second time here and formatted as days, hours
            // and minutes.
            uint referenceoperatetimeInMinutes = tuhcverification.CreateTuHCOperationTime(GetReadResponseInfo(result, (int)RcctDtmParameter.TUHC_REF_last_op_time));
            verificationResultItems.StiffnessReferenceOperationTime = new SensorConstantModel(Resources.ReferenceOperationTime, FormatOperateTime(referenceoperatetimeInMinutes), "");

            // The StiffnessReference and StiffnessResult entries repeat the readings above, with
            // fixed degree-Celsius, kg/L and bar labels instead of the device-reported units.
            verificationResultItems.StiffnessReferenceSensorTemperature = new SensorConstantModel(Resources.Sensor_temperature, _sensorTempKD.ToString(@"0.0"), Resources.UnitDegC);
            verificationResultItems.StiffnessReferenceDensity = new SensorConstantModel(Resources.Density, DataConvertor.ProcessValue(GetReadResponseInfo(result, (int)RcctDtmParameter.TUHC_RESULT_custom_dev_limit).DataValue), Resources.UnitKgL);
            verificationResultItems.StiffnessReferencePressure = new SensorConstantModel(Resources.Pressure, DataConvertor.ProcessValue(GetReadResponseInfo(result, (int)RcctDtmParameter.TUHC_RESULT_cal_set_dev_limit).DataValue), Resources.UnitBar);

            uint operatetimeInMinutes1 = tuhcverification.CreateTuHCOperationTime(GetReadResponseInfo(result, (int)RcctDtmParameter.TUHC_RESULT_last_op_time + currentResultIndex));
            verificationResultItems.StiffnessResultOperationTime = new SensorConstantModel(Resources.Operation_time, FormatOperateTime(operatetimeInMinutes1), "");

            verificationResultItems.StiffnessResultSensorTemperature = new SensorConstantModel(Resources.Sensor_temperature, sensorTemperature.ToString(@"0.0"), Resources.UnitDegC);
            verificationResultItems.StiffnessResultDensity = new SensorConstantModel(Resources.Density, DataConvertor.ProcessValue(GetReadResponseInfo(result, (int)RcctDtmParameter.TUHC_RESULT_last_liquid_density + currentResultIndex).DataValue), Resources.UnitKgL);
            verificationResultItems.StiffnessResultPressure = new SensorConstantModel(Resources.Pressure, DataConvertor.ProcessValue(GetReadResponseInfo(result, (int)RcctDtmParameter.TUHC_RESULT_last_liquid_pressure + currentResultIndex).DataValue), Resources.UnitBar);
        }

        /// <summary>
        /// Splits a minute count into days, hours and minutes. For 1500: 1 day leaves 60 minutes,
        /// which makes 1 hour and 0 minutes, printed as 1day 1hour 0min. The singular word is used
        /// for 0 and 1 and the plural from 2 on. A count of zero prints ---.
        /// </summary>
        private string FormatOperateTime(uint operatetimeInMinutes)
        {
            if (operatetimeInMinutes != 0)
            {
                uint days = operatetimeInMinutes / (60 * 24);
                uint hours = (operatetimeInMinutes % (60 * 24)) / 60;
                // Equivalent to operatetimeInMinutes % 60.
                uint minutes = operatetimeInMinutes - days * 60 * 24 - hours * 60;
                string _days = days == 0 || days == 1 ? "day" : "days";
                string _hours = hours == 0 || hours == 1 ? "hour" : "hours";
                string _minutes = "min";

                return $"{days}{_days} {hours}{_hours} {minutes}{_minutes}";
            }
            return @"---";
        }

        /// <summary>
        /// Works like FormatOperateTime but drops the days and prints hours and minutes as two
        /// digits with a leading space. 1500 gives 01:00, and 3000 (2 days 2 hours) gives 02:00;
        /// zero gives 00:00, also with the space.
        /// </summary>
        private string FormatReferenceTime(uint operatetimeInMinutes)
        {
            if (operatetimeInMinutes != 0)
            {
                uint days = operatetimeInMinutes / (60 * 24);
                uint hours = (operatetimeInMinutes % (60 * 24)) / 60;
                uint minutes = operatetimeInMinutes - days * 60 * 24 - hours * 60;
                return $" {hours:D2}:{minutes:D2}";
            }
            return " 00:00";
        }


        private string FormatTimeValueType(uint referencetimeInTimeValue)
        {
            // Converts a tick count at 32000 per second to whole minutes, truncating. 172,800,000
            // ticks are 5400 s, or 90 min, giving 01:30 with a leading space. Below 1,920,000
            // ticks (one minute) it returns 00:00 without the leading space that
            // FormatReferenceTime puts on its zero case.
            uint minutes = referencetimeInTimeValue / 32000 / 60;
            if (minutes != 0)
            {
                return FormatReferenceTime(minutes);
            }
            return "00:00";
        }

        /// <summary>
        /// Reads the first four bytes as an unsigned tick count at 32000 per second, treating
        /// all-ones as 0. It formats the result as hh:mm:ss with whole days dropped; after the
        /// first division msec holds whole seconds. Example: 117,152,000 ticks are 3661 s, giving
        /// 01:01:01.
        /// </summary>
        private string ConvertBytesToTimeValueStr(byte[] bytes)
        {
            uint MSEC_PER_SEC = 1000 * 32;
            uint SEC_PER_MIN = 60;
            uint MIN_PER_HR = 60;
            uint HR_PER_DAY = 24;

            // The condition holds only for an empty array. Arrays of one to three bytes reach
            // ToUInt32, which throws, and the catch returns ---. A null array throws before the
            // try.
            if ((bytes.Length < 1) && (4 > bytes.Length))
            {
                return "---";
            }
            try
            {
                uint uTicks = System.BitConverter.ToUInt32(bytes, 0);
                if (uTicks == 0xffffffff)
                {
                    uTicks = 0;
                }

                uint msec = uTicks / MSEC_PER_SEC;
                uint min = msec / SEC_PER_MIN;
                uint hr = min / MIN_PER_HR;

                msec = msec % SEC_PER_MIN;
                min = min % MIN_PER_HR;
                hr = hr % HR_PER_DAY;

                // Hours are below 24 after the modulo, so the TimeSpan never carries days.
                TimeSpan ts = new TimeSpan((int)hr, (int)min, (int)msec);

                return ts.ToString();
            }
            catch
            {
            }
            return @"---";
        }


        /// <summary>
        /// Creates the stiffness deviation verification result.
        /// </summary>
        /// <param name="result">The result.</param>
        private void CreateStiffnessDeviationVerificationResult(List<ReadResponseInfo> result)
        {
            // Deviation values of the selected slot; text that does not parse stores 0.
            float SkDeviation_LastValidValue1 = 0;
            float SkDeviation_LastValidValue2 = 0;
            float.TryParse(DataConvertor.ProcessValue(GetReadResponseInfo(result, (int)RcctDtmParameter.StiffnessDeviation1 + currentResultIndex).DataValue), out SkDeviation_LastValidValue1);
            float.TryParse(DataConvertor.ProcessValue(GetReadResponseInfo(result, (int)RcctDtmParameter.StiffnessDeviation2 + currentResultIndex).DataValue), out SkDeviation_LastValidValue2);
            verificationResultItems.StiffnessDeviation1LastValidValue = SkDeviation_LastValidValue1;
            verificationResultItems.StiffnessDeviation2LastValidValue = SkDeviation_LastValidValue2;
        }

        /// <summary>
        /// Creates the overall status.
        /// </summary>
        /// <param name="result">The result.</param>
        private void CreateOverallStatus(List<ReadResponseInfo> result)
        {
            int resultTUHCStatus = 0;
            // The status reply must be an EnumValue, and its index is mapped: 0 to Unknown, 2 to
            // Normal, 3 to Warning, and any other index, including 1, to Critical. A reply of
            // another type makes the as-cast null and throws.
            int.TryParse((((GetReadResponseInfo(result, (int)RcctDtmParameter.TUHC_RESULT_status).DataValue as EnumValue).Value.Index.ToString())), out resultTUHCStatus);
            ResultStatus tuhc_resultStatus = ResultStatus.Critical;
            switch (resultTUHCStatus)
            {
                case 0:
                    tuhc_resultStatus = ResultStatus.Unknown;
                    break;
                case 2:
                    tuhc_resultStatus = ResultStatus.Normal;
                    break;
                case 3:
                    tuhc_resultStatus = ResultStatus.Warning;
                    break;
                default:
                    tuhc_resultStatus = ResultStatus.Critical;
                    break;
            }

            verificationResultItems.OverallStatusResult = tuhc_resultStatus;
        }

        /// <summary>
        /// Gets the ReadResponseInfo by rcct parameter identifier.
        /// </summary>
        /// <param name="list">The ReadResponseInfo list.</param>
        /// <param name="rcctParameterId">The rcct parameter identifier.</param>
        /// <returns>The ReadResponseInfo by rcct parameter identifier.</returns>
        private ReadResponseInfo GetReadResponseInfo(List<ReadResponseInfo> list, int rcctParameterId)
        {
            // Matches on the device parameter ID rather than the enum value, and List.Find returns
            // the first match. An entry that carries ErrorInfo comes back as null. A parameter
            // that was never read makes Find return null, so the ErrorInfo access throws. Callers
            // read .DataValue at once, so either case ends in a NullReferenceException that
            // ProcessDtmMessage catches.
            Parameter parameter = this.Parameter.GetSpecificParameter(rcctParameterId);
            ReadResponseInfo response = list.Find(r => r.Parameter.ID == parameter.ID);
            return response.ErrorInfo == null ? response : null;
        }
    }
}
