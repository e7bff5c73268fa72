/*
 * Handles a request to read the TuHC retry number. Other request types are passed to the
 * successor, and when there is no successor an FdtOperationFailedException is thrown. A matching
 * request reads parameter 7002261 in one blocking device call and checks the response for error
 * info. ParseResponse and CreateTuHCRetryNumber then parse the value as an unsigned integer. No
 * state is kept between calls.
 */
using Fdt;
using System;
using System.Collections.Generic;
using System.Linq;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Dtm.AdvanceFunction.Interface;
using Welbetor.IA.Rcct.Common;
using Welbetor.IA.Rcct.Dtm.Message.Verification.Request;
using Welbetor.IA.Rcct.Dtm.Message.Verification.Response;

namespace Welbetor.IA.Rcct4.Dtm.Handler.Verification
{
    public sealed class ReadTuHCRetryNumberRequestHandler : DtmRequestHandler
    {
        /// <summary>
        /// Every path delegates, throws, or returns the response built in the else branch, so this
        /// method itself never returns null.
        /// </summary>
        public override AdvancedFunctionDtmResponseMessage ProcessDtmMessage(AdvancedFunctionDtmRequestMessage requestMessage)
        {
            ReadTuHCRetryNumberResponseMessage readTuHCRetryNumberResponseMessage = null;
            var requestMes = requestMessage as ReadTuHCRetryNumberRequestMessage;
            if (requestMes == null)
            {
                if (Successor == null)
                {
                    throw new FdtOperationFailedException("Failed to process request");
                }
                else
                {
                    return Successor.ProcessDtmMessage(requestMessage);
                }
            }
            else
            {
                var hasErrors = false;
                var responseError = false;
                // Typed as uint to match the retry number in the response; it stays 0 after any
                // failure.
                var tuHCRetryNumber = (uint)0;

                try
                {
                    var readTuHCEnableStsRequestId = Guid.NewGuid();
                    var readRequest = CreateReadRequest(readTuHCEnableStsRequestId);

                    // EndRead is called straight after BeginRead, making the read synchronous.
                    var ar = Adaptor.DeviceDataAccess.BeginRead(readRequest, null, null, null);
                    var readResponse = Adaptor.DeviceDataAccess.EndRead(ar).ToList();

                    // If the error-info check fails, parsing is skipped and the retry number stays
                    // 0.
                    hasErrors = !ResponseExtentsions.CheckResponseErrorInfo(readResponse, out responseError);
                    if (!hasErrors)
                    {
                        tuHCRetryNumber = ParseResponse(readResponse);
                    }

                }
                catch (Exception ex)
                {
                    LoggerUtility.Log(ex.Message, ex.StackTrace);
                    // Reset to 0 so that an exception always gives 0 with IsSuccessed false.
                    tuHCRetryNumber = 0;
                    hasErrors = true;
                }

                readTuHCRetryNumberResponseMessage = new ReadTuHCRetryNumberResponseMessage()
                {
                    IsSuccessed = !hasErrors,
                    TuHCRetryNumber = tuHCRetryNumber
                };

                return readTuHCRetryNumberResponseMessage;
            }
        }

        /// <summary>
        /// A null or empty list gives 0. Otherwise every entry is cast to ReadResponseInfo, which
        /// throws for an entry of another type.
        /// </summary>
        private uint ParseResponse(List<TransactionResponseInfo> readResponse)
        {

            if (readResponse != null && readResponse.Count > 0)
            {
                var result = readResponse.Cast<ReadResponseInfo>().ToList();
                return CreateTuHCRetryNumber(result);
            }
            return 0;
        }

        /// <summary>
        /// Builds a one-entry request for parameter 7002261, with 0 and DataAttributeType.Value as
        /// the remaining read arguments.
        /// </summary>
        private List<ReadRequestInfo> CreateReadRequest(Guid readTuHCEnableStsRequestId)
        {
            var requestList = new List<ReadRequestInfo>();
            // Creates the ReadRequestInfo.
            ReadRequestInfo readTuHCEnableSts = new ReadRequestInfo(
               readTuHCEnableStsRequestId,
               Parameter.GetSpecificParameter(7002261),
               0,
               DataAttributeType.Value);
            requestList.Add(readTuHCEnableSts);

            return requestList;
        }

        /// <summary>
        /// uint.TryParse leaves 0 for text that is not an unsigned integer, including negative
        /// numbers such as -1. Such values reach the response as 0 while IsSuccessed stays true.
        /// </summary>
        private uint CreateTuHCRetryNumber(List<ReadResponseInfo> result)
        {
            uint tuhcRetry = 0;
            var tuhcRetryResponse = GetReadResponseInfo(result, 7002261);
            uint.TryParse(DataConvertor.ProcessValue(tuhcRetryResponse.DataValue), out tuhcRetry);
            return tuhcRetry;
        }

        /// <summary>
        /// Returns the first entry matching the parameter ID of rcctParameterId, or null when that
        /// entry carries error info.
        /// </summary>
        private ReadResponseInfo GetReadResponseInfo(List<ReadResponseInfo> list, int rcctParameterId)
        {
            var parameter = Parameter.GetSpecificParameter(rcctParameterId);
            var response = list.Find(r => r.Parameter.ID == parameter.ID);
            if (response.ErrorInfo == null)
            {
                return response;
            }
            return null;
        }
    }
}
