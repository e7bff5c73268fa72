/*
 * Answers a load-from-dataset request by asking the shared HartVerificationToolDtmFunction to load
 * the requested parameter ids from the stored dataset. ProcessDtmMessage screens the message type
 * and the id list, then hands off to ReadParameters, which builds the response. On success the
 * response carries the loaded parameters; on failure it carries the first error info the function
 * reports for any of the ids. Exceptions from the load are swallowed and turned into a plain
 * failure response.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Fdt.Dtm.DataAccess;
using Welbetor.IA.AdvanceFunction.UI.DataTypes;
using Welbetor.IA.Dtm.VerificationTool.BL.AXG.HART.Parameters.Commands;
using Welbetor.IA.VerificationTool.Datatypes.Messages;
using Welbetor.IA.VerificationTool.Datatypes.Parameters;

namespace Welbetor.IA.Dtm.VerificationTool.BL.AXG.HART.MessageHandlers
{
    internal class LoadFromDatasetRequestHandler : VerificationToolRequestHandler
    {
        public HartVerificationToolDtmFunction VerificationToolDtmFunction { get; private set; }

        public LoadFromDatasetRequestHandler(HartVerificationToolDtmFunction verificationToolDtmFunction)
        {
            this.VerificationToolDtmFunction = verificationToolDtmFunction;
        }
        public override AdvanceFunctionResponseMessage ProcessDtmMessage(AdvanceFunctionRequestMessage requestMessage)
        {
            // The `as` cast gives null for any other request type, which leads to the null return
            // below rather than a failure response.
            LoadFromDatasetRequestMessage deviceRequestMessage = (requestMessage as LoadFromDatasetRequestMessage);
            if (deviceRequestMessage != null)
            {
                try
                {
                    // A null or empty id list skips the load entirely and falls through to the
                    // failure response.
                    if (deviceRequestMessage.Parameters != null && deviceRequestMessage.Parameters.Count() > 0)
                    {
                        return this.ReadParameters(deviceRequestMessage.Parameters);
                    }
                }
                catch
                { }


                // Reached on an empty list or on any exception; this response has no
                // ParameterDatas list and no ErrorInfo set.
                return new LoadFromDatasetResponseMessage() { IsSucceed = false };
            }

            return null;
        }

        private AdvanceFunctionResponseMessage ReadParameters(List<string> ids)
        {

            // ParameterDatas starts as an empty list so that a failed load still returns a
            // non-null collection.
            LoadFromDatasetResponseMessage readResponseMessage = new LoadFromDatasetResponseMessage() { IsSucceed = false, ParameterDatas = new List<VerificationToolParameter>() };
            // This list is replaced by the out argument of the call below, so its initial value is
            // never read.
            List<VerificationToolParameter> parameters= new List<VerificationToolParameter>();
            if (VerificationToolDtmFunction.LoadParemeterFromDataset(ids,out parameters))
            {
                // Loaded parameters are copied in the order the function returned them.
                foreach (var data in parameters)
                {
                    readResponseMessage.ParameterDatas.Add(data);
                }
                readResponseMessage.IsSucceed = true;
            }
            else
            {
                readResponseMessage.IsSucceed = false;

                // Only the first id that has error info is reported; if no id has any, ErrorInfo
                // stays unset.
                foreach (string id in ids)
                {
                    DataAccessErrorInfo errorInfo = VerificationToolDtmFunction.GetParameterDataErrorInfo(id);
                    if (errorInfo != null)
                    {
                        readResponseMessage.ErrorInfo = errorInfo;
                        break;
                    }
                }
            }

           
            return readResponseMessage;
        }


    }
}
