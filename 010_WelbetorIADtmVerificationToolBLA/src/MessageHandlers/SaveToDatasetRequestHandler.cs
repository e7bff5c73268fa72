/*
 * Handles a save-to-dataset request. It passes the request's parameters to the HART verification
 * function and answers with that call's success flag and the symbol IDs it filled in.
 */
using System.Collections.Generic;
using Welbetor.IA.AdvanceFunction.UI.DataTypes;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Dtm.VerificationTool.BL.AXG.HART.Utilities;
using Welbetor.IA.VerificationTool.Datatypes.Messages;

namespace Welbetor.IA.Dtm.VerificationTool.BL.AXG.HART.MessageHandlers
{
    public class SaveToDatasetRequestHandler : VerificationToolRequestHandler
    {
        /// <summary>
        /// The Verification tool dtm function.
        /// </summary>
        public HartVerificationToolDtmFunction VerificationToolDtmFunction { get; private set; }

        public SaveToDatasetRequestHandler(HartVerificationToolDtmFunction verificationToolDtmFunction)
        {
            VerificationToolDtmFunction = verificationToolDtmFunction;
        }

        public override AdvanceFunctionResponseMessage ProcessDtmMessage(AdvanceFunctionRequestMessage requestMessage)
        {
            SaveToDatasetRequestMessage message = requestMessage as SaveToDatasetRequestMessage;

            // A request of any other type gets null instead of a response.
            if (message != null)
            {
                try
                {
                    SaveToDatasetResponseMessage responseMessage = new SaveToDatasetResponseMessage{IsSucceed = false};

                    // The called function fills this dictionary with one symbol ID per parameter
                    // name. It is attached to the response only if the call returns normally.
                    Dictionary<string, string> symbolIds = new Dictionary<string, string>();
                    responseMessage.IsSucceed = VerificationToolDtmFunction.SaveParemeterToDataset(message.Parameters,symbolIds);
                    responseMessage.SymbolIds = symbolIds;
                    return responseMessage;
                }
                catch
                {
                    
                }
                // Any exception from the save lands here and yields a failure response with no
                // symbol IDs.
                return new SaveToDatasetResponseMessage { IsSucceed = false };
            }

            return null;
        }
    }
}
