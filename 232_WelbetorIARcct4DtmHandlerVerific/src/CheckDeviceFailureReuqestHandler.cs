/*
 * Handles a device-failure check. It reads two system alarm status parameters from the device in
 * one batched read, converts each read value to text and then to an integer, and maps the pair to
 * a result status. CreateReadRequest builds the requests, ParseResponse and
 * CreateDeviceFailureVerificationResult interpret the reply, and GetReadResponseInfo picks each
 * parameter's reply by ID. The two integers live in fields and are copied into every response.
 * When a later read fails before parsing, the values from the previous call are reported.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Dtm.AdvanceFunction.Interface;
using Welbetor.IA.Rcct.Common;
using Welbetor.IA.Rcct.Dtm.Message.Verification.Request;
using Welbetor.IA.Rcct.Dtm.Message.Verification.Response;
using Welbetor.IA.Rcct.Common.DataTypes.Verification;

namespace Welbetor.IA.Rcct4.Dtm.Handler.Verification
{
    /// <summary>
    /// Check Device Failure Handler
    /// </summary>
    public sealed class CheckDeviceFailureReuqestHandler : DtmRequestHandler
    {
        /// <summary>
        /// CreateReadRequest walks every ID from this one to SystemAlmSts3ParameterId inclusive, so
        /// the two IDs must stay consecutive to yield exactly these two reads.
        /// </summary>
        private const int SystemAlmSts2ParameterId = 7002217;
        private const int SystemAlmSts3ParameterId = 7002218;

        /// <summary>
        /// Written by int.TryParse, which stores 0 when parsing fails, and sent in every response.
        /// </summary>
        private int systemAlmSts2 = 0;
        private int systemAlmSts3 = 0;

        public override AdvancedFunctionDtmResponseMessage ProcessDtmMessage(AdvancedFunctionDtmRequestMessage requestMessage)
        {
            CheckDeviceFailureReuqestMessage message = requestMessage as CheckDeviceFailureReuqestMessage;
            if (null == message)
            {
                return null == Successor ? null : Successor.ProcessDtmMessage(requestMessage);
            }
            CheckDeviceFailureResponseMessage resultMessage = null;

            bool isResponseBad = false;
            bool isTransactionError = false;
            // Stays Error unless a clean response is parsed.
            ResultStatus verificationResult = ResultStatus.Error;
            try
            {
                Guid readRequestId = Guid.NewGuid();
                List<ReadRequestInfo> reads = CreateReadRequest(readRequestId);
                // EndRead is called at once on the same async result, so the read waits for the
                // device's answer.
                IAsyncResult rasult = this.Adaptor.DeviceDataAccess.BeginRead(reads, null, null, null);
                IEnumerable<TransactionResponseInfo> response = this.Adaptor.DeviceDataAccess.EndRead(rasult);
                List<TransactionResponseInfo> readResponse = response.ToList();
                // A false check marks the response bad and skips parsing, leaving the status as
                // Error.
                isResponseBad = !ResponseExtentsions.CheckResponseErrorInfo(readResponse, out isTransactionError);
                if (!isResponseBad)
                {
                    verificationResult = ParseResponse(readResponse);
                }
            }
            catch (Exception e)
            {
                LoggerUtility.Log(e.Message, e.StackTrace);
                verificationResult = ResultStatus.Error;
                // Any exception from the read or from parsing gives IsSuccessed false and status
                // Error.
                isResponseBad = true;
            }

            // DateTime.Now stamps the local time at which the response is built, not when the
            // device was read.
            resultMessage = new CheckDeviceFailureResponseMessage(verificationResult, DateTime.Now)
                {
                    IsSuccessed = !isResponseBad,
                    SystemAlmSts2 = systemAlmSts2,
                    SystemAlmSts3 = systemAlmSts3
                };
            return resultMessage;
        }

        private ResultStatus ParseResponse(List<TransactionResponseInfo> readResponse)
        {
            if (null != readResponse && readResponse.Count > 0)
            {
                // The Cast expects every reply item to be a ReadResponseInfo; any other type
                // throws InvalidCastException, which ProcessDtmMessage catches.
                return CreateDeviceFailureVerificationResult(readResponse.Cast<ReadResponseInfo>().ToList());
            }
            return ResultStatus.Error;
        }

        private List<ReadRequestInfo> CreateReadRequest(Guid checkDeviceFailureRequestId)
        {
            List<ReadRequestInfo> requests = new List<ReadRequestInfo>();
            // With IDs 7002217 and 7002218 the loop runs twice, and both requests share one
            // request ID.
            for (int lSysParamID = SystemAlmSts2ParameterId; lSysParamID <= SystemAlmSts3ParameterId; ++lSysParamID)
            {
                ReadRequestInfo request = new ReadRequestInfo(checkDeviceFailureRequestId, this.Parameter.GetSpecificParameter(lSysParamID),
                0, DataAttributeType.Value);
                requests.Add(request);
            }
            return requests;
        }

        private ResultStatus CreateDeviceFailureVerificationResult(List<ReadResponseInfo> result)
        {
            // Read response for all items
            string SelfDiagMSGStatus = DataConvertor.ProcessValue(GetReadResponseInfo(result,
                                        SystemAlmSts2ParameterId).DataValue);
            // A word that does not parse gives Error.
            bool parsed2 = int.TryParse(SelfDiagMSGStatus, out systemAlmSts2);

            string DeviceErrorStatus = DataConvertor.ProcessValue(GetReadResponseInfo(result,
                                        SystemAlmSts3ParameterId).DataValue);
            bool parsed3 = int.TryParse(DeviceErrorStatus, out systemAlmSts3);
            if (!(parsed2 && parsed3))
            {
                return ResultStatus.Error;
            }

            // Both words parsed: 0 and 0 gives Normal; any non-zero word, for example 0 and 4,
            // gives Diagnosing.
            ResultStatus returnStatus = ResultStatus.Diagnosing;

            if (systemAlmSts2 == 0 && systemAlmSts3 == 0)
            {
                returnStatus = ResultStatus.Normal;
            }
            return returnStatus;
        }
        private ReadResponseInfo GetReadResponseInfo(List<ReadResponseInfo> list, int rcctParameterId)
        {
            Parameter parameter = this.Parameter.GetSpecificParameter(rcctParameterId);
            // Matching uses the ID resolved through this.Parameter, the same lookup used when the
            // request was built.
            ReadResponseInfo foundResponse = list.Find(r => r.Parameter.ID == parameter.ID);
            if (null == foundResponse.ErrorInfo)
            {
                return foundResponse;
            }
            return null;
        }
    }
}
