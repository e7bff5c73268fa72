/*
 * Answers a verification-result read request by loading a binary blob from the dataset through the
 * shared HartVerificationToolDtmFunction. The success flag comes straight from the load call, and
 * the buffer it outputs is attached whether or not the load succeeded. A message of another type
 * gets null, and an exception gets a failure response with no binary value.
 */
using System;
using Welbetor.IA.AdvanceFunction.UI.DataTypes;
using Welbetor.IA.VerificationTool.Datatypes.Messages;

namespace Welbetor.IA.Dtm.VerificationTool.BL.AXG.HART.MessageHandlers
{
    internal class VerificationResultReadRequestHandler : VerificationToolRequestHandler
    {
        public HartVerificationToolDtmFunction VerificationToolDtmFunction { get; private set; }

        public VerificationResultReadRequestHandler(HartVerificationToolDtmFunction verificationToolDtmFunction)
        {
            this.VerificationToolDtmFunction = verificationToolDtmFunction;
        }
        public override AdvanceFunctionResponseMessage ProcessDtmMessage(AdvanceFunctionRequestMessage requestMessage)
        {
            // 对应Device Type，从Project中读取Verification Result的请求类
            VerificationResultReadRequestMessage deviceRequestMessage = (requestMessage as VerificationResultReadRequestMessage);
            // Any other message type leaves this null and falls through to the null return.
            if (deviceRequestMessage != null)
            {
                try
                {
                    VerificationResultReadResponseMessage readResponseMessage = new VerificationResultReadResponseMessage() { IsSucceed = false };
                    Byte[] buffer = null;
                    // IsSucceed mirrors the load result; BinaryValue is set from the out buffer on
                    // both outcomes.
                    readResponseMessage.IsSucceed = VerificationToolDtmFunction.LoadVerificationResultFromDataset(out buffer);
                    readResponseMessage.BinaryValue = buffer;
                    return readResponseMessage;
                }
                catch
                { }

                // Only reached when the block above throws, since the try always returns
                // otherwise.
                return new VerificationResultReadResponseMessage() { IsSucceed = false };
            }

            return null;
        }
    }
}
