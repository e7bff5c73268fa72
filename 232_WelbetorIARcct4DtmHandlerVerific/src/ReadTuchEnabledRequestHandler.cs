/*
 * Handles a request to read the TuHC enabled status. Other request types go to the successor,
 * while a matching request reads parameter 7002000 from the device in one blocking call. After an
 * error-info check, ParseResponse and CreateTuHCEnableSts turn the value into an integer. That
 * integer is passed to the response constructor along with the success flag. No state is kept
 * between calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Fdt;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Dtm.AdvanceFunction.Interface;
using Welbetor.IA.Rcct.Common;
using Welbetor.IA.Rcct.Dtm.Message.Verification.Request;
using Welbetor.IA.Rcct.Dtm.Message.Verification.Response;

namespace Welbetor.IA.Rcct4.Dtm.Handler.Verification
{
    public sealed class ReadTuchEnabledRequestHandler : DtmRequestHandler
    {
        /// <summary>
        /// Returns null when the request type does not match and there is no successor.
        /// </summary>
        public override AdvancedFunctionDtmResponseMessage ProcessDtmMessage(AdvancedFunctionDtmRequestMessage requestMessage)
        {
            ReadTuHCEnabledResponseMessage readTuHCEnabledResponseMessage = null;
            var requestMes = requestMessage as ReadTuHCEnabledRequestMessage;
            if (requestMes == null)
            {
                if (Successor != null)
                {
                    return Successor.ProcessDtmMessage(requestMessage);
                }
            }
            else
            {

                var hasErrors = false;
                var responseError = false;
                // Stays 0 after any failure and is passed to the response constructor as is.
                var tuhcEnabled = 0;

                try
                {
                    var readTuHCEnableStsRequestId = Guid.NewGuid();
                    var readRequest = CreateReadRequest(readTuHCEnableStsRequestId);

                    // EndRead is called straight after BeginRead, so the method waits for the
                    // device read.
                    var ar = Adaptor.DeviceDataAccess.BeginRead(readRequest, null, null, null);
                    var readResponse = Adaptor.DeviceDataAccess.EndRead(ar).ToList();

                    // A failed error-info check skips parsing and keeps the status at 0.
                    hasErrors = !ResponseExtentsions.CheckResponseErrorInfo(readResponse,out responseError );
                    if (!hasErrors)
                    {
                        tuhcEnabled = ParseResponse(readResponse);
                    }

                }
                catch (Exception ex)
                {
                    LoggerUtility.Log(ex.Message, ex.StackTrace);
                    // An exception gives a status of 0 with IsSuccessed false.
                    tuhcEnabled = 0;
                    hasErrors = true;
                }

                readTuHCEnabledResponseMessage = new ReadTuHCEnabledResponseMessage(tuhcEnabled) { IsSuccessed = !hasErrors };
            }

            return readTuHCEnabledResponseMessage;
        }

        /// <summary>
        /// A null or empty list gives 0. Otherwise every entry is cast to ReadResponseInfo before
        /// the status is extracted.
        /// </summary>
        private int ParseResponse(List<TransactionResponseInfo> readResponse)
        {
            if (readResponse != null && readResponse.Count > 0)
            {
                var result = readResponse.Cast<ReadResponseInfo>().ToList();
                return CreateTuHCEnableSts(result);
            }
            return 0;
        }

        private List<ReadRequestInfo> CreateReadRequest(Guid readTuHCEnableStsRequestId)
        {
            var requestList = new List<ReadRequestInfo>();
            // One-entry request for parameter 7002000, tagged with the given request ID.
            ReadRequestInfo readTuHCEnableSts = new ReadRequestInfo(readTuHCEnableStsRequestId, Parameter.GetSpecificParameter(7002000), 0, DataAttributeType.Value);
            requestList.Add(readTuHCEnableSts);
            return requestList;
        }

        /// <summary>
        /// A processed value of 1 gives 1. Text that is not an integer gives 0, the same value as a
        /// failed read, but with IsSuccessed still true.
        /// </summary>
        private int CreateTuHCEnableSts(List<ReadResponseInfo> result)
        {
            int tuhcEnable = 0;
            var tuhcEnableResponse = GetReadResponseInfo(result, 7002000);
            int.TryParse(DataConvertor.ProcessValue(tuhcEnableResponse.DataValue), out tuhcEnable);
            return tuhcEnable;
        }

        /// <summary>
        /// Returns the first entry matching the parameter ID of rcctParameterId, or null when that
        /// entry carries error info.
        /// </summary>
        private ReadResponseInfo GetReadResponseInfo(List<ReadResponseInfo> list, int rcctParameterId)
        {
            var parameter = Parameter.GetSpecificParameter(rcctParameterId);
            var response= list.Find(r => r.Parameter.ID == parameter.ID);
            if (response.ErrorInfo == null)
            {
                return response;
            }

            return null;
        }

    }
}
