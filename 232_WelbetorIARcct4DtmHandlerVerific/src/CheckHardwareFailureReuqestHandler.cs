/*
 * Handles a hardware failure check request inside a chain of request handlers. Requests of any
 * other type are passed to the successor, while a matching request triggers one device read of
 * parameter 7002215. CreateReadRequest builds the read list and the response is checked for error
 * info. ParseResponse then hands the entries to CreateHardwareFailureVerificationResult, which
 * parses the value into the systemAlmSts0 field and maps it to a status. ProcessDtmMessage copies
 * that field into the response, so the field carries state from the parse to the message built in
 * the same call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Fdt;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Dtm.AdvanceFunction.Interface;
using Welbetor.IA.Rcct.Common;
using Welbetor.IA.Rcct.Common.DataTypes.Verification;
using Welbetor.IA.Rcct.Dtm.Message.Verification.Request;
using Welbetor.IA.Rcct.Dtm.Message.Verification.Response;

namespace Welbetor.IA.Rcct4.Dtm.Handler.Verification
{
    public sealed class CheckHardwareFailureReuqestHandler : DtmRequestHandler
    {
        /// <summary>
        /// Written by int.TryParse in CreateHardwareFailureVerificationResult and read when the
        /// response is built; if the read fails before parsing, the field keeps the value from an
        /// earlier call.
        /// </summary>
        private int systemAlmSts0;
        /// <summary>
        /// Returns null when the request is of another type and no successor exists; a matching
        /// request always gets a response carrying a status and the current time.
        /// </summary>
        public override AdvancedFunctionDtmResponseMessage ProcessDtmMessage(AdvancedFunctionDtmRequestMessage requestMessage)
        {
            CheckHardwareFailureResponseMessage handwareFailureVF = null;
            var requestMes = requestMessage as CheckHardwareFailureReuqestMessage;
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
                var vfResult = ResultStatus.Error;

                try
                {
                    var readHardwareFailureStsRequestId = Guid.NewGuid();
                    var readRequest = CreateReadRequest(readHardwareFailureStsRequestId);

                    // BeginRead is followed at once by EndRead, so this call blocks until the
                    // device read completes.
                    var ar = Adaptor.DeviceDataAccess.BeginRead(readRequest, null, null, null);
                    var readResponse = Adaptor.DeviceDataAccess.EndRead(ar).ToList();

                    // If CheckResponseErrorInfo returns false, the call is marked failed and
                    // parsing is skipped, which leaves vfResult at Error.
                    hasErrors = !ResponseExtentsions.CheckResponseErrorInfo(readResponse, out responseError);
                    if (!hasErrors)
                    {
                        vfResult = ParseResponse(readResponse);
                    }

                }
                catch (Exception ex)
                {
                    LoggerUtility.Log(ex.Message, ex.StackTrace);
                    // Any exception during the read or the parse gives Error with IsSuccessed
                    // false.
                    vfResult = ResultStatus.Error;
                    hasErrors = true;
                }
                // IsSuccessed shows only whether the read and parse ran without errors, so a
                // Critical result still counts as successful.
                handwareFailureVF = new CheckHardwareFailureResponseMessage(vfResult, DateTime.Now)
                {
                    IsSuccessed = !hasErrors,
                    SystemAlmSts0 = systemAlmSts0
                };
            }
            return handwareFailureVF;
        }

        /// <summary>
        /// A null or empty list gives Error. Otherwise every entry is cast to ReadResponseInfo, and
        /// an entry of another type throws; the catch in ProcessDtmMessage turns that into Error.
        /// </summary>
        private ResultStatus ParseResponse(List<TransactionResponseInfo> readResponse)
        {
            var result = ResultStatus.Error;
            if (readResponse != null && readResponse.Count > 0)
            {
                var list = readResponse.Cast<ReadResponseInfo>().ToList();
                result = CreateHardwareFailureVerificationResult(list);
            }
            return result;
        }

        /// <summary>
        /// Builds a one-entry request for parameter 7002215, tagged with the given request ID, with
        /// 0 and DataAttributeType.Value as the remaining read arguments.
        /// </summary>
        private List<ReadRequestInfo> CreateReadRequest(Guid checkHardwareFailureRequestId)
        {
            var requestList = new List<ReadRequestInfo>();
            ReadRequestInfo checkHardwareFailureSts = new ReadRequestInfo(
            checkHardwareFailureRequestId,
            Parameter.GetSpecificParameter(7002215),
            0,
            DataAttributeType.Value);
            requestList.Add(checkHardwareFailureSts);

            return requestList;
        }

        /// <summary>
        /// Returns true as soon as any response carries error info, stopping at the first one; if
        /// none does, it returns the hasErrors value passed in.
        /// </summary>
        private static bool CheckReadResponse(bool hasErrors, List<TransactionResponseInfo> readResponse)
        {
            foreach (var response in readResponse)
            {
                if (response.ErrorInfo != null)
                {
                    hasErrors = true;
                    break;
                }
            }
            return hasErrors;
        }

        /// <summary>
        /// Maps the parsed value to a status: 0 gives Good, any other integer gives Critical, and
        /// text that is not an integer gives Error. For example, a value of 4 yields Critical.
        /// </summary>
        private ResultStatus CreateHardwareFailureVerificationResult(List<ReadResponseInfo> result)
        {
            VerificationResultModel resMod = new VerificationResultModel(Properties.Resources.DeviceStatus, ResultStatus.Error);
            var sysAlm0Response = GetReadResponseInfo(result, 7002215);
            // If parsing fails, the result is Error.
            if (!int.TryParse(DataConvertor.ProcessValue(sysAlm0Response.DataValue), out systemAlmSts0))
            {
                return ResultStatus.Error;
            }

            var vfResult = ResultStatus.Critical;
            if (systemAlmSts0 == 0)
            {
                vfResult = ResultStatus.Good;
            }
            return vfResult;
        }

        /// <summary>
        /// Returns the first entry whose parameter ID matches that of parameter rcctParameterId, or
        /// null when that entry carries error info.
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
