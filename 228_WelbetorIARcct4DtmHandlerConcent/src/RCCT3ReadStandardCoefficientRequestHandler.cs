/*
 * Reports whether the device holds a usable standard coefficient by reading the EDFKO parameter
 * and testing its float value. Other request types go to the successor, or raise
 * FdtOperationFailedException when there is none. The single read entry and its response share a
 * fresh request id, and the result flag is true only for a value that is neither NaN nor zero. An
 * invalid response, a mismatched id or an exception leaves the response null, and exceptions are
 * logged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Fdt;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Rcct.Common;
using Welbetor.IA.Rcct.Common.DataTypes;
using Welbetor.IA.Rcct.Dtm.Message.Concentration.Request;
using Welbetor.IA.Rcct.Dtm.Message.Concentration.Response;
using Welbetor.IA.Rcct4.Dtm.Parameters;

namespace Welbetor.IA.Rcct4.Dtm.Handler.Concentration
{
    public sealed class RCCT3ReadStandardCoefficientRequestHandler: DtmRequestHandler
    {
        public override AdvancedFunctionDtmResponseMessage ProcessDtmMessage(AdvancedFunctionDtmRequestMessage requestMessage)
        {
            ReadCoefficientDtmResponseMessage response = null;
            var message = requestMessage as ReadCoefficientDtmRequestMessage;

            if (message == null)
            {
                if (Successor != null)
                {
                    return Successor.ProcessDtmMessage(requestMessage);
                }
                throw new FdtOperationFailedException("Failed to process request");
            }

            Guid requestId = Guid.NewGuid();

            try
            {
                var requestInfo = GetReadRequestInfo(message.SetNumber, requestId);
                var asyncResult = Adaptor.DeviceDataAccess.BeginRead(requestInfo, null, null, null);
                var responses = Adaptor.DeviceDataAccess.EndRead(asyncResult).ToList();

                if (CheckResponseErrorInfoUtility.IsValidResponse(requestId, responses) && responses != null && responses.Count() > 0)
                {
                    // Cast throws InvalidCastException if any entry is not a ReadResponseInfo, and
                    // that path ends in the catch with the response still null.
                    var readResponse = responses.Cast<ReadResponseInfo>().ToList();
                    if (readResponse != null && readResponse.Count > 0 && (readResponse[0] as TransactionResponseInfo).ID == requestId)
                    {
                        float edFactor = ((DataValue<float>)((ReadResponseInfo)readResponse[0]).DataValue).Value;
                        // Example: 0.0 or NaN gives a false flag and 1.25 gives true; negative
                        // values also count as set.
                        if (!(float.IsNaN(edFactor) || edFactor == 0))
                        {
                            response = new ReadCoefficientDtmResponseMessage(true, false, null);
                        }
                        else
                        {
                            response = new ReadCoefficientDtmResponseMessage(false, false, null);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                LoggerUtility.Log(e.Message, e.StackTrace);
            }
            return response;
        }

        /// <summary>
        /// Returns a one-entry list, matching the handler's use of only element 0 of the response.
        /// </summary>
        private List<ReadRequestInfo> GetReadRequestInfo(int setNumber, Guid requestId)
        {
            return new List<ReadRequestInfo>() { 
                new ReadRequestInfo(requestId, Parameter.GetSpecificParameter(DD4Parameter.EDFKO))
            };
        }
    }
}
