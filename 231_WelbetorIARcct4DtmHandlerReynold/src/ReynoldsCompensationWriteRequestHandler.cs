/*
 * Handles one request type in a chain of handlers. A reynolds compensation write request has its
 * three float values VK0, VK1 and VK2 written to the device in a single write call, and any other
 * request is passed on to the successor handler. The write goes through the adaptor's device data
 * access, and the per-item responses decide the success flag of the reply.
 */
namespace Welbetor.IA.Rcct4.Dtm.Handler.ReynoldsCompensation
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Welbetor.IA.Rcct.Dtm.Message.ReynoldsCompensation.Request;
    using Welbetor.IA.Rcct.Dtm.Message.ReynoldsCompensation.Response;
    using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
    using Welbetor.IA.Dtm.AdvanceFunction.Interface;

    public class ReynoldsCompensationWriteRequestHandler : DtmRequestHandler
    {
        /// <summary>
        /// Returns a write response that reports failure when any item carries error info or any
        /// exception is thrown, and returns null when the request is of another type and no
        /// successor is set.
        /// </summary>
        public override AdvancedFunctionDtmResponseMessage ProcessDtmMessage(AdvancedFunctionDtmRequestMessage requestMessage)
        {
            ReynoldsCompensationWriteResponseMessage reynoldsCompensationWriteResponseMessage = null;
            
            ReynoldsCompensationWriteRequestMessage reynoldsCompensationWriteRequestMessage = requestMessage as ReynoldsCompensationWriteRequestMessage;

            if (reynoldsCompensationWriteRequestMessage == null)
            {
                // Requests of other types are forwarded unchanged, and the successor's response is
                // returned as is.
                if (this.Successor != null)
                {
                    return this.Successor.ProcessDtmMessage(requestMessage);
                }
            }
            else
            {
                if (requestMessage is ReynoldsCompensationWriteRequestMessage)
                {
                    try
                    {
                        // All three write items share this one transaction ID, created fresh for
                        // each request.
                        Guid transactionID = Guid.NewGuid();
                        List<WriteRequestInfo> writeRequestInfoList = new List<WriteRequestInfo>();

                        // Each parameter is looked up by its numeric ID and paired with the
                        // matching VK value wrapped as a FloatValue.
                        WriteRequestInfo writeVK0Info = new WriteRequestInfo(transactionID, this.Parameter.GetSpecificParameter(12001)) { Value = new FloatValue(reynoldsCompensationWriteRequestMessage.VK0) };
                        writeRequestInfoList.Add(writeVK0Info);

                        WriteRequestInfo writeVK1Info = new WriteRequestInfo(transactionID, this.Parameter.GetSpecificParameter(12002)) { Value = new FloatValue(reynoldsCompensationWriteRequestMessage.VK1) };
                        writeRequestInfoList.Add(writeVK1Info);

                        WriteRequestInfo writeVK2Info = new WriteRequestInfo(transactionID, this.Parameter.GetSpecificParameter(12003)) { Value = new FloatValue(reynoldsCompensationWriteRequestMessage.VK2) };
                        writeRequestInfoList.Add(writeVK2Info);

                        // BeginWrite is called with null for its last three arguments and EndWrite
                        // follows at once, so the results are collected before the handler
                        // continues.
                        var result = this.Adaptor.DeviceDataAccess.BeginWrite(writeRequestInfoList, null, null, null);
                        List<TransactionResponseInfo> resArry = this.Adaptor.DeviceDataAccess.EndWrite(result).ToList<TransactionResponseInfo>();

                        // Success is assumed and is cleared only by an item with ErrorInfo, so an
                        // empty response list counts as success.
                        bool isSuccess = true;
                        if (resArry != null && resArry.Count > 0)
                        {
                            foreach (TransactionResponseInfo transactionResponseInfo in resArry)
                            {
                                if (transactionResponseInfo.ErrorInfo != null)
                                {
                                    isSuccess = false;
                                }
                            }
                        }

                        reynoldsCompensationWriteResponseMessage = new ReynoldsCompensationWriteResponseMessage() { IsSuccessed = isSuccess };
                    }
                    catch
                    {
                        // Any exception from the parameter lookup, BeginWrite or EndWrite is
                        // swallowed and reported only as IsSuccessed = false.
                        reynoldsCompensationWriteResponseMessage = new ReynoldsCompensationWriteResponseMessage() { IsSuccessed = false };
                    }
                }
                else
                {
                    reynoldsCompensationWriteResponseMessage = new ReynoldsCompensationWriteResponseMessage() { IsSuccessed = false };
                }
            }

            return reynoldsCompensationWriteResponseMessage;
        }
    }
}
