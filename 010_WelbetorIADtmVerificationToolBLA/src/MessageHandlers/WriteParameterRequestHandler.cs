/*
 * Handles a batch parameter-write request by writing each name/value pair through the HART
 * verification function in list order. It stops at the first failure and returns that failure's
 * response. A request with null parameter data, or one whose writes throw, gets a plain failed
 * response, and other request types get null.
 */
using System;
using System.Collections.Generic;
using Welbetor.IA.VerificationTool.Datatypes.Messages;
using Welbetor.IA.AdvanceFunction.UI.DataTypes;

using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Dtm.VerificationTool.Common;

namespace Welbetor.IA.Dtm.VerificationTool.BL.AXG.HART.MessageHandlers
{
    internal class WriteParameterRequestHandler : VerificationToolRequestHandler
    {
        public HartVerificationToolDtmFunction VerificationToolDtmFunction { get; private set; }

        public WriteParameterRequestHandler(HartVerificationToolDtmFunction verificationToolDtmFunction)
        {
            VerificationToolDtmFunction = verificationToolDtmFunction;
        }

        public override AdvanceFunctionResponseMessage ProcessDtmMessage(AdvanceFunctionRequestMessage requestMessage)
        {
            WriteParameterRequestMessage message = requestMessage as WriteParameterRequestMessage;
            if (message != null)
            {
                try
                {
                    // Null ParameterData falls through to the failed response below, so it is not
                    // reported as success.
                    if (message.ParameterData != null)
                    {
                        return WriteParameters(message.ParameterData);
                    }
                }
                catch { }
                // Exceptions thrown anywhere in the batch end here, and their error details are
                // dropped.
                return new WriteParameterResponseMessage() { IsSucceed = false };
            }

            return null;
        }

        private WriteParameterResponseMessage WriteParameters(String name, DataValue value)
        {
            var responseMessage = new WriteParameterResponseMessage() { IsSucceed = false };

            // A null name or value is not written and counts as a failure, which stops the batch.
            if (name != null && value != null)
            {
                var results = VerificationToolDtmFunction.WriteParameter(name, value);
                // Both the success flag and the ErrorInfo come from the verification function's
                // own write result.
                responseMessage.IsSucceed = results.IsSucceed;
                responseMessage.ErrorInfo = results.ErrorInfo;
            }

            return responseMessage;
        }

        private AdvanceFunctionResponseMessage WriteParameters(List<ParameterData> parameters)
        {
            // Starts as success, so an empty list reports success without writing anything.
            WriteParameterResponseMessage responseMessage = new WriteParameterResponseMessage() { IsSucceed = true };
            foreach (ParameterData parameter in parameters) 
            {
                // Each entry's Parameter.ID is used as the name. A null Parameter throws here, and
                // the caller's catch turns that into a failed response.
                WriteParameterResponseMessage response = WriteParameters(parameter.Parameter.ID, parameter.Value);
                if (!response.IsSucceed)
                {
                    // The failed response, with its ErrorInfo, replaces the success result. This
                    // method does not roll back writes already done earlier in the list.
                    responseMessage = response;
                    break;
                }
            }

            return responseMessage;
        }
    }
}
