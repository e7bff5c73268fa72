/*
 * Handles save-to-dataset requests as one link in a chain of handlers, and passes any other
 * request type on to its successor. For a save request, each parameter becomes a write request
 * with its own Guid and a converted value. All of the writes go through the function adaptor's
 * instance data access in a single BeginWrite/EndWrite pair. A response message is produced only
 * when every write reports no error; otherwise null is returned.
 */
using Welbetor.IA.Dtm.AdvanceFunction.Interface;
using Welbetor.IA.Dtm.Dyf.FlowNavigator.Fcw.FF.RequestHandlers;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using System.Collections.Generic;
using System.Linq;
using Welbetor.IA.Dyf.Fcw.Datatypes.Messages;
using System;
using Welbetor.IA.Dyf.Fcw.Common.Utility;
using Welbetor.IA.Dyf.Fcw.Common;
using Welbetor.IA.Dyf.Fcw.Datatypes;
using Welbetor.IA.Dyf.Fcw.Calculations.Datatypes.Parameter;

namespace Welbetor.IA.Dtm.Dyf.FlowNavigator.Fcw.FF.RequestHandlers
{
    /// <summary>
    /// Save data handler class
    /// </summary>
    public class SaveDataHandler : RequestHandler
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="functionAdaptor"></param>
        public SaveDataHandler(IFunctionAdaptor functionAdaptor)
            : base(functionAdaptor)
        {
        }

        /// <summary>
        /// Process dtm message
        /// </summary>
        /// <param name="requestMessage"></param>
        /// <returns></returns>
        public override FcwResponseMessage ProcessDtmMessage(FcwRequestMessage requestMessage)
        {
            // The cast gives null for every other message type, and that null is what routes the
            // message onward.
            SaveDataToDatasetRequestMessage req = requestMessage as SaveDataToDatasetRequestMessage;
            if (req == null)
            {
                // With no successor set, this returns null, so a message no handler claims ends
                // with no response.
                return Successor?.ProcessDtmMessage(requestMessage);
            }

            FcwResponseMessage resp = null;

            if (req != null)
            {
                // One write request per parameter, in parameter order; an empty parameter list
                // gives zero requests.
                List<WriteRequestInfo> writeRequestInfos = new List<WriteRequestInfo>();
                foreach (var parameter in req.Parameters)
                {
                    writeRequestInfos.Add(GetWriteRequestInfo(parameter));
                }

                // EndWrite is called straight after BeginWrite with the same result, and no
                // callback or state object is passed.
                IAsyncResult asyncResult = functionAdaptor.InstanceDataAccess.BeginWrite(writeRequestInfos, null, null, null);
                // If EndWrite returns anything other than a List<TransactionResponseInfo>, the
                // pattern fails and resp stays null.
                if (functionAdaptor.InstanceDataAccess.EndWrite(asyncResult) is List<TransactionResponseInfo> transResponses)
                {
                    // The save gets its response only when every write came back without an
                    // error; otherwise it stays null, which the caller takes for a failed save.
                    int successResponse = transResponses.Count(r => r != null && r.ErrorInfo == null);
                    int request = writeRequestInfos.Count;
                    // For example, 3 parameters with 2 error-free responses gives 2 != 3, so the
                    // result is null; with zero parameters, 0 == 0 yields a response whenever a
                    // list comes back.
                    if (successResponse == request)
                    {
                        resp = new SaveDataToDatasetResponseMessage();
                    }
                }

            }

            return resp;
        }

        private WriteRequestInfo GetWriteRequestInfo(Welbetor.IA.Dyf.Fcw.Calculations.Datatypes.Parameter.Parameter param)
        {
            // The parameter is built from the variable name and an empty string, and its value is
            // converted with DataConverter.ConvertToFdtData.
            WriteRequestInfo writeRequestInfo = new WriteRequestInfo(Guid.NewGuid(), new AdvanceFunction.DataTypes.Parameter(param.VarName, ""))
            {
                Value = DataConverter.ConvertToFdtData(param.Value)
            };
            return writeRequestInfo;
        }
    }
}
