/*
 * Writes a retry count from a WriteTuHCRetryNumber request to device parameter 7002261 as an
 * unsigned integer and reports success; other request types go to the successor, or raise
 * FdtOperationFailedException when there is none. The write is a blocking BeginWrite/EndWrite pair
 * on the adaptor's device data access, and the shared CheckResponseErrorInfo judges the responses.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Welbetor.IA.Rcct.Dtm.Message.Verification.Request;
using Welbetor.IA.Rcct.Dtm.Message.Verification.Response;
using Fdt.Dtm.DataAccess;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Dtm.AdvanceFunction.Interface;
using Welbetor.IA.Rcct.Common;

namespace Welbetor.IA.Rcct4.Dtm.Handler.Verification
{
    /// <summary>
    /// The handler for <see cref="WriteTuHCRetryNumberRequestMessage"/>.
    /// </summary>
    public sealed class WriteTuHCRetryNumberRequestHandler : DtmRequestHandler
    {
        /// <summary>
        /// Process the request message.
        /// </summary>
        /// <param name="requestMessage">The request message.</param>
        /// <returns>The response message.</returns>
        /// <exception cref="FdtOperationFailedException">Failed to processthe request.</exception>
        public override AdvancedFunctionDtmResponseMessage ProcessDtmMessage(AdvancedFunctionDtmRequestMessage requestMessage)
        {
            WriteTuHCRetryNumberRequestMessage request = requestMessage as WriteTuHCRetryNumberRequestMessage;
            WriteTuHCRetryNumberResponseMessage response = null;

            if (request == null)
            {
                if (Successor == null)
                {
                    throw new Fdt.FdtOperationFailedException("Failed to process request");
                }

                return Successor.ProcessDtmMessage(requestMessage);
            }

            bool hasError = false;
            bool hasCommunicationError = false;

            try
            {
                var writeRequestId = Guid.NewGuid();
                var requests = CreateWriteRequest(writeRequestId, request.TuHCRetryNumber);
                IAsyncResult asyncResult = Adaptor.DeviceDataAccess.BeginWrite(requests, null, null, null);

                var responses = Adaptor.DeviceDataAccess.EndWrite(asyncResult).ToList();
                // hasCommunicationError comes straight from the out argument. An exception leaves
                // it false but sets hasError in the catch.
                hasError = !ResponseExtentsions.CheckResponseErrorInfo(responses, out hasCommunicationError);
            }
            catch (Exception ex)
            {
                LoggerUtility.Log(ex.Message, ex.StackTrace);
                hasError = true;
            }

            // Success needs both flags clear. For example, a CommunicationError response sets both
            // flags and an exception sets hasError, so either gives IsSuccessed false.
            response = new WriteTuHCRetryNumberResponseMessage()
            {
                IsSuccessed = !hasError && !hasCommunicationError,
            };

            return response;
        }

        /// <summary>
        /// Builds a one-entry list that carries the given request id and wraps the count in a
        /// UIntValue.
        /// </summary>
        private List<WriteRequestInfo> CreateWriteRequest(Guid writeRequestId, uint retryNumber)
        {
            var requests = new List<WriteRequestInfo>();
            var value = new UIntValue(retryNumber);
            requests.Add(new WriteRequestInfo(writeRequestId, Parameter.GetSpecificParameter(7002261))
            {
                Value = value
            });

           
            return requests;
        }
    }
}
