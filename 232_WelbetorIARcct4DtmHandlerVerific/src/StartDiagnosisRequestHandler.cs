/*
 * Runs a diagnosis read against a device and turns the values it reads into a report.
 * ProcessDtmMessage handles only StartDiagnosisDtmRequestMessage and passes any other message to
 * Successor. It unlocks the device with protection key writes, reads 38 parameters in chunks of
 * seven while publishing progress, then writes the key back to 0. CreateResultModel slices the
 * responses by fixed positions and hands each slice to a builder that stores its result in an
 * instance field; CreateOverallStatus runs last and combines those fields into reportModel.
 * ProcessValue turns each DataValue into the string that the builders parse.
 */
using Fdt;
using ProgressInfo = Fdt.ProgressInfo;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Rcct.Common;
using Welbetor.IA.Rcct.Common.DataTypes;
using Welbetor.IA.Rcct.Common.DataTypes.Verification;
using Welbetor.IA.Rcct.Dtm.Message.EventMessage;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Welbetor.IA.Rcct4.Dtm.Handler.Verification.Properties;
using Welbetor.IA.Rcct.Dtm.Message.Verification.Request;
using Welbetor.IA.Rcct.Dtm.Message.Verification.Response;
using CommonResources = Welbetor.IA.Rcct.ResourceLibrary.Properties.Resources;
namespace Welbetor.IA.Rcct4.Dtm.Handler.Verification
{
    /// <summary>
    /// Link in a handler chain. The builder methods pass results to each other through the fields
    /// below rather than through return values, so one request's steps run in a fixed order on
    /// shared instance state.
    /// </summary>
    public sealed class StartDiagnosisRequestHandler : DtmRequestHandler
    {
        /// <summary>
        /// Status parsed from response position 32 when enhanced results are enabled, otherwise
        /// reset to 0. CreateOverallStatus maps it as 1 to Abort, 2 to Alert and 3 to Normal.
        /// </summary>
        int tuchSts;
        /// <summary>
        /// Starts true and is assigned only when the first MS code string has more than 18
        /// characters; otherwise it keeps the value from an earlier request on this instance.
        /// </summary>
        bool isRemote = true;
        int changeLimit;
        /// <summary>
        /// The three MS code values joined together with all whitespace removed.
        /// </summary>
        string modelSuffixCode;
        StandardVerificationModel standardVerificationModel;
        EnhancedVerificationModel enhancedVerificationModel;
        /// <summary>
        /// These lists are replaced each time a result model is built, so repeated requests on the
        /// same instance start from empty lists.
        /// </summary>
        List<DeviceInformationModel> deviceInfoModel = new List<DeviceInformationModel>();
        List<SensorConstantModel> sensorConstantModel = new List<SensorConstantModel>();
        System.Diagnostics.Stopwatch sw;
        /// <summary>
        /// Last report built. Error responses pass whatever it holds at that moment, which is null
        /// until a request has built one.
        /// </summary>
        ReportModel reportModel;

