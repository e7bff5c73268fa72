/*
 * Answers a ReadCoefficientDtmRequestMessage by reading one float coefficient for the requested
 * set and reporting whether it holds a usable value; other message types go to the successor.
 * GetReadRequestInfo picks the parameter for sets 1 to 4, a single BeginRead/EndRead pair fetches
 * it, and the first response decides isValue. Device errors, a mismatched ID and exceptions all
 * leave the response null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Dtm.AdvanceFunction.Interface;
using Welbetor.IA.Rcct.Common;
using Welbetor.IA.Rcct.Dtm.Message.Concentration.Request;
using Welbetor.IA.Rcct.Dtm.Message.Concentration.Response;

namespace Welbetor.IA.Rcct4.Dtm.Handler.Concentration
{
    /// <summary>
    /// Read concentration coefficient request message handler class
    /// </summary>
    public sealed class ReadStandardCoefficientRequestHandler : DtmRequestHandler
    {
        /// <summary>
        /// Process read concentration coefficient request.
        /// </summary>
        /// <param name="requestMessage">Message request class (AdvancedFunctionDtmRequestMessage)</param>
        /// <returns>Message response</returns>
        public override AdvancedFunctionDtmResponseMessage ProcessDtmMessage(AdvancedFunctionDtmRequestMessage requestMessage)
        {
            ReadCoefficientDtmResponseMessage responseMessage = null;

            // Confirm the request object type
            var readConcCoefficientRequestMessage = requestMessage as ReadCoefficientDtmRequestMessage;

            // If the type of request is not detected, then pass the request to the successor.
            if (readConcCoefficientRequestMessage == null)
            {
                if (Successor == null)
                {
                    throw new Fdt.FdtOperationFailedException("Failed to process request");
                }
                else
                {
                    return Successor.ProcessDtmMessage(requestMessage);
                }
            }



            // Create request id for Read paramenter.
            Guid requestIdForRead = Guid.NewGuid();

            try
            {
                List<ReadRequestInfo> requestInforList = GetReadRequestInfo(readConcCoefficientRequestMessage.SetNumber, requestIdForRead);

                var asynResult = Adaptor.DeviceDataAccess.BeginRead(requestInforList, null, null, null);
                var responses = Adaptor.DeviceDataAccess.EndRead(asynResult).ToList();

                // When validation fails, the handler returns null rather than an error message.
                if (CheckResponseErrorInfoUtility.IsValidResponse(requestIdForRead, responses) && responses != null && responses.Count() > 0)
                {
                    // Cast throws InvalidCastException if any element is not a ReadResponseInfo;
                    // the catch then logs it and null is returned.
                    var readResponses = responses.Cast<ReadResponseInfo>().ToList();
                    if (readResponses != null && 0 < readResponses.Count && readResponses[0].ID == requestIdForRead)
                    {
                        bool isValue = false;

                        // A DataValue that is not a FloatValue gives null here, and the Value
                        // access throws, ending in the catch.
                        float writeFloatValueResult = ((readResponses[0].DataValue as FloatValue).Value);

                        // The NaN test is needed because NaN != 0 is true. A value of 1.5 gives
                        // isValue true, while 0 or NaN gives false; both cases still produce a
                        // non-error response.
                        if (!float.IsNaN(writeFloatValueResult) && writeFloatValueResult != 0)
                        {
                            isValue = true;
                        }

                        responseMessage = new ReadCoefficientDtmResponseMessage(isValue, false, null);
                    }
                }
            }
            catch (Exception ex)
            {
                LoggerUtility.Log(ex.Message, ex.StackTrace);
            }

            return responseMessage;
        }

        /// <summary>
        /// Generates the read request information.
        /// </summary>
        /// <param name="setNumber">Concentration coefficient set number.</param>
        /// <param name="requestId">RequestId.</param>
        /// <returns>Read request inforamtions.</returns>
        private List<ReadRequestInfo> GetReadRequestInfo(int setNumber, Guid requestId)
        {
            List<ReadRequestInfo> requestList = new List<ReadRequestInfo>();
            // Only sets 1 to 4 map to a parameter; any other set number leaves the list empty and
            // the read is sent with no requests.
            switch (setNumber)
            {
                case 1:
                    requestList.Add(new ReadRequestInfo(requestId, Parameter.GetSpecificParameter(2002), 0, DataAttributeType.Value));
                    break;
                case 2:
                    requestList.Add(new ReadRequestInfo(requestId, Parameter.GetSpecificParameter(2012), 0, DataAttributeType.Value));
                    break;
                case 3:
                    requestList.Add(new ReadRequestInfo(requestId, Parameter.GetSpecificParameter(2032), 0, DataAttributeType.Value));
                    break;
                case 4:
                    requestList.Add(new ReadRequestInfo(requestId, Parameter.GetSpecificParameter(2042), 0, DataAttributeType.Value));
                    break;
            }
            return requestList;
        }
    }
}
