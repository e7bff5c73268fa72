/*
 * Reads the latest tube health check result from the device inside service mode. ProcessDtmMessage
 * enters service mode, then ReadCurrentResultNoResult reads the current result number and stores
 * it as a zero-based index in currentResultIndex. Only if that index lies in 0..19 does
 * CheckResult read the overall result, the inlet and outlet stiffness changes and the operating
 * times for that slot and fill the tuhcResult field. Service mode is then left unless a
 * communication error occurred. The response carries tuhcResult, and IsSuccessed is true only when
 * every step succeeded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Rcct.Common;
using Welbetor.IA.Rcct.Common.DataTypes;
using Welbetor.IA.Rcct.Common.DataTypes.Verification;
using Welbetor.IA.Rcct.Dtm.Message.Verification.Request;
using Welbetor.IA.Rcct.Dtm.Message.Verification.Response;

namespace Welbetor.IA.Rcct4.Dtm.Handler.Verification
{
    /// <summary>
    /// Check Result
    /// </summary>
    public class CheckTuhcHealthResultRequestHandler : DtmRequestHandler
    {
        private const int TubeHealthCheckResultId = 7002033;
        /// <summary>
        /// The ...FirstId constants are bases: the parameter for result slot i is base + i, with i
        /// taken from currentResultIndex. The other IDs each name one fixed parameter.
        /// </summary>
        private const int InletStiffnessChangeFirstId = 7002300;
        private const int OutletStiffnessChangeFirstId = 7002320;
        private const int OperatingTimeAtStartId = 7002258;
        private const int OperatingTimeOfResultFirstId = 7003300;
        private const int CurrentResultNumberId = 7002071;
        private const int InvalidResultIndex = -1;
        /// <summary>
        /// Number of result slots, so valid indexes are 0 to 19.
        /// </summary>
        private const int MaxResultCount = 20;

        /// <summary>
        /// Passed as the out argument of both reads and of the result check, so it is instance
        /// state shared by the steps of one request.
        /// </summary>
        bool hasCommunicationError;
        /// <summary>
        /// Replaced only when the result read succeeds; a call whose read fails returns whatever an
        /// earlier call stored, or null if none did.
        /// </summary>
        TuHCResult tuhcResult;
        /// <summary>
        /// Must be set by ReadCurrentResultNoResult before CreateResultReadRequest and
        /// CreateTuhcHealthCheckVerificationResult use it as an offset.
        /// </summary>
        int currentResultIndex = InvalidResultIndex;

        #region Overrides of DtmRequestHandler
        /// <summary>
        /// ProcessDtmMessage
        /// </summary>
        /// <param name="requestMessage"></param>
        /// <returns></returns>
        public override AdvancedFunctionDtmResponseMessage ProcessDtmMessage(AdvancedFunctionDtmRequestMessage requestMessage)
        {
            CheckTuhcHealthResultResponseMessage responseMessage = null;

            CheckTuhcHealthResultRequestMessage verificationRequestMessage = requestMessage as CheckTuhcHealthResultRequestMessage;

            // Unknown message types go to the successor; with none an FdtOperationFailedException
            // is thrown.
            if (verificationRequestMessage == null)
            {
                if (this.Successor == null)
                {
                    throw new Fdt.FdtOperationFailedException("Failed to process request");
                }

                return this.Successor.ProcessDtmMessage(requestMessage);
            }

            bool isResultRead = false;
            bool hasEnteredServiceMode = false;
            // Starts true so that a run that never reaches LeaveServiceMode is judged by the other
            // three flags alone.
            bool isSuccessLeavingServiceMode = true;
            // Reset on each call because the field outlives the request.
            this.hasCommunicationError = false;

            ServiceModeOperation serviceMode = new ServiceModeOperation(this.Adaptor.DeviceDataAccess);

            try
            {
                if (serviceMode.EnterServiceMode())
                {
                    hasEnteredServiceMode = true;

                    try
                    {
                        // The result read runs only when a valid index was read, since the result
                        // parameter IDs are computed from it.
                        if (this.ReadCurrentResultNoResult(out hasCommunicationError))
                        {
                            // Check Result
                            isResultRead = this.CheckResult(verificationRequestMessage, out hasCommunicationError);
                        }
                    }
                    catch (Exception ex)
                    {
                        LoggerUtility.Log(ex.Message, ex.StackTrace);
                        isResultRead = false;
                    }

                    // Exit Service Mode
                    if (!hasCommunicationError)
                    {
                        // Skipped after a communication error; otherwise the service-mode object's
                        // own communication flag replaces the earlier value.
                        isSuccessLeavingServiceMode = serviceMode.LeaveServiceMode();

                        hasCommunicationError = serviceMode.HasCommunicationError;
                    }
                }
                else
                {
                    // Entering failed, so no reads are made and the communication flag comes from
                    // the service-mode object.
                    hasCommunicationError = serviceMode.HasCommunicationError;
                }

            }
            catch (Exception ex)
            {
                LoggerUtility.Log(ex.Message, ex.StackTrace);

                isResultRead = false;
            }

            // IsSuccessed needs a read result, no communication error, and service mode both
            // entered and left. A good read whose LeaveServiceMode returns false still reports
            // failure.
            responseMessage = new CheckTuhcHealthResultResponseMessage(this.tuhcResult)
            {
                IsSuccessed = isResultRead && !hasCommunicationError && hasEnteredServiceMode && isSuccessLeavingServiceMode
            };
            
            return responseMessage;
        }

        /// <summary>
        /// Reads the five result parameters in one request and, when CheckResponseErrorInfo reports
        /// success, parses them into tuhcResult. hasCommError receives the flag from that check.
        /// </summary>
        private bool CheckResult(CheckTuhcHealthResultRequestMessage message, out bool hasCommError)
        {
            bool result = false;

            // Read value
            Guid parameterRequestId = Guid.NewGuid();
            List<ReadRequestInfo> requestList = this.CreateResultReadRequest(parameterRequestId);
            IAsyncResult requestResult = this.Adaptor.DeviceDataAccess.BeginRead(requestList, null, null, null);
            List<TransactionResponseInfo> readResponse = this.Adaptor.DeviceDataAccess.EndRead(requestResult).ToList();

            // if error then return
            if (readResponse.CheckResponseErrorInfo(out hasCommError))
            {
                this.ParseResultResponse(readResponse);

                result = true;
            }
            else
            {
                result = false;
            }

            return result;
        }

        private void ParseResultResponse(List<TransactionResponseInfo> readResponse)
        { 
            if ((readResponse != null) && (readResponse.Count > 0))
            {
                // Read value
                List<ReadResponseInfo> readResponseInfo = (from ReadResponseInfo tr in readResponse
                                                           select tr).ToList();

                this.CreateTuhcHealthCheckVerificationResult(readResponseInfo);
            }
        }

        /// <summary>
        /// Builds five read requests that share one Guid. The overall result and the start
        /// operating time are fixed parameters. The inlet, outlet and result-time IDs are offset by
        /// currentResultIndex; for example, index 2 reads 7002302, 7002322 and 7003302.
        /// </summary>
        private List<ReadRequestInfo> CreateResultReadRequest(Guid requestId)
        {
            List<ReadRequestInfo> list = new List<ReadRequestInfo>();
            // Get TubeHealthCheckResult
            ReadRequestInfo requestTubeHealthCheckResult = new ReadRequestInfo(requestId, this.Parameter.GetSpecificParameter(TubeHealthCheckResultId), 0, DataAttributeType.Value);
            list.Add(requestTubeHealthCheckResult);

            ReadRequestInfo requestInletStiffness = new ReadRequestInfo(requestId, this.Parameter.GetSpecificParameter(InletStiffnessChangeFirstId + currentResultIndex), 0, DataAttributeType.Value);
            list.Add(requestInletStiffness);

            ReadRequestInfo requestOutletStiffness = new ReadRequestInfo(requestId, this.Parameter.GetSpecificParameter(OutletStiffnessChangeFirstId + currentResultIndex), 0, DataAttributeType.Value);
            list.Add(requestOutletStiffness);

            ReadRequestInfo requestOperatingTimeOfNoResult = new ReadRequestInfo(requestId, this.Parameter.GetSpecificParameter(OperatingTimeAtStartId), 0, DataAttributeType.Value);
            list.Add(requestOperatingTimeOfNoResult);

            ReadRequestInfo requestOperatingTimeOfResult = new ReadRequestInfo(requestId, this.Parameter.GetSpecificParameter(OperatingTimeOfResultFirstId + currentResultIndex), 0, DataAttributeType.Value);
            list.Add(requestOperatingTimeOfResult);
            return list;
        }

        private void CreateTuhcHealthCheckVerificationResult(List<ReadResponseInfo> result)
        {
            CreatTuHCVerificationItems helper = new CreatTuHCVerificationItems();

            // Parse Response
            List<ReadResponseInfo> readResponse = (from ReadResponseInfo tr in result select tr).ToList();

            // Defaults are set first and then overwritten from the responses. The helper turns a
            // null entry or an unparsable value into 0, which CreatTuHCResult maps to
            // NOT_ACTIVATED, rather than throwing.
            this.tuhcResult = new TuHCResult
            {
                Result = ResultStatus.NOT_ACTIVATED,
                OperationTimeAtStart = 0,
                OperationTimeOfResult = 0,
                InletStiffnessChangeOfResult = 0.0f,
                OutletStiffnessChangeOfResult = 0.0f,
            };

            // The raw code goes through CreatTuHCResult, so codes 1 and 2 both become FAILED.
            this.tuhcResult.Result = helper.CreatTuHCResult(helper.CreatTuHCTestResult(GetReadResponseInfo(readResponse, TubeHealthCheckResultId)));
            this.tuhcResult.InletStiffnessChangeOfResult = helper.CreateInletStiffnessChange(GetReadResponseInfo(readResponse, InletStiffnessChangeFirstId + currentResultIndex));
            this.tuhcResult.OutletStiffnessChangeOfResult = helper.CreateOutletStiffnessChange(GetReadResponseInfo(readResponse, OutletStiffnessChangeFirstId + currentResultIndex));

            this.tuhcResult.OperationTimeAtStart = helper.CreateTuHCOperationTime(GetReadResponseInfo(result, OperatingTimeAtStartId));
            this.tuhcResult.OperationTimeOfResult = helper.CreateTuHCOperationTime(GetReadResponseInfo(result, OperatingTimeOfResultFirstId + currentResultIndex));
           
        }

        /// <summary>
        /// Resets currentResultIndex to -1 first so that a failed read cannot leave an earlier
        /// index in place. Returns true only when the read succeeded and the index is within 0..19.
        /// A device result number of 20 gives index 19 and passes, 21 gives 20 and fails, and 0
        /// gives -1 and fails.
        /// </summary>
        private bool ReadCurrentResultNoResult(out bool hasCommError)
        {
            this.currentResultIndex = InvalidResultIndex;
            //Read value

            bool result = false;
            Guid parameterRequestId = Guid.NewGuid();
            List<ReadRequestInfo> requestList = this.CreateCurrentResultNoRequest(parameterRequestId);
            IAsyncResult requestResult = this.Adaptor.DeviceDataAccess.BeginRead(requestList, null, null, null);
            List<TransactionResponseInfo> readResponse = this.Adaptor.DeviceDataAccess.EndRead(requestResult).ToList();

            // if error then return
            if (readResponse.CheckResponseErrorInfo(out hasCommError))
            {
                this.ParseCurrentResultNo(readResponse);
                result = this.currentResultIndex >= 0 &&
                         this.currentResultIndex < MaxResultCount;
            }
            else
            {
                result = false;
            }

            return result;
        }

        private List<ReadRequestInfo> CreateCurrentResultNoRequest(Guid requestId)
        {
            List<ReadRequestInfo> list = new List<ReadRequestInfo>();
            ReadRequestInfo parameterANoResultIndex = new ReadRequestInfo(requestId, this.Parameter.GetSpecificParameter(CurrentResultNumberId), 0, DataAttributeType.Value);
            list.Add(parameterANoResultIndex);
            return list;
        }

        private void ParseCurrentResultNo(List<TransactionResponseInfo> readResponse)
        {
            // The device number is one-based; subtracting one gives the slot index used as the
            // offset from the FirstId constants.
            int resultNo = InvalidResultIndex;
            List<ReadResponseInfo> readResponseInfo = (from ReadResponseInfo tr in readResponse select tr).ToList();

            string sResult = DataConvertor.ProcessValue(GetReadResponseInfo(readResponseInfo, CurrentResultNumberId).DataValue);
            // int.TryParse writes 0 when parsing fails, so unparsable text also ends as index -1
            // after the subtraction.
            int.TryParse(sResult, out resultNo);

            // Adjust current result number
            this.currentResultIndex = resultNo - 1;
        }

        /// <summary>
        /// Same lookup as in the warning handler: match on the resolved Parameter ID, and null when
        /// the entry carries ErrorInfo.
        /// </summary>
        private ReadResponseInfo GetReadResponseInfo(List<ReadResponseInfo> list, int rcctParameterId)
        {
            Parameter targetParameter = this.Parameter.GetSpecificParameter(rcctParameterId);
            ReadResponseInfo result = list.Find(r => r.Parameter.ID == targetParameter.ID);

            // Check error
            if (result.ErrorInfo == null)
            {
                return result;
            }

            return null;
        }

        #endregion
    }
}
