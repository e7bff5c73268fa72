using System;
using System.Collections.Generic;
using System.Linq;
using Fdt.Datatypes;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Dtm.AdvanceFunction.Interface;
using Welbetor.IA.Rcct.Common;
using Welbetor.IA.Rcct.Common.DataTypes.Download;
using Welbetor.IA.Rcct.Common.DataTypes;
using Welbetor.IA.Rcct.Dtm.Message.Concentration.Request;
using Welbetor.IA.Rcct.Dtm.Message.Concentration.Response;

namespace Welbetor.IA.Rcct4.Dtm.Handler.Concentration
{
    /// <summary>
    /// Read set info request message handler class
    /// </summary>
    public class ReadSetInfoRequestHandler : DtmRequestHandler
    {
        /// <summary>
        /// Process read set info request.
        /// </summary>
        /// <param name="requestMessage">Message request class (AdvancedFunctionDtmRequestMessage)</param>
        /// <returns>Message response</returns>
        public override AdvancedFunctionDtmResponseMessage ProcessDtmMessage(AdvancedFunctionDtmRequestMessage requestMessage)
        {
            // Null is returned when the response is invalid or any step throws.
            ReadSetInfoDtmResponseMessage responseMessage = null;

            // Confirm the request object type
            var readSetInfoRequestMessage = requestMessage as ReadSetInfoDtmRequestMessage;

            // If the type of request is not detected, then pass the request to the successor.
            if (readSetInfoRequestMessage == null)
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

            // Set information list
            List<SetInfoArgs> setInfo = new List<SetInfoArgs>();

            // Create request id for read paramenter/set info
            Guid requestIdForRead = Guid.NewGuid();

            try
            {
                // Create read request
                List<ReadRequestInfo> readRccXBasicRequest = CreateSetInforRequest(requestIdForRead);

                // Async send request to device
                var asyResult = Adaptor.DeviceDataAccess.BeginRead(readRccXBasicRequest, null, null, null);

                // End device operation
                var responseInfos = Adaptor.DeviceDataAccess.EndRead(asyResult).ToList();

                // Get parameter successful
                if (CheckResponseErrorInfoUtility.IsValidResponse(requestIdForRead, responseInfos) && responseInfos != null && responseInfos.Count() > 0)
                {
                    // Convert to list of ReadResponseInfo
                    var readResponseInfoList = responseInfos.Cast<ReadResponseInfo>().ToList();

                    // Convert device values to set information
                    for (int i = 0; i < readResponseInfoList.Count - 1; i++)
                    {
                        setInfo.Add(new SetInfoArgs(i + 1, (readResponseInfoList[i].DataValue as StringValue).Value));
                    }

                    int selectSetNumber = 0;
                    // A response shorter than five entries throws on this index, and the catch
                    // then yields null.
                    if(readResponseInfoList[4] != null)
                    {
                        if (readResponseInfoList[4].DataValue != null)
                        {
                            // The selection stays 0 when the value is absent; a non-EnumValue
                            // value throws on this line.
                            int.TryParse((readResponseInfoList[4].DataValue as EnumValue).Value.Index.ToString(), out selectSetNumber);
                        }
                    }

                    // Create success response
                    responseMessage = new ReadSetInfoDtmResponseMessage(setInfo, selectSetNumber, false, null);
                }
            }
            catch (Exception ex)
            {
                LoggerUtility.Log(ex.Message, ex.StackTrace);
            }

            return responseMessage;
        }

        

        

        /// <summary>
        /// Create read set information/Conc cond select request handler
        /// </summary>
        /// <param name="requestId">Request Id</param>
        /// <returns>List of request information</returns>
        private List<ReadRequestInfo> CreateSetInforRequest(Guid requestId)
        {
            List<ReadRequestInfo> requestList = new List<ReadRequestInfo>();
            // Parameters 9020 to 9023 hold the set names and 9024 holds the selected set; the
            // range bounds are inclusive.
            for (int i = 9020; i <= 9024; i++)
            {
                requestList.Add(new ReadRequestInfo(requestId, Parameter.GetSpecificParameter(i), 0, DataAttributeType.Value));
            }
            return requestList;
        }
    }
}
