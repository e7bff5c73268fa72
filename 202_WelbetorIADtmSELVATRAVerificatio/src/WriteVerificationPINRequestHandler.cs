/*
 * Passes a verification PIN write request to the subclass's WriteVerificationPIN, which receives
 * the request's PinCode, and returns that method's response. An exception from that call becomes a
 * response with IsSucceed false, and a message of another type gives null.
 */
using Welbetor.IA.AdvanceFunction.UI.DataTypes;
using Welbetor.IA.Dtm.Device.AdvFunc.Interfaces;
using Welbetor.IA.SELVATRA.Verification.Datatypes.VFMessage;
using Welbetor.IA.SELVATRA.Verification.Datatypes;

namespace Welbetor.IA.Dtm.SELVATRA.Verification.BL.MessageHandlers
{
    public abstract class WriteVerificationPINRequestHandler : VerificationRequestHandler
    {
                public IFunctionComponentAdaptor ParameterAccessor { get; set; }
        
                /// <summary>
                /// The parameter is called name but receives request.PinCode. The base class does
                /// no check on the code, so a null or empty value reaches the implementation
                /// unchanged.
                /// </summary>
                public abstract WriteVerificationPINResponseMessage WriteVerificationPIN(string name);
        
                public WriteVerificationPINRequestHandler(IFunctionComponentAdaptor parameterAccessor)
                {
                    this.ParameterAccessor = parameterAccessor;
                }
        
                public override AdvanceFunctionResponseMessage ProcessDtmMessage(AdvanceFunctionRequestMessage requestMessage)
                {
                    WriteVerificationPINRequestMessage request = requestMessage as WriteVerificationPINRequestMessage;
                    if (request != null)
                    {
                        try
                        {                            
                            return WriteVerificationPIN(request.PinCode);
                        }
                        catch
                        {
                        }
        
                        // Reached only after an exception, which is dropped; the response carries
                        // nothing but the false flag.
                        WriteVerificationPINResponseMessage invalidResponse = new WriteVerificationPINResponseMessage();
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
