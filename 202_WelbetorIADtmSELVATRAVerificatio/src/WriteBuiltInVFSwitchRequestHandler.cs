/*
 * Forwards a built-in VF switch write request to the subclass's WriteBuiltInVFSwitchType with the
 * request's variable name and switch type, and returns that method's response directly. Unlike the
 * parameter reader, it checks no argument first. Any exception becomes a response with IsSucceed
 * false, and a message of another type yields null.
 */
using Welbetor.IA.AdvanceFunction.UI.DataTypes;
using Welbetor.IA.Dtm.Device.AdvFunc.Interfaces;
using Welbetor.IA.SELVATRA.Verification.Datatypes.VFMessage;
using Welbetor.IA.SELVATRA.Verification.Datatypes;

namespace Welbetor.IA.Dtm.SELVATRA.Verification.BL.MessageHandlers
{
    public abstract class WriteBuiltInVFSwitchRequestHandler : VerificationRequestHandler
    {
        
                /// <summary>
                /// Held for subclasses to reach the device; the base class itself never reads it.
                /// </summary>
                public IFunctionComponentAdaptor ParameterAccessor { get; set; }
        
                public abstract WriteBuiltInVFSwitchResponseMessage WriteBuiltInVFSwitchType(string name, EnumBuiltInVFSwitchType builtInVFSwitchType);
        
                public WriteBuiltInVFSwitchRequestHandler(IFunctionComponentAdaptor parameterAccessor)
                {
                    this.ParameterAccessor = parameterAccessor;
                }
        
                public override AdvanceFunctionResponseMessage ProcessDtmMessage(AdvanceFunctionRequestMessage requestMessage)
                {
                    WriteBuiltInVFSwitchRequestMessage request = requestMessage as WriteBuiltInVFSwitchRequestMessage;
                    if (request != null)
                    {
                        try
                        {                            
                            return WriteBuiltInVFSwitchType(request.VariablesName, request.BuiltInVFSwitchType);
                        }
                        catch
                        {
                        }
        
                        // Reached only when the write threw, since a normal return leaves the
                        // method inside the try.
                        WriteBuiltInVFSwitchResponseMessage invalidResponse = new WriteBuiltInVFSwitchResponseMessage();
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
