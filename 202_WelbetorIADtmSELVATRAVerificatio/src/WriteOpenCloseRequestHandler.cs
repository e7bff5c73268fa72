/*
 * Sends an open/close write request to the subclass's WriteOpenCloseType with the request's
 * variable name and OpenCloseType, and returns its response. A thrown exception is replaced by a
 * response with IsSucceed false, and a message of another type returns null.
 */
using Welbetor.IA.AdvanceFunction.UI.DataTypes;
using Welbetor.IA.Dtm.Device.AdvFunc.Interfaces;
using Welbetor.IA.SELVATRA.Verification.Datatypes.VFMessage;
using Welbetor.IA.SELVATRA.Verification.Datatypes;

namespace Welbetor.IA.Dtm.SELVATRA.Verification.BL.MessageHandlers
{
    public abstract class WriteOpenCloseRequestHandler : VerificationRequestHandler
    {
        
        public IFunctionComponentAdaptor ParameterAccessor { get; set; }

        /// <summary>
        /// The parameter clearOutputTestType receives request.OpenCloseType. Implementations build
        /// the whole response, including IsSucceed.
        /// </summary>
        public abstract WriteOpenCloseResponseMessage WriteOpenCloseType(string name, EnumOpenCloseType clearOutputTestType);

        public WriteOpenCloseRequestHandler(IFunctionComponentAdaptor parameterAccessor)
        {
            this.ParameterAccessor = parameterAccessor;
        }

        public override AdvanceFunctionResponseMessage ProcessDtmMessage(AdvanceFunctionRequestMessage requestMessage)
        {
            WriteOpenCloseRequestMessage request = requestMessage as WriteOpenCloseRequestMessage;
            if (request != null)
            {
                try
                {                    
                    return WriteOpenCloseType(request.VariablesName, request.OpenCloseType);
                }
                catch
                {
                }

                // Only built when the write threw; the exception is discarded.
                WriteOpenCloseResponseMessage invalidResponse = new WriteOpenCloseResponseMessage();
                invalidResponse.IsSucceed = false;
                return invalidResponse;
            }
            else
            {
                // Null means the message was not a WriteOpenCloseRequestMessage.
                return null;
            }
        }
    }
}
