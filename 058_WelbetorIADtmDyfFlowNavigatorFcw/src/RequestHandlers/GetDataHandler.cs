/*
 * Reads the current value of each parameter named in a dataset request and returns them as FCW
 * parameters, as one link in a chain of handlers. Any other message type is passed unchanged to
 * the successor, or yields null at the end of the chain. The read goes through the instance data
 * access as one batch: BeginRead starts it and EndRead waits for it. DataConverter converts each
 * device value before it is wrapped in the response.
 */
using System.Collections.Generic;
using Welbetor.IA.Dtm.AdvanceFunction.Interface;
using Welbetor.IA.Dyf.Fcw.Calculations.Datatypes.Parameter;
using Welbetor.IA.Dyf.Fcw.Common.Utility;
using Welbetor.IA.Dyf.Fcw.Datatypes.Messages;
using System;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Parameter = Welbetor.IA.Dyf.Fcw.Calculations.Datatypes.Parameter.Parameter;

namespace Welbetor.IA.Dtm.Dyf.FlowNavigator.Fcw.FF.RequestHandlers
{
    public class GetDataHandler : RequestHandler
    {
        public GetDataHandler(IFunctionAdaptor functionAdaptor) : base(functionAdaptor)
        {

        }

        /// <summary>
        /// Returns null both when no handler in the chain takes the message and when the read
        /// yields no results.
        /// </summary>
        public override FcwResponseMessage ProcessDtmMessage(FcwRequestMessage requestMessage)
        {
            GetDataFromDatasetRequestMessage requestParam = requestMessage as GetDataFromDatasetRequestMessage;
            if (requestParam == null)
            {
                if (Successor != null)
                {
                    return Successor.ProcessDtmMessage(requestMessage);
                }

                return null;
            }

            List<ReadRequestInfo> readRequests = new List<ReadRequestInfo>();

            foreach (Parameter parameter in requestParam.Parameters)
            {
                // Each request gets a fresh Guid and reads only the Value attribute; every
                // parameter gets the same empty string and 0.
                readRequests.Add(new ReadRequestInfo(Guid.NewGuid(), new Dtm.AdvanceFunction.DataTypes.Parameter(
                                                                                            parameter.VarName, string.Empty), 0,
                                                                                            Dtm.AdvanceFunction.DataTypes.DataAttributeType.Value));
            }

            IDataAccess instDataAccess = this.functionAdaptor.InstanceDataAccess as IDataAccess;
            IAsyncResult instAsyncResult = instDataAccess.BeginRead(readRequests, 
                null,
                null, 
                null);

            List<TransactionResponseInfo> respInfos = null;
            try
            {
                // EndRead blocks until the batch completes. An exception, or a result that is not
                // a List of TransactionResponseInfo, leaves respInfos null.
                respInfos = instDataAccess.EndRead(instAsyncResult) as List<TransactionResponseInfo>;
            }
            catch (Exception)
            {
            }

            if (respInfos == null || respInfos.Count < 1)
            {
                return null;
            }

            List<Parameter> responseParams = new List<Parameter>(); 
            foreach (TransactionResponseInfo info in respInfos)
            {
                ReadResponseInfo readResponse = info as ReadResponseInfo;
                if (readResponse == null)
                {
                    // A null placeholder keeps one entry per response, so the list length always
                    // matches the number of results.
                    responseParams.Add(null);
                    continue;
                }

                ParameterDataValue fcwValue = DataConverter.ConvertToFcwData(readResponse.DataValue);

                responseParams.Add(
                    new Parameter(info.Parameter.ID, fcwValue));
            }

            return new GetDataFromDatasetResponseMessage(responseParams);
        }
    }
}
