/*
 * Turns a request to read verification parameters into a call to the subclass's ReadParameters
 * with the request's list of parameter ids, and returns that method's response. The base class
 * only checks the message type and the list. A null or empty list, or any exception, gives a
 * response with IsSucceed false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Welbetor.IA.AdvanceFunction.UI.DataTypes;
using Welbetor.IA.Dtm.Device.AdvFunc.Interfaces;
using Welbetor.IA.SELVATRA.Verification.Datatypes.VFMessage;

namespace Welbetor.IA.Dtm.SELVATRA.Verification.BL.MessageHandlers
{
    public abstract class ReadVFParameterRequestHandler : VerificationRequestHandler
    {
        public IFunctionComponentAdaptor ParameterAccessor { get; set; }

        public abstract ReadVFParameterResponseMessage ReadParameters(List<string> ids);

        public ReadVFParameterRequestHandler(IFunctionComponentAdaptor parameterAccessor)
        {
            this.ParameterAccessor = parameterAccessor;
        }

        public override AdvanceFunctionResponseMessage ProcessDtmMessage(AdvanceFunctionRequestMessage requestMessage)
        {
            ReadVFParameterRequestMessage request = requestMessage as ReadVFParameterRequestMessage;
            if (request != null)
            {
                try
                {
                    // Because of this check, ReadParameters is only ever called with at least one
                    // id.
                    if (request.Parameters != null && request.Parameters.Count() > 0)
                    {
                        return this.ReadParameters(request.Parameters);
                    }
                }
                catch
                {
                }

                ReadVFParameterResponseMessage invalidResponse = new ReadVFParameterResponseMessage();
                invalidResponse.IsSucceed = false;
                return invalidResponse;
            }
            // Null means the message was not a ReadVFParameterRequestMessage.
            return null;
        }
    }
}
