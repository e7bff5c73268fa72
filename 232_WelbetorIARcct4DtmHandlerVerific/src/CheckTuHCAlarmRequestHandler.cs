/*
 * Handles a request to read a TuHC alarm value. Other request types are passed to the successor,
 * while a matching request reads parameter 7002254 from the device in one blocking call.
 * CreateReadRequest builds the read list, the response is checked for error info, and
 * ParseResponse extracts the integer alarm through GetReadResponseInfo. No state is kept between
 * calls; the alarm and the success flag go straight into the response.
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
    public sealed class CheckTuHCAlarmRequestHandler : DtmRequestHandler
    {

        /// <summary>
        /// Returns null when the request type does not match and there is no successor.
        /// </summary>
        public override AdvancedFunctionDtmResponseMessage ProcessDtmMessage(AdvancedFunctionDtmRequestMessage requestMessage)
        {

            CheckTuHCAlarmResponseMessage checkTuHcAlarmResponseMessage = null;
            var requestMes = requestMessage as CheckTuHCAlarmRequestMessage;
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
                // Stays 0 when the read reports errors, throws, or returns text that is not an
                // integer. A TuHCAlarm of 0 on its own therefore does not tell a read value from a
                // failure, and IsSuccessed stays true after a failed parse.
                var responseAlarm = 0;
                try
                {
                    var readTuHCStsRequestId = Guid.NewGuid();
                    var readRequest = CreateReadRequest(readTuHCStsRequestId);

                    // BeginRead is followed at once by EndRead, so the device read completes
                    // before the method goes on.
                    var ar = Adaptor.DeviceDataAccess.BeginRead(readRequest, null, null, null);
                    var readResponse = Adaptor.DeviceDataAccess.EndRead(ar).ToList();

                    // A failed error-info check skips parsing and leaves the alarm at 0.
                    hasErrors = !ResponseExtentsions.CheckResponseErrorInfo(readResponse, out responseError);
                    if (!hasErrors)
                    {
                        responseAlarm = ParseResponse(readResponse);
                    }

                }
                catch (Exception ex)
                {
                    LoggerUtility.Log(ex.Message, ex.StackTrace);
                    // An exception gives IsSuccessed false with the alarm still 0.
                    hasErrors = true;
                }
                checkTuHcAlarmResponseMessage = new CheckTuHCAlarmResponseMessage()
                {
                    IsSuccessed = !hasErrors,
                    TuHCAlarm = responseAlarm
                };
            }
            return checkTuHcAlarmResponseMessage;
        }


        /// <summary>
        /// A null or empty list gives 0. Otherwise the matching entry's processed value is parsed,
        /// so a value of 3 yields 3, and text that int.TryParse rejects leaves 0.
        /// </summary>
        private int ParseResponse(List<TransactionResponseInfo> responses)
        {
            var responseValue = 0;
            if (responses != null && responses.Count >0)
            {
                var result = responses.Cast<ReadResponseInfo>().ToList();
                var tuhcAlarmResponse = GetReadResponseInfo(result, 7002254);
                int.TryParse(DataConvertor.ProcessValue(tuhcAlarmResponse.DataValue), out responseValue);
            }
            return responseValue;
        }

        /// <summary>
        /// Builds a one-entry request for parameter 7002254, tagged with the given request ID.
        /// </summary>
        private List<ReadRequestInfo> CreateReadRequest(Guid checkHardwareFailureRequestId)
        {
            var requestList = new List<ReadRequestInfo>();
            ReadRequestInfo checkHardwareFailureSts = new ReadRequestInfo(
            checkHardwareFailureRequestId,
            Parameter.GetSpecificParameter(7002254),
            0,
            DataAttributeType.Value);
            requestList.Add(checkHardwareFailureSts);

            return requestList;
        }

        /// <summary>
        /// Returns true as soon as any response carries error info; if none does, it returns the
        /// hasErrors value passed in.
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
