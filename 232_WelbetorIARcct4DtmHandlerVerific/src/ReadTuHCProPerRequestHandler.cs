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
    /// Represents Read Tu/HC Procedure Progress Percentage Request Handler
    /// </summary>
    public sealed class ReadTuHCProPerRequestHandler : DtmRequestHandler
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
            ReadTuHCProPerRequestMessage readTuHCProPerRequestMessage = requestMessage as ReadTuHCProPerRequestMessage;

            if (readTuHCProPerRequestMessage == null)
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
                int tuHCProPercentage = 0;

                // Unlike the result number read, this read does not enter service mode, so it can
                // be polled while a procedure runs.
                try
                {
                    Guid readRequestGuid = Guid.NewGuid();
                    List<ReadRequestInfo> readVerificationRequests = this.CreateReadRequest(readRequestGuid);
                    IAsyncResult readResultAsync = this.Adaptor.DeviceDataAccess.BeginRead(readVerificationRequests, null, null, null);
                    List<TransactionResponseInfo> teadResults = this.Adaptor.DeviceDataAccess.EndRead(readResultAsync).ToList<TransactionResponseInfo>();

                    // The communication error flag is filled in, but only hasError affects
                    // IsSuccessed below.
                    hasError = !ResponseExtentsions.CheckResponseErrorInfo(teadResults, out hasCommunicationError);

                    if (!hasError)
                    {
                        tuHCProPercentage = this.ParseResponse(teadResults);
                    }
                }
                catch (Exception ex)
                {
                    LoggerUtility.Log(ex.Message, ex.StackTrace);
                    tuHCProPercentage = 0;
                    hasError = true;
                }
                
                // On failure the percentage is 0, so callers must check IsSuccessed rather than
                // read 0 as "not started".
                response = new ReadTuHCProPerResponseMessage(tuHCProPercentage) { IsSuccessed = !hasError };
            }

            return response;
        }

        /// <summary>
        /// Parse the response
        /// </summary>
        /// <param name="readResponse">Read Response</param>
        /// <returns>Tu/HC Procedure Progress Percentage</returns>
        private int ParseResponse(List<TransactionResponseInfo> readResponse)
        {
            if (readResponse != null && readResponse.Count > 0)
            {
               return this.CreateTuHCProgressPercentage(readResponse.Cast<ReadResponseInfo>().ToList());
            }

            return 0;
        }

        /// <summary>
        /// This method create Tu/HC Procedure Progress Percentage Request.
        /// </summary>
        /// <param name="readRequestId">Read Request Id</param>
        /// <returns>Read request list</returns>
        private List<ReadRequestInfo> CreateReadRequest(Guid readRequestId)
        {
            List<ReadRequestInfo> requestList = new List<ReadRequestInfo>();

        
            // Tu/HC Procedure Progress Percentage
            ReadRequestInfo rcctParameter7002253 = new ReadRequestInfo(readRequestId, base.Parameter.GetSpecificParameter((int)RcctParameterConstant.SpecificParameterId.RequestTuHCProcedureProgressPercentage), 0, DataAttributeType.Value);
          
            requestList.Add(rcctParameter7002253);
            return requestList;
        }

             
        /// <summary>
        /// this method create Tu/HC Procedure Current Progress Percentage.
        /// </summary>
        /// <param name="result">response list</param>
        /// <returns>Tu/HC Procedure Current Progress Percentage.</returns>
        private int  CreateTuHCProgressPercentage(List<ReadResponseInfo> result)
        {
            int tuHCProPercentage = 0;

            // Tu/HC Procedure Progress Percentage
            string strCheckListNumber = DataConvertor.ProcessValue(this.GetReadResponseInfo(result, (int)RcctParameterConstant.SpecificParameterId.RequestTuHCProcedureProgressPercentage).DataValue);
            // Text that is not a whole number, such as a decimal value, makes TryParse fail and
            // gives 0 instead of an error.
            int.TryParse(strCheckListNumber, out tuHCProPercentage);

            return tuHCProPercentage;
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
            // throws. The caller's catch then logs it and reports 0 with failure.
            ReadResponseInfo response = list.Find((ReadResponseInfo r) => { return r.Parameter.ID == parameter.ID; });
            if (response.ErrorInfo != null)
            {
                return null;
            }

            return response;
        }
    }
    }
