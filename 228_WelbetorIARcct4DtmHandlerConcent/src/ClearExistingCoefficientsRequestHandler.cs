/*
 * Answers a clear-coefficients request by building one batch write for the requested set and
 * sending it to the device as a single blocking write. It sits in a chain of handlers: a message
 * of another type goes to the successor, and with no successor an FdtOperationFailedException is
 * thrown. CreateClearRequest builds the batch and tags every entry with one request id, and the
 * response check matches the replies against that id. An invalid reply and an exception both come
 * back as an error response rather than as a throw.
 */
namespace Welbetor.IA.Rcct4.Dtm.Handler.Concentration
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Fdt;
    using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
    using Welbetor.IA.Rcct.Common;
    using Welbetor.IA.Rcct.Common.DataTypes;
    using Welbetor.IA.Rcct.Dtm.Message.Concentration.Request;
    using Welbetor.IA.Rcct.Dtm.Message.Concentration.Response;

    /// <summary>
    /// Handle clear coefficient value request.
    /// </summary>
    public class ClearExistingCoefficientsRequestHandler : DtmRequestHandler
    {
        /// <summary>
        /// Process a clear existing coefficients request.
        /// </summary>
        /// <param name="requestMessage">It is a request message.</param>
        /// <returns>It is a response message.</returns>
        public override AdvancedFunctionDtmResponseMessage ProcessDtmMessage(AdvancedFunctionDtmRequestMessage requestMessage)
        {
            ClearExistingCoefDtmResponseMessage responseMessage = null;
            ClearExistingCoefDtmRequestMessage clearCoefRequestMessage = requestMessage as ClearExistingCoefDtmRequestMessage;

            // Requests of other message types are not handled here; they are passed down the chain
            // unchanged.
            if (clearCoefRequestMessage == null)
            {
                if (this.Successor != null)
                {
                    return this.Successor.ProcessDtmMessage(requestMessage);
                }
                else
                {
                    throw new FdtOperationFailedException("Failed to process request");
                }
            }

            try
            {
                // One fresh id tags every entry in the batch, and IsValidResponse later checks the
                // replies against this same id.
                Guid requestId = System.Guid.NewGuid();
                List<WriteRequestInfo> writeClearRequest = CreateClearRequest(requestId, clearCoefRequestMessage.SetNumber);
                // EndWrite is called right after BeginWrite, so the method blocks until the device
                // has answered the whole batch.
                IAsyncResult result = this.Adaptor.DeviceDataAccess.BeginWrite(writeClearRequest, null, null, null);
                List<TransactionResponseInfo> clearResponse = this.Adaptor.DeviceDataAccess.EndWrite(result).ToList();
                if (CheckResponseErrorInfoUtility.IsValidResponse(requestId, clearResponse))
                {
                    responseMessage = new ClearExistingCoefDtmResponseMessage(null, false);    // No Error Info
                }
                else
                {
                    // An invalid reply sets the error flag with empty error text, unlike the catch
                    // path below, which carries the exception message and stack trace.
                    responseMessage = new ClearExistingCoefDtmResponseMessage(new ErrorInformation(string.Empty, string.Empty), true);
                }
            }
            catch (Exception ex)
            {
                LoggerUtility.Log(ex.Message, ex.StackTrace);
                responseMessage = new ClearExistingCoefDtmResponseMessage(new ErrorInformation(ex.Message, ex.StackTrace), true);
            }

            return responseMessage;
        }

        /// <summary>
        /// Builds the write batch for sets 1 to 4. Each set gets one UInt write of 8 to its own
        /// parameter, then 40 float zeros to a block of consecutive ids. Each block starts 50 ids
        /// after the previous one (13010, 13060, 13110, 13160), so set 3 zeroes 13110 through
        /// 13149. A set number outside 1 to 4 matches no case and yields an empty list.
        /// </summary>
        private List<WriteRequestInfo> CreateClearRequest(Guid requestId, int setNumber)
        {
            List<WriteRequestInfo> clearRequest = new List<WriteRequestInfo>();
            switch (setNumber)
            {
                case 1:
                    clearRequest.Add(new WriteRequestInfo(requestId, this.Parameter.GetSpecificParameter(13001))
                        { Value = new UIntValue(8u) });

                    // Both bounds are inclusive: 13049 - 13010 + 1 = 40 float entries, so the
                    // batch holds 41 writes with the UInt write above.
                    for (int x = 13010; x <= 13049; x++)
                    {
                        clearRequest.Add(new WriteRequestInfo(requestId, this.Parameter.GetSpecificParameter(x))
                            { Value = new FloatValue(0) });
                    }

                    break;
                case 2:
                    clearRequest.Add(new WriteRequestInfo(requestId, this.Parameter.GetSpecificParameter(23002))
                        { Value = new UIntValue(8u) });

                    for (int x = 13060; x <= 13099; x++)
                    {
                        clearRequest.Add(new WriteRequestInfo(requestId, this.Parameter.GetSpecificParameter(x))
                            { Value = new FloatValue(0) });
                    }

                    break;
                case 3:
                    clearRequest.Add(new WriteRequestInfo(requestId, this.Parameter.GetSpecificParameter(33003))
                        { Value = new UIntValue(8u) });

                    for (int x = 13110; x <= 13149; x++)
                    {
                        clearRequest.Add(new WriteRequestInfo(requestId, this.Parameter.GetSpecificParameter(x))
                            { Value = new FloatValue(0) });
                    }

                    break;
                case 4:
                    clearRequest.Add(new WriteRequestInfo(requestId, this.Parameter.GetSpecificParameter(43004))
                        { Value = new UIntValue(8u) });

                    for (int x = 13160; x <= 13199; x++)
                    {
                        clearRequest.Add(new WriteRequestInfo(requestId, this.Parameter.GetSpecificParameter(x))
                            { Value = new FloatValue(0) });
                    }

                    break;
            }

            return clearRequest;
        }
    }
}
