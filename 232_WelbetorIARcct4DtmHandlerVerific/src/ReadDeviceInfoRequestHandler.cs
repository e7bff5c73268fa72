/*
 * Answers a device-information read request as one link in a chain of handlers; any other request
 * type is passed to the successor. For a matching request it builds thirteen value reads under one
 * Guid, sends them to the device in batches of seven through the adaptor's data access, and
 * gathers all responses. Those responses are cast to read responses and written into the
 * deviceInfoModel field as model suffix code, sensor constants and labelled device details. The
 * field is replaced on each handled request before it is filled, so the fill methods depend on
 * that order. A failed batch or an exception marks the response unsuccessful.
 */
namespace Welbetor.IA.Rcct4.Dtm.Handler.Verification
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Fdt;
    using ProgressInfo = Fdt.ProgressInfo;
    
    using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
    using Welbetor.IA.Dtm.AdvanceFunction.Interface;
    using Welbetor.IA.Rcct.Common;
    using Welbetor.IA.Rcct.Common.DataTypes.Verification;
    using Welbetor.IA.Rcct.Dtm.Message.EventMessage;
    using Welbetor.IA.Rcct.Dtm.Message.Verification.Request;
    using Welbetor.IA.Rcct.Dtm.Message.Verification.Response;
    using Welbetor.IA.Rcct4.Dtm.Handler.Verification.Properties;

    /// <summary>
    /// Read Device Information Request Handler
    /// </summary>
    public sealed class ReadDeviceInfoRequestHandler : DtmRequestHandler
    {
        /// <summary>
        /// current number of checklist
        /// </summary>
        private int currentNumber;

        /// <summary>
        /// The final result of device information.
        /// </summary>
        private NewDeviceInfomationItems deviceInfoModel;

        /// <summary>
        /// Process the request message and returns the response message.
        /// </summary>
        /// <param name="requestMessage">Request message to be processed</param>
        /// <returns>Response message</returns>
        public override AdvancedFunctionDtmResponseMessage ProcessDtmMessage(AdvancedFunctionDtmRequestMessage requestMessage)
        {
            AdvancedFunctionDtmResponseMessage response = null;

            // We will process the message only if it is the request message we are interested with
            ReadDeviceInfoRequestMessage readDeviceInfoRequestMessage = requestMessage as ReadDeviceInfoRequestMessage;

            // A failed cast gives null, which means the request belongs to another handler.
            if (readDeviceInfoRequestMessage == null)
            {
                // We cannot process the message...so we forward it to the successor in the chain...if there is one
                if (this.Successor != null)
                {
                    // If there is no successor, nothing is returned from here, response stays
                    // null, and the method returns null.
                    return this.Successor.ProcessDtmMessage(requestMessage);
                }
            }
            else
            {
                bool hasError = false;
                ServiceModeOperation serviceModeOperation = new ServiceModeOperation(this.Adaptor.DeviceDataAccess);
               
                try
                {
                    // The inner catch logs the exception, resets deviceInfoModel and marks the
                    // read as failed, as the outer catch does for an exception thrown outside
                    // this block.
                    try
                    {
                        // One Guid is shared by every read request, including those in later
                        // batches.
                        Guid readRequestGuid = Guid.NewGuid();
                        List<ReadRequestInfo> readDeviceInfoRequests=new List<ReadRequestInfo>();
                        GenerateReadRequestParameters(readRequestGuid, readDeviceInfoRequests);
                        // Thirteen requests split by seven give two batches, of seven and six
                        // entries.
                        List<List<ReadRequestInfo>> splitList = GetSplittedList(readDeviceInfoRequests, 7);                    
                        List<TransactionResponseInfo> totalResult = new List<TransactionResponseInfo>();
                        double progressPercentage = 1.0;
                  
                        // Each batch is read with its own BeginRead/EndRead pair; EndRead blocks
                        // until that batch completes, so the batches run one after another.
                        foreach (List<ReadRequestInfo> splitedList in splitList)
                        {
                            IAsyncResult readResultAsync = this.Adaptor.DeviceDataAccess.BeginRead(splitedList, null, null, null);
                            List<TransactionResponseInfo> teadResults = this.Adaptor.DeviceDataAccess.EndRead(readResultAsync).ToList<TransactionResponseInfo>();
                            bool isError = false;
                            bool isCommunicationError = false;

                            // CheckResponseErrorInfo returns false when the batch holds an error,
                            // so isError is true for a failing batch; the communication-error flag
                            // is not used by this handler.
                            isError = !ResponseExtentsions.CheckResponseErrorInfo(teadResults, out isCommunicationError);

                            // hasError is only ever set to true here, never cleared, so one
                            // failing batch marks the whole response unsuccessful even if later
                            // batches succeed.
                            if (isError)
                            {
                                hasError = isError;
                            }

                            // Responses are kept even from a batch that reported an error, so the
                            // model can still be built from whatever entries came back.
                            if (teadResults != null && teadResults.Count > 0)
                            {                            
                                totalResult.AddRange(teadResults);
                            }

                            progressPercentage += 1;
                        }

                        // A fresh model is created before any Create method runs, because those
                        // methods write into this field and would otherwise keep values from an
                        // earlier call.
                        this.deviceInfoModel = new NewDeviceInfomationItems();
                        if (totalResult != null && totalResult.Count > 0)                    
                        {
                            // Skipped when no responses came back, leaving the empty model just
                            // created.
                            this.CreateResultModel(totalResult);
                        }                    
                    }
                    catch (Exception ex)
                    {
                         // An exception here, including one thrown while building the model,
                         // leaves an empty model in place of any partly filled one.
                         LoggerUtility.Log(ex.Message, ex.StackTrace);  
                         this.deviceInfoModel = new NewDeviceInfomationItems();
                         hasError = true;
                    }
                }
                catch (Exception ex)
                {
                    LoggerUtility.Log(ex.Message , ex.StackTrace);
                    this.deviceInfoModel = new NewDeviceInfomationItems();

                    hasError = true;
                }

                // The model is returned even when IsSuccessed is false; in that case it may be
                // empty or only partly filled.
                response = new ReadDeviceInfoResponseMessage(this.deviceInfoModel) { IsSuccessed = !hasError };
            }

            return response;
        }

        /// <summary>
        /// Create read request
        /// </summary>
        /// <param name="requestId">Request id</param>
        /// <param name="verificationRequests">Request list to be filled with the parameters to read</param>
        private void GenerateReadRequestParameters(Guid requestId, List<ReadRequestInfo> verificationRequests)
        {
            // Adds the seven consecutive ids 7002001 to 7002007; the six separate ids below bring
            // the total to thirteen.
            for (int index = 7002001; index <= 7002007; index++)
            {
                // Each read asks for the value attribute of the parameter resolved from the id,
                // with 0u as the third argument.
                verificationRequests.Add(new ReadRequestInfo(requestId, base.Parameter.GetSpecificParameter(index), 0u, DataAttributeType.Value));
            }

            verificationRequests.Add(new ReadRequestInfo(requestId, base.Parameter.GetSpecificParameter(7002013), 0u, DataAttributeType.Value));
            verificationRequests.Add(new ReadRequestInfo(requestId, base.Parameter.GetSpecificParameter(7002014), 0u, DataAttributeType.Value));
            verificationRequests.Add(new ReadRequestInfo(requestId, base.Parameter.GetSpecificParameter(7002017), 0u, DataAttributeType.Value));
            verificationRequests.Add(new ReadRequestInfo(requestId, base.Parameter.GetSpecificParameter(7002037), 0u, DataAttributeType.Value));
            verificationRequests.Add(new ReadRequestInfo(requestId, base.Parameter.GetSpecificParameter(7002235), 0u, DataAttributeType.Value));
            verificationRequests.Add(new ReadRequestInfo(requestId, base.Parameter.GetSpecificParameter(7002249), 0u, DataAttributeType.Value));
        }

        /// <summary>
        /// This method will update the progress if any
        /// </summary>
        /// <param name="progInfo">Progress info</param>
        /// <param name="data">Custom data</param>
        private void updateProgress(ProgressInfo progInfo, object data)
        {
            // Copies the text and completion percentage of the progress info into a UI event
            // message and raises it through the adaptor; the data argument is not used.
            ProgressUpdateEventMessage progressMessage = new ProgressUpdateEventMessage();
            progressMessage.Message = progInfo.Message;
            progressMessage.Percentage = progInfo.PercentComplete;
            base.Adaptor.SetUiFunctionEvent(progressMessage);
        }

        /// <summary>
        /// List<List<ReadRequestInfo>> Spliting into small lists.
        /// </summary>
        /// <param name="requestList">Final List.</param>
        /// <param name="splitSize">Split size</param>
        /// <returns>return the splited list.</returns>
        private List<List<ReadRequestInfo>> GetSplittedList(List<ReadRequestInfo> requestList, int splitSize)
        {
            List<List<ReadRequestInfo>> spliL = new List<List<ReadRequestInfo>>();
            // Steps through the list in strides of splitSize; Math.Min trims the last range to the
            // items that remain.
            for (int i = 0; i < requestList.Count(); i += splitSize)
            {
                // With 13 items and size 7: at i = 0 the range is (0, 7), at i = 7 it is (7,
                // min(7, 6)) = (7, 6). An empty list gives no batches.
                spliL.Add(requestList.GetRange(i, Math.Min(splitSize, requestList.Count() - i)));
            }

            return spliL;
        }

        /// <summary>
        /// create the result model and return the result.
        /// </summary>
        /// <param name="result">Total Result.</param>
        private void CreateResultModel(List<TransactionResponseInfo> result)
        {
            // Cast throws if any collected response is not a ReadResponseInfo; that exception is
            // caught in ProcessDtmMessage.
            List<ReadResponseInfo> readResultList = result.Cast<ReadResponseInfo>().ToList();
       
            // These three calls write separate fields of deviceInfoModel, so their relative order
            // does not change the result.
            this.CreateMSCodeResult(readResultList);
            this.CreateSensorConstantResult(readResultList);
            this.CreateDeviceInformationResult(readResultList);
        }
        
        /// <summary>
        /// create ms code result.
        /// </summary>
        /// <param name="result">Total Result.</param>
        private void CreateMSCodeResult(List<ReadResponseInfo> result)
        {          
            //// Model Suffix Code
             string modelSuffixCode1 = DataConvertor.ProcessValue(this.GetReadResponseInfo(result, 7002001).DataValue);

             // Index 18 only exists when the string has at least 19 characters; shorter values
             // leave IsRemote unchanged.
             if (modelSuffixCode1.ToCharArray() != null && modelSuffixCode1.ToCharArray().Count() > 18)
             {
                 // IsRemote is false when the character at index 18 is a digit and true for any
                 // other character.
                 this.deviceInfoModel.IsRemote = Char.IsDigit(Convert.ToChar(modelSuffixCode1.ToCharArray().GetValue(18))) ? false : true;
             }

            // The value of 7002001 is read again here and joined with those of 7002002 and
            // 7002003, in that order.
            string modelSuffixCode2 = DataConvertor.ProcessValue(this.GetReadResponseInfo(result, 7002001).DataValue);
            string modelSuffixCode3 = DataConvertor.ProcessValue(this.GetReadResponseInfo(result, 7002002).DataValue);
            string modelSuffixCode4 = DataConvertor.ProcessValue(this.GetReadResponseInfo(result, 7002003).DataValue);

            // For example, "AB 12", "C D" and " E" join to "AB 12C D E", which becomes "AB12CDE"
            // after whitespace is removed.
            string modelSuffixCode = modelSuffixCode2 + modelSuffixCode3 + modelSuffixCode4;
              this.deviceInfoModel.ModelSuffixCode = this.RemoveWhitespace(modelSuffixCode);          
        }

        private string RemoveWhitespace(string str)
        {
            // Splitting with a null separator array splits on whitespace, and RemoveEmptyEntries
            // drops the empty pieces, so joining with "" removes every whitespace character, inner
            // ones included.
            return string.Join("", str.Split(default(string[]), StringSplitOptions.RemoveEmptyEntries));
        }

        /// <summary>
        /// create Device information result.
        /// </summary>
        /// <param name="result">Total result.</param>
        private void CreateDeviceInformationResult(List<ReadResponseInfo> result)
        {
            // Tag
            string tag = DataConvertor.ProcessValue(this.GetReadResponseInfo(result, 7002004).DataValue);

            // Transmitter Serial Number
            string transmitterSerialNumber = DataConvertor.ProcessValue(this.GetReadResponseInfo(result, 7002005).DataValue);

            // Main Software Revision DD
            string mainSoftwareRevision = DataConvertor.ProcessValue(this.GetReadResponseInfo(result, 7002006).DataValue);

            // Indicator Software Revision DD
            string indicatiorSoftwareRevision = DataConvertor.ProcessValue(this.GetReadResponseInfo(result, 7002249).DataValue);

            // Operation Time
            string operationtime = DataConvertor.ProcessValue(this.GetReadResponseInfo(result, 7002037).DataValue);

            // Sensor Serial Number
            string sensorSerialNumber = DataConvertor.ProcessValue(this.GetReadResponseInfo(result, 7002017).DataValue);

            // Sensor Software Revision
            string sensorSoftwareRevision = DataConvertor.ProcessValue(this.GetReadResponseInfo(result, 7002235).DataValue);

            // Each entry pairs a localized label from Resources with the converted value string;
            // the ids read above map to the fields as the preceding comments state.
            this.deviceInfoModel.Tag = new DeviceInformationModel(Resources.Tag, tag);              
            this.deviceInfoModel.TransmitterSerialNumber = new DeviceInformationModel(Resources.TransmitterSerialNumber, transmitterSerialNumber);
            this.deviceInfoModel.MainSoftwareRevision = new DeviceInformationModel(Resources.SoftwareRevision, mainSoftwareRevision);
            this.deviceInfoModel.IndicatiorSoftwareRevision = new DeviceInformationModel(Resources.IndicatorSoftwareRevision, indicatiorSoftwareRevision);
            this.deviceInfoModel.Operationtime = new DeviceInformationModel(Resources.OperationTime, operationtime);
            this.deviceInfoModel.SensorSerialNumber = new DeviceInformationModel(Resources.SensorSerialNumber, sensorSerialNumber);
            this.deviceInfoModel.SensorSoftwareRevision = new DeviceInformationModel(Resources.SensorSoftwareRevision, sensorSoftwareRevision);
        }
        
        /// <summary>
        /// create sensor constant result.
        /// </summary>
        /// <param name="result">Total result.</param>
        private void CreateSensorConstantResult(List<ReadResponseInfo> result)
        {
            // Each sensor constant combines a localized name, the converted value of its parameter
            // and a localized unit label: 7002007 for SK20, 7002013 for KD and 7002014 for Fl20.
            this.deviceInfoModel.SK20 = new SensorConstantModel(Resources.SK20, DataConvertor.ProcessValue(this.GetReadResponseInfo(result, 7002007).DataValue), Resources.UnitMHzkgh);
            this.deviceInfoModel.KD = new SensorConstantModel(Resources.KD, DataConvertor.ProcessValue(this.GetReadResponseInfo(result, 7002013).DataValue), Resources.UnitKgL);
            this.deviceInfoModel.Fl20 = new SensorConstantModel(Resources.FL20, DataConvertor.ProcessValue(this.GetReadResponseInfo(result, 7002014).DataValue), Resources.UnitHz);
           }

        /// <summary>
        /// Get the read response of the given parameter.
        /// </summary>
        /// <param name="list">list</param>
        /// <param name="rcctParameterId">Parameter id</param>
        /// <returns>Read response, or null if it has an error.</returns>
        private ReadResponseInfo GetReadResponseInfo(List<ReadResponseInfo> list, int rcctParameterId)
        {
            // The id is resolved to a parameter first, and responses are matched by that
            // parameter's ID, not by the raw number passed in.
            Parameter parameter = base.Parameter.GetSpecificParameter(rcctParameterId);         
            // Find returns the first response whose parameter ID matches, so a duplicate later in
            // the list is ignored.
            ReadResponseInfo response = list.Find((ReadResponseInfo r) => { return r.Parameter.ID == parameter.ID; });
            
                // A response that carries error info is reported as null instead of being returned
                // with an invalid value.
                if (response.ErrorInfo != null)
                {
                 return null;
                }
                else
                {
                    return response; 
                }
             
        }
    }
}
