/*
 * Answers a configuration-check request in a chain of handlers by reading seven device parameters
 * and reporting whether every one of them is zero. ProcessDtmMessage passes any other message type
 * to Successor. For its own type it builds one read request per parameter ID under a shared Guid,
 * reads them through the adaptor, and hands a response with no reported error to ParseResponse.
 * CreateConfigurationVerificationResult parses each value into the settingAlmSts fields, which
 * ProcessDtmMessage then copies into the response along with Pass, Fail or Error. Any exception
 * along this path is logged and reported as Error with IsSuccessed false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Dtm.AdvanceFunction.Interface;
using Welbetor.IA.Rcct.Common;
using Welbetor.IA.Rcct.Common.DataTypes;
using Welbetor.IA.Rcct.Common.DataTypes.Verification;
using Welbetor.IA.Rcct.Dtm.Message.Verification.Request;
using Welbetor.IA.Rcct.Dtm.Message.Verification.Response;

namespace Welbetor.IA.Rcct4.Dtm.Handler.Verification
{
    /// <summary>
    /// CheckConfigurationReuqestHandler Class
    /// </summary>
    public sealed class CheckConfigurationReuqestHandler : DtmRequestHandler
    {
        /// <summary>
        /// SETTING_ALM_STS0
        /// </summary>
        private int settingAlmSts0;

        /// <summary>
        /// SETTING_ALM_STS1
        /// </summary>
        private int settingAlmSts1;

        /// <summary>
        /// SETTING_ALM_STS2
        /// </summary>
        private int settingAlmSts2;

        /// <summary>
        /// SETTING_ALM_STS3
        /// </summary>
        private int settingAlmSts3;

        /// <summary>
        /// SETTING_ALM_STS4
        /// </summary>
        private int settingAlmSts4;

        /// <summary>
        /// SETTING_ALM_STS5
        /// </summary>
        private int settingAlmSts5;

        /// <summary>
        /// SETTING_ALM_STS6
        /// </summary>
        private int settingAlmSts6;

        /// <summary>
        /// Processes the DTM message.
        /// </summary>
        /// <param name="requestMessage">The request message.</param>
        /// <returns></returns>
        public override AdvancedFunctionDtmResponseMessage ProcessDtmMessage(AdvancedFunctionDtmRequestMessage requestMessage)
        {
            // The as cast yields null for any other message type, which selects the forwarding
            // branch below.
            CheckConfigurationReuqestMessage requestInfo = requestMessage as CheckConfigurationReuqestMessage;
            CheckConfigurationResponseMessage response = null;

            if (requestInfo == null)
            {
                // A message of another type goes to the next handler in the chain.
                if (this.Successor != null)
                {
                    return this.Successor.ProcessDtmMessage(requestMessage);
                }
            }
            else
            {
                // transactionFailed marks a failed transaction, so IsSuccessed is its inverse; busyDeviceFlag
                // is filled by CheckResponseErrorInfo but not used afterwards.
                bool transactionFailed = false;
                bool busyDeviceFlag = false;
                ResultStatus resultStatus = ResultStatus.Error;

                try
                {
                    // One Guid is shared by all seven read requests of this call.
                    Guid checkDeviceFailureRequestId = Guid.NewGuid();

                    List<ReadRequestInfo> readRequest = CreateReadRequest(checkDeviceFailureRequestId);

                    // It is need to call BeginRead and EndRead in pair.
                    var ar = this.Adaptor.DeviceDataAccess.BeginRead(readRequest, null, null, null);
                    var readResponse = this.Adaptor.DeviceDataAccess.EndRead(ar).ToList();

                    // Only a response that passes CheckResponseErrorInfo is parsed; otherwise
                    // resultStatus keeps its initial Error.
                    transactionFailed = !readResponse.CheckResponseErrorInfo(out busyDeviceFlag);
                    if (!transactionFailed)
                    {
                        resultStatus = ParseResponse(readResponse);
                    }
                }
                catch (Exception excep)
                {
                    // Exceptions from the read, from the cast in ParseResponse, or from a null
                    // entry returned by GetReadResponseInfo all land here and yield Error with
                    // IsSuccessed false.
                    LoggerUtility.Log(excep.Message, excep.StackTrace);
                    resultStatus = ResultStatus.Error;
                    transactionFailed = true;
                }

                // The fields are copied on every path, including Error, so they carry whatever
                // CreateConfigurationVerificationResult last stored in this instance.
                response = new CheckConfigurationResponseMessage(resultStatus, DateTime.Now)
                {
                    IsSuccessed = !transactionFailed,
                    SettingAlmSts0 = this.settingAlmSts0,
                    SettingAlmSts1 = this.settingAlmSts1,
                    SettingAlmSts2 = this.settingAlmSts2,
                    SettingAlmSts3 = this.settingAlmSts3,
                    SettingAlmSts4 = this.settingAlmSts4,
                    SettingAlmSts5 = this.settingAlmSts5,
                    SettingAlmSts6 = this.settingAlmSts6,
                };
            }
                // Null is returned only when the message is of another type and there is no
                // successor.
                return response;
        }

        /// <summary>
        /// Parses the response.
        /// </summary>
        /// <param name="readResponse">The read response.</param>
        /// <returns></returns>
        private ResultStatus ParseResponse(List<TransactionResponseInfo> readResponse)
        {
            // A null or empty list yields Error without touching the fields.
            if (readResponse != null && readResponse.Count > 0)
            {
                // Cast throws if any element is not a ReadResponseInfo, and that exception reaches
                // the catch in ProcessDtmMessage.
                return this.CreateConfigurationVerificationResult(readResponse.Cast<ReadResponseInfo>().ToList());
            }
            else
            {
                return ResultStatus.Error;
            }
        }

        /// <summary>
        /// Creates the read request.
        /// </summary>
        /// <param name="checkDeviceFailureRequestId">The read check device failure request identifier.</param>
        /// <returns></returns>
        private List<ReadRequestInfo> CreateReadRequest(Guid checkDeviceFailureRequestId)
        {
            List<ReadRequestInfo> allReadRequest = new List<ReadRequestInfo>();
            // The inclusive range 7002226 to 7002232 gives seven requests, one per field, and must
            // match the IDs read back in CreateConfigurationVerificationResult.
            for (int parameterId = 7002226; parameterId <= 7002232; parameterId++)
            {
                var readRequest = new ReadRequestInfo(checkDeviceFailureRequestId, this.Parameter.GetSpecificParameter(parameterId), 0, DataAttributeType.Value);
                allReadRequest.Add(readRequest);
            }

            return allReadRequest;
        }

        /// <summary>
        /// Maps each parameter's value to its field, then decides the status: Error if any value
        /// failed to parse, Pass if all seven are zero, Fail otherwise. For example, values
        /// 0,0,0,4,0,0,0 give Fail, and text such as abc in any position gives Error.
        /// </summary>
        private ResultStatus CreateConfigurationVerificationResult(List<ReadResponseInfo> result)
        {
            // A null from GetReadResponseInfo makes the DataValue access throw, so a parameter
            // that reports an error ends as Error through the caller's catch.
            string tmpStr = DataConvertor.ProcessValue(this.GetReadResponseInfo(result, 7002226).DataValue);
            // A value that does not parse gives Error.
            bool parsed = int.TryParse(tmpStr, out this.settingAlmSts0);

            tmpStr = DataConvertor.ProcessValue(this.GetReadResponseInfo(result, 7002227).DataValue);
            // The non-short-circuit &= still runs every later TryParse after a failure, so all
            // seven fields are assigned on each call, with 0 for any that did not parse.
            parsed &= int.TryParse(tmpStr, out this.settingAlmSts1);

            tmpStr = DataConvertor.ProcessValue(this.GetReadResponseInfo(result, 7002228).DataValue);
            parsed &= int.TryParse(tmpStr, out this.settingAlmSts2);

            tmpStr = DataConvertor.ProcessValue(this.GetReadResponseInfo(result, 7002229).DataValue);
            parsed &= int.TryParse(tmpStr, out this.settingAlmSts3);

            tmpStr = DataConvertor.ProcessValue(this.GetReadResponseInfo(result, 7002230).DataValue);
            parsed &= int.TryParse(tmpStr, out this.settingAlmSts4);

            tmpStr = DataConvertor.ProcessValue(this.GetReadResponseInfo(result, 7002231).DataValue);
            parsed &= int.TryParse(tmpStr, out this.settingAlmSts5);

            tmpStr = DataConvertor.ProcessValue(this.GetReadResponseInfo(result, 7002232).DataValue);
            parsed &= int.TryParse(tmpStr, out this.settingAlmSts6);
            if (!parsed)
            {
                return ResultStatus.Error;
            }

            ResultStatus status = ResultStatus.Fail;

            if (this.settingAlmSts0 == 0 && this.settingAlmSts1 == 0 && this.settingAlmSts2 == 0 && this.settingAlmSts3 == 0 && this.settingAlmSts4 == 0 && this.settingAlmSts5 == 0 && this.settingAlmSts6 == 0)
            {
                status = ResultStatus.Pass;
            }

            return status;
        }

        /// <summary>
        /// Looks up a parameter's entry by the ID that Parameter.GetSpecificParameter resolves, the
        /// same lookup CreateReadRequest used, and returns null when the entry carries ErrorInfo.
        /// </summary>
        private ReadResponseInfo GetReadResponseInfo(List<ReadResponseInfo> list, int rcctParameterId)
        {
            ReadResponseInfo response = null;
            Welbetor.IA.Dtm.AdvanceFunction.DataTypes.Parameter parameter = this.Parameter.GetSpecificParameter(rcctParameterId);

            // Find returns null when no entry matches, and the ErrorInfo check below then throws.
            response = list.Find(r => r.Parameter.ID == parameter.ID);

            if (response.ErrorInfo == null)
            {
                return response;
            }
            else
            {
                return null;
            }
        }
    }
}
