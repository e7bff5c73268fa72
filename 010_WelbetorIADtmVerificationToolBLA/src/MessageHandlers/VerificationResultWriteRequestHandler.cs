/*
 * Handles a request to store verification result bytes. The raw binary payload goes to the HART
 * verification function's dataset save, and that save's boolean outcome comes back in a write
 * response. Other request types get null.
 */
using Welbetor.IA.AdvanceFunction.UI.DataTypes;
using Welbetor.IA.Dtm.VerificationTool.Common;
using Welbetor.IA.VerificationTool.Datatypes.Messages;

namespace Welbetor.IA.Dtm.VerificationTool.BL.AXG.HART.MessageHandlers
{
    internal class VerificationResultWriteRequestHandler : VerificationToolRequestHandler
    {
        public HartVerificationToolDtmFunction VerificationToolDtmFunction { get; private set; }

        public VerificationResultWriteRequestHandler(HartVerificationToolDtmFunction verificationToolDtmFunction)
        {
            VerificationToolDtmFunction = verificationToolDtmFunction;
        }

        public override AdvanceFunctionResponseMessage ProcessDtmMessage(AdvanceFunctionRequestMessage requestMessage)
        {
            VerificationResultWriteRequestMessage message = requestMessage as VerificationResultWriteRequestMessage;
            if (message != null)
            {
				try
				{
					VerificationResultWriteResponseMessage responseMessage = new VerificationResultWriteResponseMessage() { IsSucceed = false };

					// The payload is passed on as is. Whether the save succeeds is decided
					// entirely by SaveVerificationResultToDataset.
					responseMessage.IsSucceed = VerificationToolDtmFunction.SaveVerificationResultToDataset(message.BinaryValue);

					return responseMessage;
				}
				catch { }
                // An exception from the save is swallowed and shows up only as IsSucceed = false,
                // with no error detail attached.
                return new VerificationResultWriteResponseMessage() { IsSucceed = false };
            }

            return null;

        }
    }

}
