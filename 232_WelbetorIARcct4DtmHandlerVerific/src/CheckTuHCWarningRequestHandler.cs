/*
 * Answers a CheckTuHCWarningRequestMessage with one device read. It builds a single-item read
 * request for the warning parameter and runs it synchronously through the adaptor's
 * BeginRead/EndRead pair. It then checks the responses and parses the returned value into the
 * integer placed in TuHCWarning. Any other message type is passed to the successor handler. A read
 * error or an exception leaves TuHCWarning at 0 and IsSuccessed false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Rcct.Common;
using Welbetor.IA.Rcct.Dtm.Message.Verification.Request;
using Welbetor.IA.Rcct.Dtm.Message.Verification.Response;

namespace Welbetor.IA.Rcct4.Dtm.Handler.Verification
{
    /// <summary>
    /// Check Warning
    /// </summary>
    public sealed class CheckTuHCWarningRequestHandler : DtmRequestHandler
    {
        /// <summary>
        /// Parameter ID used twice: to pick the parameter for the read request and to find the
        /// matching entry in the read response.
        /// </summary>
        private const int TuHCWarningOrNotId = 7002255;

        #region Overrides of DtmRequestHandler

        public override AdvancedFunctionDtmResponseMessage ProcessDtmMessage(
            AdvancedFunctionDtmRequestMessage requestMessage)
        {
            CheckTuHCWarningResponseMessage responseMessage = null;

            CheckTuHCWarningRequestMessage checkTuHCWarningRequestMessage =
                requestMessage as CheckTuHCWarningRequestMessage;

            // A message of another type goes to the next handler in the chain; with no successor
            // the method falls through to the final return and gives back null instead of
            // throwing, unlike the other handlers here.
            if (checkTuHCWarningRequestMessage == null)
            {
                if (this.Successor != null)
                {
                    return this.Successor.ProcessDtmMessage(requestMessage);
                }
            }
            else
            {
                bool hasErrors = false;
                bool hasCommunicationError = false;
                int tuHCWarningValue = 0;

                try
                {
                    // A fresh Guid per call tags the read request.
                    Guid checkHardwareFailureRequestId = Guid.NewGuid();
                    List<ReadRequestInfo> requestList = this.CreateReadRequest(checkHardwareFailureRequestId);
                    // EndRead is called right after BeginRead, so the call blocks until the device
                    // answers; no callback or state object is passed.
                    IAsyncResult result = this.Adaptor.DeviceDataAccess.BeginRead(requestList, null, null, null);
                    List<TransactionResponseInfo> readResponse = this.Adaptor.DeviceDataAccess.EndRead(result).ToList();
                    // CheckResponseErrorInfo returning true is taken as success; its out flag
                    // reports communication errors separately, and that flag is not put into the
                    // response.
                    hasErrors = !readResponse.CheckResponseErrorInfo(out hasCommunicationError);

                    // The value is parsed only on success, so TuHCWarning stays 0 for a failed
                    // read.
                    if (hasErrors == false)
                    {
                        tuHCWarningValue = ParseResponse(readResponse);
                    }
                }
                catch (Exception ex)
                {
                    // Exceptions from the read or from parsing are logged and turned into
                    // IsSuccessed false rather than propagated.
                    LoggerUtility.Log(ex.Message, ex.StackTrace);
                    hasErrors = true;
                }

                responseMessage = new CheckTuHCWarningResponseMessage
                    {
                        IsSuccessed = (hasErrors == false),
                        TuHCWarning = tuHCWarningValue
                    };

                return responseMessage;
            }
        
            return responseMessage;
        }

        #endregion

        #region private methods

        /// <summary>
        /// Casts each transaction response to ReadResponseInfo, picks the entry for the warning
        /// parameter, turns its DataValue into text with DataConvertor.ProcessValue and parses it.
        /// A null or empty list gives 0, and so does text that int.TryParse rejects: "1" gives 1,
        /// "abc" gives 0.
        /// </summary>
        private int ParseResponse(List<TransactionResponseInfo> responses)
        {
            int result = 0;

            if ((responses != null) && (responses.Count > 0))
            {
                // Read value
                List<ReadResponseInfo> readResponse = (from ReadResponseInfo tr in responses
                                                       select tr).ToList();

                string sResult = DataConvertor.ProcessValue(GetReadResponseInfo(readResponse, TuHCWarningOrNotId).DataValue);
                int.TryParse(sResult, out result);
            }
            return result;
        }

        private List<ReadRequestInfo> CreateReadRequest(Guid checkHardwareFailureRequestId)
        {
            List<ReadRequestInfo> list = new List<ReadRequestInfo>();

            // Asks for the Value attribute of the warning parameter.
            ReadRequestInfo parameterATuHCWarning = new ReadRequestInfo(checkHardwareFailureRequestId, this.Parameter.GetSpecificParameter(TuHCWarningOrNotId), 0, DataAttributeType.Value);
            list.Add(parameterATuHCWarning);

            return list;
        }

        private static bool CheckReadResponse(bool hasErrors, List<TransactionResponseInfo> readResponse)
        {
            foreach (TransactionResponseInfo tr in readResponse)
            {
                if (tr.ErrorInfo != null)
                {
                    hasErrors = true;
                    break;
                }
            }

            return hasErrors;
        }

        /// <summary>
        /// Matches on the ID of the Parameter object that GetSpecificParameter returns, not on the
        /// raw constant, so the lookup follows whatever ID Parameter resolves. An entry that
        /// carries ErrorInfo yields null.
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
