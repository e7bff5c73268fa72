/*
 * Routes an execute/no-execute write request to the subclass's WriteExecuteNoExecuteType, passing
 * the request's variable name and ExecuteNoExecuteType. Its response is returned as is. Any
 * exception turns into a response with IsSucceed false, and a message that is not a
 * WriteExecuteNoExecuteRequestMessage yields null.
 */
using Welbetor.IA.AdvanceFunction.UI.DataTypes;
using Welbetor.IA.Dtm.Device.AdvFunc.Interfaces;
using Welbetor.IA.SELVATRA.Verification.Datatypes.VFMessage;
using Welbetor.IA.SELVATRA.Verification.Datatypes;

namespace Welbetor.IA.Dtm.SELVATRA.Verification.BL.MessageHandlers
{
    public abstract class WriteExecuteNoExecuteRequestHandler : VerificationRequestHandler
    {
        
                public IFunctionComponentAdaptor ParameterAccessor { get; set; }
        
                /// <summary>
                /// The parameter clearOutputTestType receives request.ExecuteNoExecuteType.
                /// Implementations set IsSucceed themselves; the base class does not touch a
                /// returned response.
                /// </summary>
                public abstract WriteExecuteNoExecuteResponseMessage WriteExecuteNoExecuteType(string name, EnumExecuteNoExecuteType clearOutputTestType);
        
                public WriteExecuteNoExecuteRequestHandler(IFunctionComponentAdaptor parameterAccessor)
                {
                    this.ParameterAccessor = parameterAccessor;
                }
        
                public override AdvanceFunctionResponseMessage ProcessDtmMessage(AdvanceFunctionRequestMessage requestMessage)
                {
                    WriteExecuteNoExecuteRequestMessage request = requestMessage as WriteExecuteNoExecuteRequestMessage;
                    if (request != null)
                    {
                        try
                        {                            
                            return WriteExecuteNoExecuteType(request.VariablesName, request.ExecuteNoExecuteType);
                        }
                        catch
                        {
                        }
        
                        // Built only after an exception. No error information is attached, so the
                        // caller sees only the false flag.
                        WriteExecuteNoExecuteResponseMessage invalidResponse = new WriteExecuteNoExecuteResponseMessage();
                        invalidResponse.IsSucceed = false;
                        return invalidResponse;
                    }
                    else
                    {
                        return null;
                    }
                }
    }
}