        /// <summary>
        /// This method is called back from Fdt Core in order to process DTM message.
        /// </summary>
        /// <param name="requestMessage">DTM request message</param>
        /// <returns>Corresponding response message</returns>
        public override AdvancedFunctionDtmResponseMessage ProcessDtmMessage(AdvancedFunctionDtmRequestMessage requestMessage)
        {
            // Stays null when the message is of another type and no successor exists.
            StartDiagnosisDtmResponseMessage responsemsg = null;

            // The as-cast yields null for any other message type, which routes that message to
            // Successor below.
            StartDiagnosisDtmRequestMessage message = requestMessage as StartDiagnosisDtmRequestMessage;

            if (message != null)
            {
                try
                {
                    string progress_message = message.IsEnhancedResultEnabled ? CommonResources.PROGRESS_MESSAGE_TuhCExecuting : CommonResources.PROGRESS_MESSAGE_WAIT;
                    updateProgress(new ProgressInfo { PercentComplete = 1, Message = progress_message }, null);

                    //Protection Key
                    List<WriteRequestInfo> wr = new List<WriteRequestInfo>()
                    {
                        new WriteRequestInfo(Guid.NewGuid(), new Parameter("PROTECTION_key_code","")){ Value = new UIntValue(21325),}
                    };
                    // Two protection key values are written one after the other before any read.
                    // Each write is completed synchronously with EndWrite, and ToList forces the
                    // returned sequence. The key is set back to 0 after the reads.
                    var asyncResult = this.Adaptor.DeviceDataAccess.BeginWrite(wr, null, null, null);
                    this.Adaptor.DeviceDataAccess.EndWrite(asyncResult).ToList();

                    List<WriteRequestInfo> wr1 = new List<WriteRequestInfo>()
                    {
                        new WriteRequestInfo(Guid.NewGuid(), new Parameter("PROTECTION_key_code","")){ Value = new UIntValue(17997),}
                    };
                    var asyncResult1 = this.Adaptor.DeviceDataAccess.BeginWrite(wr1, null, null, null);
                    this.Adaptor.DeviceDataAccess.EndWrite(asyncResult1).ToList();
                    

                    //read requests
                    var uniquenessid = Guid.NewGuid();
                    // The 37 consecutive parameters plus the one added below give 38 requests,
                    // read as response positions 0 to 37. CreateResultModel slices these by fixed
                    // index, so adding or reordering a request shifts every slice.
                    var reqlist = new List<ReadRequestInfo>();

                    //MsCode(3) SensorConstant(11) StandardResult(15) MsCode(3) Enhance(3)
                    for (int psarr = 7002001; psarr <= 7002037; psarr++)
                    {
                        reqlist.Add(new ReadRequestInfo(uniquenessid, Parameter.GetSpecificParameter(psarr)));
                    }
                     // This request becomes position 37, which is used as the standard
                     // verification execution time.
                     reqlist.Add(new ReadRequestInfo(uniquenessid, Parameter.GetSpecificParameter(7002039)));
                    // 38 requests split into chunks of 7 give six chunks: five of 7 and one of 3.
                    var splitRequestInfo = GetSplittedList(reqlist, 7);
                    var responseList = new List<TransactionResponseInfo>(); ;

                    // Counts chunks from 1, so the first progress report already reflects one
                    // finished chunk.
                    double progPercentage = 1;

                    foreach (List<ReadRequestInfo> iterator in splitRequestInfo)
                    {
                        // With six chunks, the first gives 1/6*100 = 16.67, sent as 16. The sixth
                        // gives 100, which is lowered to 99 so that 100 is reported only after the
                        // key reset.
                        var progresscnt = progPercentage / splitRequestInfo.Count() * 100;
                        if (progresscnt >= 100)
                        {
                            progresscnt = progresscnt - 1;
                        }

                        updateProgress(new ProgressInfo((int)progresscnt), null);

                        // Chunks are read synchronously and in order, so responseList keeps
                        // request order. A chunk that returns nothing is skipped, which leaves
                        // fewer than 38 entries; the fixed indexing in CreateResultModel then
                        // throws, and the catch block reports that exception.
                        var resultInfo = this.Adaptor.DeviceDataAccess.BeginRead(iterator, null, null, null);
                        var response = this.Adaptor.DeviceDataAccess.EndRead(resultInfo).ToList();
                        if (response != null && response.Count > 0)
                        {
                            responseList.AddRange(response);
                        }
                        progPercentage++;
                    }

                    // If any single response carries error information, no builder runs and the
                    // response carries the existing reportModel.
                    if (responseList.Exists(t => t.ErrorInfo != null))
                    {
                        responsemsg = new StartDiagnosisDtmResponseMessage(reportModel, false, new ErrorInformation("Communication Error", string.Empty));
                    }
                    else
                    {
                        // The list is never null at this point. When it is empty, building is
                        // skipped and the previously held reportModel is returned.
                        if (responseList != null && responseList.Count > 0)
                        {
                            //MacShape S/N K fm -4.8(4) SKT SKTK FTC1 FTCK KD S/N 20 fL20 Units S/N Standard Result 5 Sts Tuch Mod Sts Tuch Stiff Err1 Err2 Out1 Out2 Mod ED SUP DensityOffset EnhanceResult(3) 
                            CreateResultModel(responseList, message.IsEnhancedResultEnabled);
                        }
                        responsemsg = new StartDiagnosisDtmResponseMessage(reportModel, false);
                    }

                    //Protection Key
                    List<WriteRequestInfo> wr1_1 = new List<WriteRequestInfo>()
                    {
                        new WriteRequestInfo(Guid.NewGuid(), new Parameter("PROTECTION_key_code","")){ Value = new UIntValue(0),}
                    };
                    // Reached only when nothing above threw; on the exception path, the catch
                    // block runs instead of this reset.
                    var asyncResult1_1 = this.Adaptor.DeviceDataAccess.BeginWrite(wr1_1, null, null, null);
                    this.Adaptor.DeviceDataAccess.EndWrite(asyncResult1_1).ToList();

                    //progress bar updation 100%
                    updateProgress(new ProgressInfo(100), null);
                }
                catch (Exception e)
                {
                    // The exception message and stack trace go into the response, are logged, and
                    // the service factory functions are then disabled through the adaptor.
                    responsemsg = new StartDiagnosisDtmResponseMessage(reportModel, false,new ErrorInformation(e.Message, e.StackTrace));
                    LoggerUtility.Log(e.Message, e.StackTrace);
                    ServiceFactoryModeUtility.DisableServiceFactoryFunctionsAfterFailure(this.Adaptor);
                }
                finally
                {
                    // Runs on every path, including after an exception, so the UI always ends at
                    // 100.
                    updateProgress(new ProgressInfo(100), null);
                }
            }
            else if (Successor != null)
            {
                // Not this handler's message type, so it is delegated and the successor's response
                // is returned unchanged.
                return Successor.ProcessDtmMessage(requestMessage);
            }
            return responsemsg;
        }

