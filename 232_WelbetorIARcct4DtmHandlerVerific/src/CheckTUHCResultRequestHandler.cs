/*
 * Answers a CheckTuhcResult request by reading enumerated device parameter 7002033 through the
 * adaptor's device data access and returning its enum index; other request types are passed down
 * the handler chain. A missing or mismatched response gives index 0 with the error flag set. An
 * exception gives the same, plus the message and stack trace.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Welbetor.IA.Rcct.Dtm.Message.Verification.Request;
using Welbetor.IA.Rcct.Dtm.Message.Verification.Response;
using Fdt.Dtm.DataAccess;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Rcct.Common;
using Welbetor.IA.Dtm.AdvanceFunction.Interface;
using Fdt.Datatypes;

namespace Welbetor.IA.Rcct4.Dtm.Handler.Verification
{
    public class CheckTuhcResultRequestHandler : DtmRequestHandler
    {
        public override AdvancedFunctionDtmResponseMessage ProcessDtmMessage(AdvancedFunctionDtmRequestMessage requestMessage)
        {
            CheckTuhcResultDtmResponseMessage response = null;
            CheckTuhcResultDtmRequestMessage request = requestMessage as CheckTuhcResultDtmRequestMessage;
            // When the message is not this handler's type and there is no successor, the method
            // falls through and returns null.
            if (request == null)
            {
                if (Successor != null)
                {
                    return Successor.ProcessDtmMessage(requestMessage);
                }
            }
            else
            {
                try
                {
                    //Read the parameter value
                var readRequestId = Guid.NewGuid();
                var requests = new List<ReadRequestInfo>();

                var request1 = new ReadRequestInfo(readRequestId, Parameter.GetSpecificParameter(7002033), 0,DataAttributeType.Value);
                requests.Add(request1);
               
                // BeginRead followed at once by EndRead blocks this thread until the read
                // completes.
                IAsyncResult asyncResult = Adaptor.DeviceDataAccess.BeginRead(requests, null, null, null);
                var responses = Adaptor.DeviceDataAccess.EndRead(asyncResult).ToList();
                if (responses != null && responses.Count > 0)
                {
                    var readResponse = (ReadResponseInfo)responses[0];
                    // The ID check ties the first response to this read. A null or mismatched
                    // first entry is reported as a communication error with index 0.
                    if (readResponse != null && readResponse.ID == readRequestId)
                    {
                        // If the value is not an EnumValue, the as-cast yields null and the
                        // dereference throws, and the catch below turns that into an error
                        // response.
                        var enumValue = (readResponse.DataValue as EnumValue).Value;
                        response = new CheckTuhcResultDtmResponseMessage(int.Parse(enumValue.Index.ToString()),false);
                    }
                    else
                    {
                        response = new CheckTuhcResultDtmResponseMessage(0, true); //Communication Error
                    }


                }
                else
                    response = new CheckTuhcResultDtmResponseMessage(0,true); //Communication Error
                }
                catch (Exception ex)
                {
                    LoggerUtility.Log(ex.Message, ex.StackTrace);
                    response = new CheckTuhcResultDtmResponseMessage(0, true, new Welbetor.IA.Rcct.Common.DataTypes.ErrorInformation(ex.Message, ex.StackTrace));
                }

            }

            return response;
        }

    }
}
