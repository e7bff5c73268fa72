/*
 * Maps a built-in VF write request to the subclass's WriteBuintInVF with the request's variable
 * name and execution type, and returns that response. A thrown exception becomes a response with
 * IsSucceed false, and any other message type gives null.
 */
using Welbetor.IA.AdvanceFunction.UI.DataTypes;
using Welbetor.IA.Dtm.Device.AdvFunc.Interfaces;
using Welbetor.IA.SELVATRA.Verification.Datatypes.VFMessage;
using Welbetor.IA.SELVATRA.Verification.Datatypes;

namespace Welbetor.IA.Dtm.SELVATRA.Verification.BL.MessageHandlers
{
    public abstract class WriteBuintInVFRequestHandler : VerificationRequestHandler
    {

        public IFunctionComponentAdaptor ParameterAccessor { get; set; }

        /// <summary>
        /// Implementations perform the write and build the full response, including its success
        /// flag.
        /// </summary>
        public abstract WriteBuiltInVFResponseMessage WriteBuintInVF(string name, EnumBuiltInVFExeType builtInVFExeType);

        public WriteBuintInVFRequestHandler(IFunctionComponentAdaptor parameterAccessor)
        {
            this.ParameterAccessor = parameterAccessor;
        }

        public override AdvanceFunctionResponseMessage ProcessDtmMessage(AdvanceFunctionRequestMessage requestMessage)
        {
            WriteBuiltInVFRequestMessage request = requestMessage as WriteBuiltInVFRequestMessage;
            if (request != null)
            {
                try
                {                    
                    return WriteBuintInVF(request.VariablesName, request.BuiltInVFExeType);
                }
                catch
                {
                }

                // Only reached when WriteBuintInVF threw; the exception itself is discarded.
                WriteBuiltInVFResponseMessage invalidResponse = new WriteBuiltInVFResponseMessage();
                invalidResponse.IsSucceed = false;
                return invalidResponse;
            }
            else
            {
                // Null, rather than a failure response, marks a message this handler does not
                // take.
                return null;
            }
        }
    }
}