        #region updateProgress

        /// <summary>
        /// Method to update Progress information corresponding 
        /// to progInfo 
        /// </summary>
        /// <param name="progInfo">Progess information values</param>
        /// <param name="data">Contains the data</param>
        private void updateProgress(ProgressInfo progInfo, object data)
        {
            // Copies the message and percentage into a ProgressUpdateEventMessage and raises it
            // through the adaptor's UI function event.
            ProgressUpdateEventMessage progressUpdate = new ProgressUpdateEventMessage();
            progressUpdate.Message = progInfo.Message;
            progressUpdate.Percentage = progInfo.PercentComplete;
            this.Adaptor.SetUiFunctionEvent(progressUpdate);
        }

        /// <summary>
        /// Get Spllited list to execute in chunks of the given size
        /// </summary>
        /// <param name="requestList">Requests to split</param>
        /// <param name="splitSize">Maximum number of requests per chunk</param>
        /// <returns>List of request chunks</returns>
        private List<List<ReadRequestInfo>> GetSplittedList(List<ReadRequestInfo> requestList, int splitSize)
        {
            // For 38 requests and size 7, i takes the values 0, 7, 14, 21, 28 and 35; the last
            // range uses Math.Min(7, 3) = 3. An empty input gives an empty list.
            var splittedRequest = new List<List<ReadRequestInfo>>();
            for (int i = 0; i < requestList.Count; i += splitSize)
            {
                splittedRequest.Add(requestList.GetRange(i, Math.Min(splitSize, requestList.Count - i)));
            }
            return splittedRequest;
        }

