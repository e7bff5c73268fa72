namespace Welbetor.IA.Rcct4.Dtm.Handler.Verification
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Fdt;
    
    using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
    using Welbetor.IA.Dtm.AdvanceFunction.Interface;
    using Welbetor.IA.Rcct.Common;
    using Welbetor.IA.Rcct.Dtm.Message.EventMessage;
    using Welbetor.IA.Rcct.Dtm.Message.Verification.Request;
    using Welbetor.IA.Rcct.Dtm.Message.Verification.Response;

    /// <summary>
    /// Represents Read Current Result No Request Handler
    /// </summary>
    public sealed class ReadCurrentResultNoRequestHandler : DtmRequestHandler
    {
        /// <summary>
        /// Process Dtm Message
        /// </summary>
        /// <param name="requestMessage">Request Message</param>
        /// <returns>AdvancedFunctionDtmResponseMessage</returns>
        public override AdvancedFunctionDtmResponseMessage ProcessDtmMessage(AdvancedFunctionDtmRequestMessage requestMessage)
        {
            // This is returned unchanged when the message is of another type and there is no
            // successor in the chain.
            AdvancedFunctionDtmResponseMessage response = null;

            // We will process the message only if it is the request message we are interested with
            ReadCurrentResultNoRequestMessage readCurrentReSultNoRequestMessage = requestMessage as ReadCurrentResultNoRequestMessage;

            if (readCurrentReSultNoRequestMessage == null)
            {
                // We cannot process the message...so we forward it to the successor in the chain...if there is one
                if (this.Successor != null)
                {
                    return this.Successor.ProcessDtmMessage(requestMessage);
                }
            }
            else
            {
                bool hasError = false;
                bool hasCommunicationError = false;
                int currentResultNo = 0;
                bool isEnterServiceMode = false;
                bool isSuccess = true;

                ServiceModeOperation serviceModeOperation = new ServiceModeOperation(this.Adaptor.DeviceDataAccess);

                try
                {
                    // The result number is read only inside service mode. If entering it fails, no
                    // read is made and the response reports failure with a result of 0.
                    if (serviceModeOperation.EnterServiceMode())
                    {
                        isEnterServiceMode = true;
                        try
                        {
                            Guid readRequestGuid = Guid.NewGuid();
                            List<ReadRequestInfo> readCurrentResultRequests = this.CreateReadRequest(readRequestGuid);
                            IAsyncResult readResultAsync = this.Adaptor.DeviceDataAccess.BeginRead(readCurrentResultRequests, null, null, null);
                            List<TransactionResponseInfo> teadResults = this.Adaptor.DeviceDataAccess.EndRead(readResultAsync).ToList<TransactionResponseInfo>();

                            // The read's error state decides whether the value is parsed; on
                            // error, currentResultNo stays 0.
                            hasError = !ResponseExtentsions.CheckResponseErrorInfo(teadResults, out hasCommunicationError);

                            if (!hasError)
                            {
                                currentResultNo = this.ParseResponse(teadResults);
                            }
                        }
                        catch (Exception ex)
                        {
                            LoggerUtility.Log(ex.Message, ex.StackTrace);
                            currentResultNo = 0;
                            hasError = true;
                        }

                        // Leaving service mode is skipped after a communication error, because the
                        // device is then assumed to be unreachable. In that case the device may
                        // stay in service mode.
                        if (!hasCommunicationError)
                        {
                            isSuccess = serviceModeOperation.LeaveServiceMode();
                              // The communication error from leaving service mode replaces the
                              // read's value. This is safe because this branch only runs when the
                              // read had no communication error.
                              hasCommunicationError = serviceModeOperation.HasCommunicationError;
                        }
                    }
                    else
                    {
                        hasCommunicationError = serviceModeOperation.HasCommunicationError;
                        hasError = true;
                    }
                }
                catch (Exception ex)
                {
                    LoggerUtility.Log(ex.Message, ex.StackTrace);
                    hasError = true;
                }

                // Success needs all of the following: no read error, no communication error,
                // service mode entered, and service mode left again.
                response = new ReadCurrentResultNoResponseMessage(currentResultNo) { IsSuccessed = !hasError && !hasCommunicationError && isEnterServiceMode && isSuccess };
            }

            return response;
        }

        /// <summary>
        /// Parse the response
        /// </summary>
        /// <param name="readResponse">Read Response</param>
        /// <returns>Current result number</returns>
        private int ParseResponse(List<TransactionResponseInfo> readResponse)
        {
            if (readResponse != null && readResponse.Count > 0)
            {
               // The cast throws if an item is not a ReadResponseInfo; the surrounding catch then
               // reports failure with a result of 0.
               return this.CreateCurrentResultNo(readResponse.Cast<ReadResponseInfo>().ToList());
            }

            return 0;
        }

        /// <summary>
        /// This method create Total Hydrocarbon Current Result Number Request.
        /// </summary>
        /// <param name="readTuHCCurrentResultNumberRequestId">Read Total Hydrocarbon CurrentResult Number RequestId</param>
        /// <returns>Read request list</returns>
        private List<ReadRequestInfo> CreateReadRequest(Guid readTuHCCurrentResultNumberRequestId)
        {
            List<ReadRequestInfo> requestList = new List<ReadRequestInfo>();

           // Tu/HC Current Result Number
            ReadRequestInfo rcctParameter7002071 = new ReadRequestInfo(readTuHCCurrentResultNumberRequestId, base.Parameter.GetSpecificParameter((int)RcctParameterConstant.SpecificParameterId.RequestTuHCCurrentResultNumber), 0, DataAttributeType.Value);
            
            requestList.Add(rcctParameter7002071);

            return requestList;
        }
        
        /// <summary>
        /// This method create current result no.
        /// </summary>
        /// <param name="result">response result</param>
        /// <returns>current result no  </returns>
        private int CreateCurrentResultNo(List<ReadResponseInfo> result)
        {
            int currentResultNo = 0;
            
            // Tu/HC Current Result Number
            string strCurrentResultNo = DataConvertor.ProcessValue(this.GetReadResponseInfo(result, (int)RcctParameterConstant.SpecificParameterId.RequestTuHCCurrentResultNumber).DataValue);
               // If parsing fails, TryParse sets currentResultNo to 0, so non-numeric text reads
               // as 0 rather than as an error.
               int.TryParse(strCurrentResultNo, out currentResultNo);

            return currentResultNo;
        }

        /// <summary>
        /// Get the read response of the given parameter.
        /// </summary>
        /// <param name="list">list</param>
        /// <param name="rcctParameterId">Parameter id</param>
        /// <returns>Read response, or null if it has an error.</returns>
        private ReadResponseInfo GetReadResponseInfo(List<ReadResponseInfo> list, int rcctParameterId)
        {
            Parameter parameter = base.Parameter.GetSpecificParameter(rcctParameterId);
            // When no response matches, Find returns null and the following ErrorInfo access
            // throws. The caller's catch then turns that into a failed response.
            ReadResponseInfo response = list.Find((ReadResponseInfo r) => { return r.Parameter.ID == parameter.ID; });
         
            if (response.ErrorInfo != null)
            {
                 // A null return makes the caller's .DataValue access throw, so a parameter-level
                 // error ends up as a failed response.
                 return null;
            }

            return response;
        }
    }
}
