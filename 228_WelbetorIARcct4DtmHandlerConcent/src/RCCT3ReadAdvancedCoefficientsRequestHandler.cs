/*
 * Answers a read-coefficients request with a flag saying whether one device coefficient holds a
 * usable value. GetReadRequestInfo builds a single blocking read of a fixed parameter, and the
 * returned float counts as set when it is neither NaN nor zero. A failed validation, a reply with
 * another id, or an exception leaves the response null, and the method returns it that way. Other
 * message types go to the successor handler, or raise FdtOperationFailedException when there is
 * none.
 */
#region using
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
    #endregion

    /// <summary>
    /// Handle read advanced coefficients request
    /// </summary>
    public class RCCT3ReadAdvancedCoefficientsRequestHandler : DtmRequestHandler
    {
        /// <summary>
        /// Process read coefficients request.
        /// </summary>
        /// <param name="requestMessage">It is a request message.</param>
        /// <returns>It is a response message.</returns>
        public override AdvancedFunctionDtmResponseMessage ProcessDtmMessage(AdvancedFunctionDtmRequestMessage requestMessage)
        {
            ReadCoefficientDtmResponseMessage responseMessage = null;
            ReadCoefficientDtmRequestMessage readCoefRequestMessage = requestMessage as ReadCoefficientDtmRequestMessage;

            if (readCoefRequestMessage == null)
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

            Guid requestId = System.Guid.NewGuid();

            try
            {
                List<ReadRequestInfo> readRequestMessage = this.GetReadRequestInfo(readCoefRequestMessage.SetNumber, requestId);
                // EndRead is called straight after BeginRead, so the read blocks until the device
                // replies.
                IAsyncResult result = this.Adaptor.DeviceDataAccess.BeginRead(readRequestMessage, null, null, null);
                List<TransactionResponseInfo> response = this.Adaptor.DeviceDataAccess.EndRead(result).ToList();
                if (CheckResponseErrorInfoUtility.IsValidResponse(requestId, response) && response != null && response.Count() > 0)
                {
                    // Cast throws InvalidCastException if any reply is not a ReadResponseInfo;
                    // that exception lands in the catch and the method returns null.
                    List<ReadResponseInfo> transactionResponse = response.Cast<ReadResponseInfo>().ToList();
                    if (transactionResponse != null && transactionResponse.Count > 0 && transactionResponse[0].ID == requestId)
                    {
                        // If the payload is not a FloatValue, the as-cast gives null and the Value
                        // access throws, which also ends in the catch with a null result.
                        float responseMessageData = ((transactionResponse[0].DataValue as FloatValue).Value);
                        // A value of 0.75, for example, gives true, while 0 or NaN gives false;
                        // both count as successful reads with no error info.
                        if (float.IsNaN(responseMessageData) == false && responseMessageData != 0)
                        {
                            //// True in DD for auto detected values
                            responseMessage = new ReadCoefficientDtmResponseMessage(true, false, null);
                        }
                        else
                        {
                            responseMessage = new ReadCoefficientDtmResponseMessage(false, false, null);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions are only logged here, and no error response is built, so the caller
                // receives null.
                LoggerUtility.Log(ex.Message, ex.StackTrace);
            }

            return responseMessage;
        }

        /// <summary>
        /// Read the coefficients on the set number based on the instanceID
        /// </summary>
        /// <param name="setNumber">set number of the coefficients</param>
        /// <param name="requestId">transaction ID</param>
        /// <returns>list of read request</returns>
        private List<ReadRequestInfo> GetReadRequestInfo(int setNumber, Guid requestId)
        {
            List<ReadRequestInfo> readRequest = new List<ReadRequestInfo>
            {
                new ReadRequestInfo(requestId, this.Parameter.GetSpecificParameter(13011), 0, DataAttributeType.Value)
            };

            return readRequest;
        }
    }
}