        /// <summary>
        /// Position map used here: 0-2 MS code, 3-5 and 36 device info, 6-16 sensor constants,
        /// 17-31 plus 37 standard, 32-35 enhanced. Position 35 is also the overall value k.
        /// </summary>
        private void CreateResultModel(List<TransactionResponseInfo> result, bool isEnhancedEnabled)
        {
            //Retrieve MS code
            List<ReadResponseInfo> resultList = result.Cast<ReadResponseInfo>().ToList();
            // GetRange throws when fewer entries exist than it needs. The catch in
            // ProcessDtmMessage turns that into an error response.
            List<ReadResponseInfo> mscode = resultList.GetRange(0, 3);
            CreateMSCodeResult(mscode);

            //Create Sensr constant model
            List<ReadResponseInfo> sensorConstantlist = resultList.GetRange(6, 11);
            CreateSensorConstantResult(sensorConstantlist);

            //Create standard verification model
            List<ReadResponseInfo> standardVerificationlist = resultList.GetRange(17, 15);
            // Position 37 is appended as the sixteenth entry (index 15), which the standard
            // builder parses as a date.
            standardVerificationlist.Add(result[37] as ReadResponseInfo);
            CreateStandardVerificationResult(standardVerificationlist);

            //Create enhanced verification model
            if (isEnhancedEnabled)
            {
                List<ReadResponseInfo> templist = new List<ReadResponseInfo>();
                // Order expected by the enhanced builder: position 35 as change limit, then 32
                // status, 33 result flags and 34 execution time.
                templist.Add(result[35] as ReadResponseInfo);
                templist.AddRange(resultList.GetRange(32, 3));
                CreateEnhancedVerificationResult(templist);
            }
            else
            {
                // Resetting both values keeps an earlier request's enhanced results out of this
                // report and makes the overall status Unavailabel.
                tuchSts = 0;
                enhancedVerificationModel = null;
            }

            //device Information
            List<ReadResponseInfo> deviceInformationList = resultList.GetRange(3, 3);
            // Position 36 is appended as the operation time, the fourth entry.
            deviceInformationList.Add(resultList[36]);
            CreateDeviceInformationResult(deviceInformationList);
            // This must run after CreateEnhancedVerificationResult, because the overall status
            // switches on tuchSts set there. With enhanced results disabled, tuchSts is reset
            // to 0, so the status is Unavailabel.
            CreateOverallStatus(resultList[35]);
        }

        /// <summary>
        /// Create MS code Result
        /// </summary>
        private void CreateMSCodeResult(List<ReadResponseInfo> result)
        {
            //Update Remote
            string msCode1 = ProcessValue(result[0].DataValue);
            // Index 18 is the nineteenth character. A digit there sets isRemote to false and any
            // other character sets it to true; strings of 18 characters or fewer leave it
            // untouched.
            if (msCode1.ToCharArray() != null && msCode1.ToCharArray().Count() > 18)
            {
                isRemote = Char.IsDigit(Convert.ToChar(msCode1.ToCharArray().GetValue(18))) ? false : true;
            }
            // Reads the same first value as msCode1 again.
            string msCode1n2 = ProcessValue(result[0].DataValue);
            string msCode2n3 = ProcessValue(result[1].DataValue);
            string msCode3n4 = ProcessValue(result[2].DataValue);
            // For example, "AB 12", " C" and "D " join as "AB 12 CD ", which becomes "AB12CD"
            // below.
            modelSuffixCode = msCode1n2 + msCode2n3 + msCode3n4;
            modelSuffixCode = RemoveWhitespace(modelSuffixCode);
        }

        private string RemoveWhitespace(string str)
        {
            // Split(null) splits on every whitespace character, so joining the pieces with ""
            // drops spaces, tabs and line breaks anywhere in the string.
            return string.Join("", str.Split(null));
        }

        /// <summary>
        /// Create Device Information result
        /// </summary>
        private void CreateDeviceInformationResult(List<ReadResponseInfo> result)
        {
            string tag = ProcessValue(result[0].DataValue);
            string serialNo = ProcessValue(result[1].DataValue);
            string swRev = ProcessValue(result[2].DataValue);
            string operationTime = ProcessValue(result[3].DataValue);

            // A new list replaces the old one, so the report holds exactly these four entries.
            deviceInfoModel = new List<DeviceInformationModel>();
            deviceInfoModel.Add(new DeviceInformationModel(Resources.Tag, tag));
            deviceInfoModel.Add(new DeviceInformationModel(Resources.TransmitterSerialNumber, serialNo));
            deviceInfoModel.Add(new DeviceInformationModel(Resources.SoftwareRevision, swRev));
            deviceInfoModel.Add(new DeviceInformationModel(Resources.OperationTime, operationTime));
        }

