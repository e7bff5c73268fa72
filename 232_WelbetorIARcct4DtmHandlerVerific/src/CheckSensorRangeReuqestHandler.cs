/*
 * Answers a sensor range check request by reading three alarm status values from the device and
 * rating them, and passes any other request type to the successor handler. ProcessDtmMessage
 * builds the read batch with CreateReadRequest and runs one blocking read. Only when no response
 * entry reports an error does it hand the entries to ParseResponse, which converts each value and
 * picks OK, NotOK or NotPerformed. The parsed integers are kept in instance fields and copied into
 * the response message, so they are the state shared between the parse step and the message build.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Dtm.AdvanceFunction.Interface;
using Welbetor.IA.Rcct.Common;
using Welbetor.IA.Rcct.Common.DataTypes.Verification;
using Welbetor.IA.Rcct.Dtm.Message.Verification.Request;
using Welbetor.IA.Rcct.Dtm.Message.Verification.Response;
using Welbetor.IA.Rcct4.Dtm.Parameters;

namespace Welbetor.IA.Rcct4.Dtm.Handler.Verification
{
    public sealed class CheckSensorRangeReuqestHandler : DtmRequestHandler
    {
        /// <summary>
        /// The ids must stay consecutive and in this order, because CreateReadRequest walks from
        /// the first to the last.
        /// </summary>
        private const int ProcessAlmSts2Id = 7002222;
        private const int ProcessAlmSts3Id = 7002223;
        private const int ProcessAlmSts4Id = 7002224;

        /// <summary>
        /// Written by int.TryParse in CreateSensorRangeVerificationResult, which stores 0 when a
        /// value does not parse.
        /// </summary>
        private Int32 processAlmSts2;
        private Int32 processAlmSts3;
        private Int32 processAlmSts4;

        public override AdvancedFunctionDtmResponseMessage ProcessDtmMessage(AdvancedFunctionDtmRequestMessage requestMessage)
        {
            var requestDetail = requestMessage as CheckSensorRangeReuqestMessage;
            var responseDetail = default(CheckSensorRangeResponseMessage);

            // The request is not a sensor range check, so it goes along the chain; with no
            // successor the method returns null.
            if (requestDetail == null)
            {
                if (this.Successor != null)
                {
                    return this.Successor.ProcessDtmMessage(requestMessage);
                }
            }
            else
            {
                var hasCommunicationError = false;
                var isAccessDeviceSuccessed = false;
                var result = ResultStatus.NotPerformed;
                try
                {
                    var checkSensorRangeRequestId = Guid.NewGuid();
                    var readRequest = this.CreateReadRequest(checkSensorRangeRequestId);
                    // EndRead is called straight after BeginRead, so the call blocks until the
                    // device answers.
                    var iasyncreadResult = this.Adaptor.DeviceDataAccess.BeginRead(readRequest, null, null, null);
                    var readResponse = this.Adaptor.DeviceDataAccess.EndRead(iasyncreadResult).ToList();
                    // CheckResponseErrorInfo returns false when any entry reports an error; its
                    // out value isAccessDeviceSuccessed is not read afterwards.
                    hasCommunicationError = !readResponse.CheckResponseErrorInfo(out isAccessDeviceSuccessed);
                    if (!hasCommunicationError)
                    {
                        result = this.ParseResponse(readResponse);
                    }
                }
                catch (Exception ex)
                {
                    // Any exception from the read or the parse is logged and reported as
                    // NotPerformed with IsSuccessed false.
                    LoggerUtility.Log(ex.Message, ex.StackTrace);
                    result = ResultStatus.NotPerformed;
                    hasCommunicationError = true;
                }

                // IsSuccessed reflects only whether communication worked; the check's verdict is
                // carried in result.
                responseDetail = new CheckSensorRangeResponseMessage(result, System.DateTime.Now) { IsSuccessed = !hasCommunicationError, ProcessAlmSts2 = this.processAlmSts2, ProcessAlmSts3 = this.processAlmSts3, ProcessAlmSts4 = this.processAlmSts4 };
            }

            return responseDetail;
        }

        private ResultStatus ParseResponse(List<TransactionResponseInfo> readResponse)
        {
            var result = ResultStatus.NotPerformed;
            if (readResponse != null && readResponse.Count > 0)
            {
                result = this.CreateSensorRangeVerificationResult(readResponse.Cast<ReadResponseInfo>().ToList());
            }

            return result;
        }

        private List<ReadRequestInfo> CreateReadRequest(Guid checkSensorRangeRequestId)
        {
            var requests = new List<ReadRequestInfo>();
            // Builds three requests, for ids 7002222, 7002223 and 7002224, all tagged with the
            // same request Guid.
            for (int parameterId = ProcessAlmSts2Id; parameterId <= ProcessAlmSts4Id; parameterId++)
            {
                var readRequest = new ReadRequestInfo(checkSensorRangeRequestId, this.Parameter.GetSpecificParameter(parameterId), 0u, DataAttributeType.Value);
                requests.Add(readRequest);
            }

            return requests;
        }

        private ResultStatus CreateSensorRangeVerificationResult(List<ReadResponseInfo> result)
        {
            var tempStr = DataConvertor.ProcessValue(GetReadResponseInfo(result, ProcessAlmSts2Id).DataValue);
            var parsed2 = int.TryParse(tempStr, out this.processAlmSts2);

            var tempStr2 = DataConvertor.ProcessValue(GetReadResponseInfo(result, ProcessAlmSts3Id).DataValue);
            var parsed3 = int.TryParse(tempStr2, out this.processAlmSts3);

            var tempStr3 = DataConvertor.ProcessValue(GetReadResponseInfo(result, ProcessAlmSts4Id).DataValue);
            var parsed4 = int.TryParse(tempStr3, out this.processAlmSts4);
            // A single value that does not parse makes the whole check NotPerformed, even if the
            // other two read fine.
            if (!(parsed2 && parsed3 && parsed4))
            {
                return ResultStatus.NotPerformed;
            }

            var Result = ResultStatus.NotOK;
            // For example, readings of 0, 0, 0 give OK, while 0, 4, 0 give NotOK.
            if (processAlmSts2 == 0 && processAlmSts3 == 0 && processAlmSts4 == 0)
            {
                Result = ResultStatus.OK;
            }

            return Result;
        }

        private ReadResponseInfo GetReadResponseInfo(List<ReadResponseInfo> list, int rcctParameterId)
        {
            var parameter = this.Parameter.GetSpecificParameter(rcctParameterId);
            // Entries are matched by the ID of the configured parameter, and an entry that carries
            // error info yields null.
            var result = list.Find(r => r.Parameter.ID == parameter.ID);
            if (result.ErrorInfo == null)
            {
                return result;
            }

            return null;
        }
    }
}
