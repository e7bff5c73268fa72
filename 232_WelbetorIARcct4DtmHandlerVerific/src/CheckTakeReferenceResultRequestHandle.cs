/*
 * Handles a take-reference result check. It reads two parameters from the device in one batch,
 * turns the pair of replies into a date and time with ParseDateTime, and sets the status to Pass
 * once that succeeds. The status, result value and time are fields that persist on the instance.
 * After one successful read, later failed reads still report Pass and the old time, together with
 * IsSuccessed false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Welbetor.IA.Dtm.AdvanceFunction.Interface;
using Welbetor.IA.Rcct.Dtm.Message.Verification.Request;
using Welbetor.IA.Rcct.Dtm.Message.Verification.Response;
using Welbetor.IA.Rcct.Common;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Rcct.Common.DataTypes.Verification;

namespace Welbetor.IA.Rcct4.Dtm.Handler.Verification
{
    /// <summary>
    /// Check Take Reference Request Handle
    /// </summary>
    public class CheckTakeReferenceResultRequestHandle : DtmRequestHandler
    {
        /// <summary>
        /// The replies are taken by index, item 0 and item 1, in the order these two requests are
        /// listed in CreateReadRequest.
        /// </summary>
        private const int TakeReferenceResultParameterId = 7002035;
        private const int LastTimeParameterId = 7002243;

        /// <summary>
        /// Error until the reference date and time have been read from the device, then Pass.
        /// </summary>
        private ResultStatus verificationResult = ResultStatus.Error;
        private int takeReferenceResult = 0;
        /// <summary>
        /// MinValue until the first successful parse.
        /// </summary>
        private DateTime lastTime = DateTime.MinValue;

        /// <summary>
        /// Process DTM Message
        /// </summary>
        /// <param name="requestMessage"></param>
        /// <returns></returns>
        public override AdvancedFunctionDtmResponseMessage ProcessDtmMessage(
            AdvancedFunctionDtmRequestMessage requestMessage)
        {
            CheckTakeReferenceResultResponseMessage resultMessage = null;

            //check a valid request message
            CheckTakeReferenceResultRequestMessage message =
                requestMessage as CheckTakeReferenceResultRequestMessage;
            // Any other message type goes to the successor; with none, null is returned.
            if (null == message)
            {
                if (null != this.Successor)
                {
                    //can not handle this request message then pass this request message to next handler
                    return this.Successor.ProcessDtmMessage(requestMessage);
                }
            }
            else
            {
                bool isResponseBad = false;
                bool isTransactionError = false;
                try
                {
                    Guid readRequestId = Guid.NewGuid();
                    List<ReadRequestInfo> reads = CreateReadRequest(readRequestId);
                    IAsyncResult rasult = this.Adaptor.DeviceDataAccess.BeginRead(reads, null, null, null);
                    IEnumerable<TransactionResponseInfo> response = this.Adaptor.DeviceDataAccess.EndRead(rasult);
                    List<TransactionResponseInfo> readResponse = response.ToList();
                    // A false check marks the response bad and skips parsing, so the fields keep
                    // their earlier values.
                    isResponseBad = !ResponseExtentsions.CheckResponseErrorInfo(readResponse, out isTransactionError);
                    if (!isResponseBad)
                    {
                        ParseResponse(readResponse);
                    }
                }
                catch (Exception e)
                {
                    LoggerUtility.Log(e.Message, e.StackTrace);
                    // Exceptions from the read or from date parsing are logged and only set
                    // IsSuccessed to false; verificationResult is left as it was.
                    isResponseBad = true;
                }


                // Built from the instance fields whether or not this call parsed anything.
                resultMessage = new CheckTakeReferenceResultResponseMessage(takeReferenceResult, verificationResult, lastTime)
                    {
                        IsSuccessed = !isResponseBad
                    };
            }

            return resultMessage;
        }

        private List<ReadRequestInfo> CreateReadRequest(Guid checkDeviceFailureRequestId)
        {
            return new List<ReadRequestInfo>
            {
                new ReadRequestInfo(checkDeviceFailureRequestId, this.Parameter.GetSpecificParameter(TakeReferenceResultParameterId), 0, DataAttributeType.Value),
                new ReadRequestInfo(checkDeviceFailureRequestId, this.Parameter.GetSpecificParameter(LastTimeParameterId), 0, DataAttributeType.Value)
            };
        }

        private void ParseResponse(List<TransactionResponseInfo> readResponse)
        {
            // An empty reply list leaves all fields unchanged.
            if (null != readResponse && readResponse.Count > 0)
            {
                this.CreateTakeReferenceVerificationResult(readResponse.Cast<ReadResponseInfo>().ToList());
            }
        }

        private void CreateTakeReferenceVerificationResult(List<ReadResponseInfo> result)
        {
            List<ReadResponseInfo> readResults = result.Cast<ReadResponseInfo>().ToList();

            // Indexing needs at least two replies; a shorter list throws
            // ArgumentOutOfRangeException, which the caller logs as a bad response.
            lastTime = ParseDateTime.Parse(readResults[0], readResults[1]);
            // Pass is set only after Parse returns, so a throwing parse keeps the previous status.
            verificationResult = ResultStatus.Pass;
        }
    }
}