        /// <summary>
        /// Create Sensor Constant
        /// </summary>
        private void CreateSensorConstantResult(List<ReadResponseInfo> result)
        {
            sensorConstantModel = new List<SensorConstantModel>();
            // Values stay strings as ProcessValue returned them; only the unit text comes from
            // resources.
            sensorConstantModel.Add(new SensorConstantModel(Resources.SK20, ProcessValue(result[0].DataValue), Resources.UnitMHzkgh));
            sensorConstantModel.Add(new SensorConstantModel(Resources.SK20Reverse, ProcessValue(result[1].DataValue), Resources.UnitMHzkgh));
            sensorConstantModel.Add(new SensorConstantModel(Resources.SKT, ProcessValue(result[2].DataValue), Resources.UnitK));
            sensorConstantModel.Add(new SensorConstantModel(Resources.SKTK, ProcessValue(result[3].DataValue), Resources.UnitK2));
            sensorConstantModel.Add(new SensorConstantModel(Resources.FTC1, ProcessValue(result[4].DataValue), Resources.UnitK));
            sensorConstantModel.Add(new SensorConstantModel(Resources.FTCK, ProcessValue(result[5].DataValue), Resources.UnitK2));
            sensorConstantModel.Add(new SensorConstantModel(Resources.KD, ProcessValue(result[6].DataValue), Resources.UnitKgL));
            sensorConstantModel.Add(new SensorConstantModel(Resources.FL20, ProcessValue(result[7].DataValue), Resources.UnitHz));
            // Index 9 holds a density unit code. int.Parse throws on an empty or non-numeric
            // string, for example when ProcessValue returns "" for an unhandled data type, and
            // ProcessDtmMessage catches that exception.
            int densityUnit = int.Parse(ProcessValue(result[9].DataValue));
            // Takes the first density unit whose HartUnit matches. When none matches, the offset
            // below gets an empty unit text.
            UnitDetail density = UnitDetail.GetDensityUnits().Where(d => d.HartUnit == densityUnit).FirstOrDefault();

             // The offset at index 8 is paired with the unit read from index 9. The unit code is
             // not listed as an entry of its own.
             sensorConstantModel.Add(new SensorConstantModel(Resources.DensityOffset, ProcessValue(result[8].DataValue), density != null ? density.UnitDescription : ""));
             sensorConstantModel.Add(new SensorConstantModel(Resources.SensorSerialNumber, ProcessValue(result[10].DataValue),""));
        }

        /// <summary>
        /// Create Standard Verification Result
        /// </summary>
        private void CreateStandardVerificationResult(List<ReadResponseInfo> result)
        {
            List<string> errorCheck = new List<string>();
            // The first five entries are error check values; each must be exactly "0" for Normal.
            for (int i = 0; i <= 4; i++)
            {
                errorCheck.Add(ProcessValue(result[i].DataValue));
            }
            // For example, "0","0","0","0","1" gives Alert, and so does an empty string from
            // ProcessValue, because it is not "0".
            ResultStatus errorCheckStatus = errorCheck.Count(e => e.Equals("0")) == 5 ? ResultStatus.Normal : ResultStatus.Alert;
            List<uint> errorHistorylist = new List<uint>();
            // Entries 5 to 14 are ten history values. A value that fails to parse is added as 0.
            for (int i = 5; i <= 14; i++)
            {
                uint temp;
                uint.TryParse(ProcessValue(result[i].DataValue), out temp);
                errorHistorylist.Add(temp);
            }
            // A single 121 or 122 anywhere in the ten history values is enough for Alert.
            ResultStatus errorHistoryStatus = errorHistorylist.Count(e => e == 121 || e == 122) >= 1 ? ResultStatus.Alert : ResultStatus.Normal;
            // The standard status is Normal only when both the check and the history are Normal.
            ResultStatus standardStatus = (errorCheckStatus == ResultStatus.Normal && errorHistoryStatus == ResultStatus.Normal) ? ResultStatus.Normal : ResultStatus.Alert;
            List<VerificationResultModel> resultList = new List<VerificationResultModel>();
            resultList.Add(new VerificationResultModel(Resources.ErrorCheck, errorCheckStatus));
            resultList.Add(new VerificationResultModel(Resources.ErrorHistory, errorHistoryStatus));
            DateTime? errorCheckExecTime = null;
            // The DateTime.Now start value is discarded: on failure, errorCheckExecTime stays
            // null.
            DateTime temporaryvalue = DateTime.Now;
            // Index 15 is response position 37, parsed with the current culture's date format.
            bool isvalid = DateTime.TryParse(ProcessValue(result[15].DataValue), out temporaryvalue);
            if (isvalid)
            {
                errorCheckExecTime = temporaryvalue;
            }
            standardVerificationModel = new StandardVerificationModel(resultList, standardStatus, errorCheckExecTime);
        }

