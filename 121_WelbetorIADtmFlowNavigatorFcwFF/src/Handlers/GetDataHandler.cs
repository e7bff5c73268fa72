/*
 * Answers a get-data-from-dataset request by reading each named parameter through the adaptor's
 * instance data access and turning the read values into FCW parameters. Any other request type is
 * passed to the successor handler in the chain. The read is started with BeginRead and then waited
 * on at once with EndRead, so the call blocks until results arrive.
 */
using System;
using System.Collections.Generic;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Dtm.AdvanceFunction.Interface;
using Welbetor.IA.Fcw.Common.Utility;
using Welbetor.IA.Fcw.Datatypes.Messages;
using Welbetor.IA.Fcw.Resource;

namespace Welbetor.IA.Dtm.FlowNavigator.Fcw.FF.Handlers
{
    public class GetDataHandler : RequestHandler
    {
        #region Constructor
        public GetDataHandler(IFunctionAdaptor functionAdaptor) : base(functionAdaptor) { }
        #endregion

        #region Methods
        public override FcwResponseMessage ProcessDtmMessage(FcwRequestMessage requestMessage)
        {
            var message = requestMessage as GetDataFromDatasetRequestMessage;
            // Not this handler's message: forward it down the chain, or return null when this is
            // the last handler.
            if (message == null)
            {
                if (Successor != null) return Successor.ProcessDtmMessage(requestMessage);
                return null;
            }

            if (message.Parameters == null) return null;

            var readRequestInfoList = new List<ReadRequestInfo>();

            foreach (var item in message.Parameters)
            {
                if (item == null) continue;
                // Null items are skipped, so the read list can be shorter than Parameters. Each
                // read gets a new Guid and asks for the variable's Value attribute.
                readRequestInfoList.Add(new ReadRequestInfo(Guid.NewGuid(), new Welbetor.IA.Dtm.AdvanceFunction.DataTypes.Parameter(item.VarName, ""), 0, DataAttributeType.Value));
            }

            var asyncResult = this.functionAdaptor.InstanceDataAccess.BeginRead(readRequestInfoList, null, null, null);
            {
                List<TransactionResponseInfo> responseInfoList = null;
                try
                {
                    // An exception from EndRead leaves responseInfoList null, which ends in a null
                    // response below.
                    responseInfoList = this.functionAdaptor.InstanceDataAccess.EndRead(asyncResult) as List<TransactionResponseInfo>;
                }
                catch (Exception)
                {
                }

                if (responseInfoList == null)
                {
                    return null;
                }

                var fcwDataList = new List<Welbetor.IA.Fcw.Calculations.Datatypes.Parameter.Parameter>();
                foreach (var responseInfo in responseInfoList)
                {
                    ReadResponseInfo readResponseInfo = responseInfo as ReadResponseInfo;
                    Welbetor.IA.Fcw.Calculations.Datatypes.Parameter.Parameter fcwData = null;
                    // A response that is not a ReadResponseInfo, or has no parameter or value,
                    // still adds a null entry. The output therefore keeps one slot per response,
                    // in order.
                    if (readResponseInfo != null && readResponseInfo.Parameter != null && readResponseInfo.DataValue != null)
                    {

                        var fcwDataValue = DataConverter.ConvertToFcwData(readResponseInfo.DataValue);
                        
                        fcwData = new Welbetor.IA.Fcw.Calculations.Datatypes.Parameter.Parameter(readResponseInfo.Parameter.ID, fcwDataValue);                        
                    }
                    fcwDataList.Add(fcwData);
                }
                return new GetDataFromDatasetResponseMessage(fcwDataList);
            }
        }
        #endregion

    }
}
