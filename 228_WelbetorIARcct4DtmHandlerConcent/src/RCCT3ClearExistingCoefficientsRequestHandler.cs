/*
 * Answers a clear-coefficients request by stepping through eight entries of an enumerated selector
 * parameter and zeroing a fixed block of five float parameters after each selection. Each step
 * makes two blocking writes, selection then clear, and the selection write completes before the
 * clear is sent. The first failed write ends the loop and turns the response into an error. An
 * exception yields an error that carries its message and stack trace. Messages of other types go
 * to the successor handler, or raise FdtOperationFailedException when there is none.
 */
namespace Welbetor.IA.Rcct4.Dtm.Handler.Concentration
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Fdt;
    using Fdt.Datatypes;
    using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
    using Welbetor.IA.Rcct.Common;
    using Welbetor.IA.Rcct.Common.DataTypes;
    using Welbetor.IA.Rcct.Dtm.Message.Concentration.Request;
    using Welbetor.IA.Rcct.Dtm.Message.Concentration.Response;

    /// <summary>
    /// Handle clear coefficient value request.
    /// </summary>
    public class RCCT3ClearExistingCoefficientsRequestHandler : DtmRequestHandler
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
                Boolean error = false;
                // One id is shared by all sixteen writes (eight selections and eight clears), and
                // every response check compares against it.
                Guid requestId = System.Guid.NewGuid();
                #region Clear coefficient values
                // x runs from 0 to 7, and the enum entry gets index x and label x + 1; the third
                // pass, for example, selects index 2 labelled "3".
                for (uint x = 0; x < 8; x++)
                {
                    List<WriteRequestInfo> writeClearRequest = new List<WriteRequestInfo>();
                    writeClearRequest.Add(new WriteRequestInfo(requestId, this.Parameter.GetSpecificParameter(13009))
                    {
                        Value = new EnumValue(new EnumEntry(x, (x + 1).ToString()))
                    });
                    IAsyncResult initResult = this.Adaptor.DeviceDataAccess.BeginWrite(writeClearRequest, null, null, null);
                    // A failed selection stops the loop before the clear, as a failed clear does.
                    List<TransactionResponseInfo> initResponse = this.Adaptor.DeviceDataAccess.EndWrite(initResult).ToList();                    
                    // A null or empty reply is not validated and counts as success; only a
                    // non-empty reply that fails validation sets the error.
                    if (initResponse != null && initResponse.Count > 0 && !CheckResponseErrorInfoUtility.IsValidResponse(requestId, initResponse))
                    {
                        error = true;
                        break;
                    }

                    List<WriteRequestInfo> clearRequest = this.CreateClearRequest(requestId);
                    IAsyncResult result = this.Adaptor.DeviceDataAccess.BeginWrite(clearRequest, null, null, null);
                    List<TransactionResponseInfo> clearResponse = this.Adaptor.DeviceDataAccess.EndWrite(result).ToList();                    
                    // The clear reply follows the same rule, so an empty reply lets the loop move
                    // on to the next selection.
                    if (clearResponse != null && clearResponse.Count > 0 && !CheckResponseErrorInfoUtility.IsValidResponse(requestId, clearResponse))
                    {
                        error = true;
                        break;
                    }
                }
                #endregion

                // The error response carries empty error text, because this path has no exception
                // message to report.
                if (!error)
                    responseMessage = new ClearExistingCoefDtmResponseMessage(null, false);    // No Error Info
                else
                    responseMessage = new ClearExistingCoefDtmResponseMessage(new ErrorInformation(string.Empty, string.Empty), true);
            }
            catch (Exception ex)
            {
                LoggerUtility.Log(ex.Message, ex.StackTrace);
                responseMessage = new ClearExistingCoefDtmResponseMessage(new ErrorInformation(ex.Message, ex.StackTrace), true);
            }

            return responseMessage;
        }

        /// <summary>
        /// Creates a request to clear Coefficients.
        /// </summary>
        /// <param name="requestId">request Identifier</param>
        /// <returns>return a list of write request info.</returns>
        private List<WriteRequestInfo> CreateClearRequest(Guid requestId)
        {
            List<WriteRequestInfo> clearRequest = new List<WriteRequestInfo>();
            // Writes zero to the five parameters 13010 to 13014 inclusive; a new list with the
            // same contents is built on every pass of the loop above.
            for (int x = 13010; x <= 13014; x++)
            {
                clearRequest.Add(new WriteRequestInfo(requestId, this.Parameter.GetSpecificParameter(x))
                {
                    Value = new FloatValue(0)
                });
            }

            return clearRequest;
        }
    }
}