        /// <summary>
        /// Create Enhanced Verification Result
        /// </summary>
        private void CreateEnhancedVerificationResult(List<ReadResponseInfo> result)
        {
            // Values that fail to parse become 0; a status of 0 makes both stiffness results
            // Unavailabel.
            int tuhcResultFlag = 0;
            int.TryParse(ProcessValue(result[0].DataValue), out changeLimit);
            int.TryParse(ProcessValue(result[1].DataValue), out tuchSts);
            int.TryParse(ProcessValue(result[2].DataValue), out tuhcResultFlag);
            // Bit 1 of the flags marks the inlet and bit 2 the outlet. For example, status 3 with
            // flags 2 gives inlet Normal and outlet Alert, so the enhanced result is Alert.
            ResultStatus inlet = GetStiffness(tuchSts, tuhcResultFlag, 1);
            ResultStatus outlet = GetStiffness(tuchSts, tuhcResultFlag, 2);
            ResultStatus enhancedResult = GetEnhancedVerificationResult(inlet, outlet);
            DateTime? executiondateTime = null;
            DateTime tempor = DateTime.Now;
            // The execution time is read only when a status exists; otherwise the model gets a
            // null time.
            if (tuchSts != 0)
            {
                bool isvalid = DateTime.TryParse(ProcessValue(result[3].DataValue), out tempor);
                if (isvalid)
                {
                    executiondateTime = tempor;
                }
            }

            List<VerificationResultModel> data = new List<VerificationResultModel>();
            data.Add(new VerificationResultModel(Resources.Inlet, inlet));
            data.Add(new VerificationResultModel(Resources.Outlet, outlet));
            enhancedVerificationModel = new EnhancedVerificationModel(data, enhancedResult, executiondateTime, changeLimit);
        }

        /// <summary>
        /// Create overall status result
        /// </summary>
        private void CreateOverallStatus(ReadResponseInfo readResponse)
        {
            // Status 0, and any value other than 1 to 3, keeps Unavailabel.
            ResultStatus status = ResultStatus.Unavailabel;

            switch (tuchSts)
            {
                case 1: status = ResultStatus.Abort;break;
                case 2: status = ResultStatus.Alert;break;
                case 3: status = ResultStatus.Normal;break;
            }
            var tempVal = ProcessValue(readResponse.DataValue);
            double k = 0;
            // Parsed with the current culture, so the decimal separator must match the one
            // ProcessValue produced. A failed parse leaves k at 0.
            double.TryParse(tempVal, NumberStyles.Float, CultureInfo.CurrentCulture, out k);
            reportModel = new ReportModel(isRemote, modelSuffixCode, deviceInfoModel, sensorConstantModel, standardVerificationModel, enhancedVerificationModel, status, k);
        }

