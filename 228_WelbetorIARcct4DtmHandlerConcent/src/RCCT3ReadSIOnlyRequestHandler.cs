/*
 * Answers a request for whether SI units are selected by reading one enumerated device parameter
 * and mapping its index to a flag. Other message types go to the successor, or raise
 * FdtOperationFailedException when there is no successor. The read is blocking, and a failed
 * validation, a reply with another id, or an exception leaves the result null.
 */
namespace Welbetor.IA.Rcct4.Dtm.Handler.Concentration
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Fdt;
    using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
    using Welbetor.IA.Rcct.Common;
    using Welbetor.IA.Rcct.Dtm.Message.Concentration.Request;
    using Welbetor.IA.Rcct.Dtm.Message.Concentration.Response;

    /// <summary>
    /// Handling check SI check box request.
    /// </summary>
    public sealed class RCCT3ReadSIOnlyRequestHandler : DtmRequestHandler
    {
        /// <summary>
        /// Process read SI Check request message.
        /// </summary>
        /// <param name="requestMessage">It is a request message.</param>
        /// <returns>It is a response message.</returns>
        public override AdvancedFunctionDtmResponseMessage ProcessDtmMessage(AdvancedFunctionDtmRequestMessage requestMessage)
        {
            ReadSIOnlyDtmResponseMessage response = null;
            ReadSIOnlyDtmRequestMessage readSiRequest = requestMessage as ReadSIOnlyDtmRequestMessage;
            if (readSiRequest == null)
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
            List<ReadRequestInfo> readSIUnitRequestInfo = new List<ReadRequestInfo>();
            try
            {
                // Parameter 9001 is read once, using its value attribute, and the read is tagged
                // with the fresh request id.
                readSIUnitRequestInfo.Add(new ReadRequestInfo(requestId, this.Parameter.GetSpecificParameter(9001), 0, DataAttributeType.Value));
                IAsyncResult result = this.Adaptor.DeviceDataAccess.BeginRead(readSIUnitRequestInfo, null, null, null);
                List<TransactionResponseInfo> responseSIInfo = this.Adaptor.DeviceDataAccess.EndRead(result).ToList();
                if (CheckResponseErrorInfoUtility.IsValidResponse(requestId, responseSIInfo) && responseSIInfo != null && responseSIInfo.Count() > 0)
                {
                    // Every reply with the matching id overwrites response, so if several replies
                    // match, the last one decides.
                    responseSIInfo.ForEach(result1 =>
                    {
                        ReadResponseInfo responseMessage = result1 as ReadResponseInfo;
                        if (responseMessage != null)
                        {
                            if (responseMessage.ID == requestId)
                            {
                                // Index 0 maps to false and any other index maps to true, so index
                                // 1 gives true. A payload that is not an EnumValue throws here,
                                // and the catch leaves the result null.
                                bool siUnitSelected = ((responseMessage.DataValue as EnumValue).Value.Index == 0 ? false : true);
                                response = new ReadSIOnlyDtmResponseMessage(siUnitSelected, false, null);
                            }
                        }
                    });
                }
            }
            catch (Exception ex)
            {
                // Exceptions are only logged; no error response is built, and the method returns
                // null.
                LoggerUtility.Log(ex.Message, ex.StackTrace);
            }

            return response;
        }
    }
}