        private string ProcessValue(DataValue dv)
        {
            // Returns an empty string for a null value, for each listed type and for unhandled
            // types; callers parse this string, so some of them treat "" as 0 or null.
            string resultvalue = string.Empty;
            if (dv != null)
            {
                switch (dv.Datatype)
                {
                    case Datatype.ASCIISTRING:
                    case Datatype.BAG:
                    case Datatype.BITENUM32:
                    case Datatype.BOOL:
                    case Datatype.BUFFER:
                    case Datatype.DOUBLE:
                    case Datatype.HANDLE:
                    case Datatype.HANDLELIST:
                    case Datatype.LONG:
                    case Datatype.MENU:
                    case Datatype.NAN_DATATYPE:
                    case Datatype.OBJECT_DATATYPE:
                        break;
                    case Datatype.BIT_ENUMERATED:
                        // The bits are copied into Length/8 bytes, and ToInt32 needs at least 4
                        // bytes, so fewer than 32 bits throws. For example, 32 bits with bits 0
                        // and 3 set give 9 on a little-endian machine.
                        var bitenums = (BitArray)dv.Value;
                        if (bitenums.Count > 0)
                        {
                            var bytearray = new byte[bitenums.Length / 8];
                            bitenums.CopyTo(bytearray, 0);
                            int intValue = BitConverter.ToInt32(bytearray, 0);
                            resultvalue = intValue.ToString();
                        }
                        break;
                    case Datatype.DATE:
                        var date = (DateTime)dv.Value;
                        // Only the date part is kept, but ToString still prints a midnight time in
                        // the current culture's format.
                        resultvalue = date.Date.ToString();
                        break;
                    case Datatype.ENUMERATED:
                        var en = dv as EnumValue;
                        if (en != null && en.Value != null)
                        {
                            // Gives the enum entry's index, not its text, so the builders parse it
                            // as a number.
                            resultvalue = en.Value.Index.ToString();
                        }
                        break;
                    case Datatype.FLOAT:
                        // NaN becomes an empty string; other values are formatted with the current
                        // culture.
                        var flot = (float)(dv.Value as Object);
                        if (!float.IsNaN(flot))
                        {
                            resultvalue = flot.ToString();
                        }
                        break;
                    case Datatype.STRING:
                        // Leading and trailing whitespace is trimmed, so a blank string becomes
                        // empty.
                        var str = dv.Value.ToString().Trim();
                        if (str != null)
                        {
                            resultvalue = string.IsNullOrEmpty(str) ? string.Empty : str;
                        }
                        break;
                    case Datatype.UNSIGNED:
                        // Formatted as a plain decimal number, such as "42".
                        var us = (System.UInt32)(dv.Value as object);
                        resultvalue = us.ToString();
                        break;
                    default:
                        break;
                }
            }
            return resultvalue;
        }

        private ResultStatus GetStiffness(int tuhcStsResult, int tuhcResultFlag, int bitValue)
        {
            // A status of 0 gives Unavailabel whatever the flags. Otherwise, the given bit set in
            // the flags gives Alert and a clear bit gives Normal; for example, flags 3 mark both
            // the inlet and the outlet as Alert.
            ResultStatus resultStatus = ResultStatus.Normal;
            if (tuhcStsResult == 0)
            {
                resultStatus = ResultStatus.Unavailabel;
            }
            else if ((tuhcResultFlag & bitValue) > 0)
            {
                resultStatus = ResultStatus.Alert;
            }
            return resultStatus;
        }

        private ResultStatus GetEnhancedVerificationResult(ResultStatus inlet, ResultStatus outlet)
        {
            // Both Normal gives Normal. Both Unavailabel, or one Unavailabel with the other
            // Normal, gives Unavailabel. Any Alert gives Alert. From
            // CreateEnhancedVerificationResult, both inputs share one status value, so they are
            // Unavailabel together or not at all.
            ResultStatus resultStatus = ResultStatus.Alert;
            if ((inlet == ResultStatus.Normal && outlet == ResultStatus.Unavailabel) ||
                (inlet == ResultStatus.Unavailabel && outlet == ResultStatus.Normal) ||
                (inlet == ResultStatus.Unavailabel && outlet == ResultStatus.Unavailabel))
            {
                resultStatus = ResultStatus.Unavailabel;
            }
            else if (inlet == ResultStatus.Normal && outlet == ResultStatus.Normal)
            {
                resultStatus = ResultStatus.Normal;
            }
            return resultStatus;
        }
        #endregion
    }
}
