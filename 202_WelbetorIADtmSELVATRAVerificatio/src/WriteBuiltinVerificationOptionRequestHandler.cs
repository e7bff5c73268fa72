/*
 * Passes a built-in verification option write to the subclass's
 * WriteBuiltinVerificationOptionType, unpacking the request's variable name and five selection
 * flags in a fixed order. The abstract method's response is returned as it is. An exception is
 * swallowed and replaced by a response with IsSucceed false, and a message of another type
 * produces null.
 */
using Welbetor.IA.AdvanceFunction.UI.DataTypes;
using Welbetor.IA.Dtm.Device.AdvFunc.Interfaces;
using Welbetor.IA.SELVATRA.Verification.Datatypes.VFMessage;
using Welbetor.IA.SELVATRA.Verification.Datatypes;

namespace Welbetor.IA.Dtm.SELVATRA.Verification.BL.MessageHandlers
{
    public abstract class WriteBuiltinVerificationOptionRequestHandler : VerificationRequestHandler
    {
        
                public IFunctionComponentAdaptor ParameterAccessor { get; set; }
        
                /// <summary>
                /// The flags arrive in this order: sensor circuit, signal processing circuit,
                /// calculation circuit, alarm check, alarm history check. All five are bool, so
                /// swapping two of them would still compile; the order here and in the call below
                /// must match.
                /// </summary>
                public abstract WriteBuiltinVerificationOptionResponseMessage WriteBuiltinVerificationOptionType(string name, bool sensor_Circuit_Selected,
            bool signal_Processing_Circuit_Selected, bool calculation_Circuit_Selected, bool alarm_Check_Selected ,bool alarm_History_Check_Selected);
        
                public WriteBuiltinVerificationOptionRequestHandler(IFunctionComponentAdaptor parameterAccessor)
                {
                    this.ParameterAccessor = parameterAccessor;
                }
        
                public override AdvanceFunctionResponseMessage ProcessDtmMessage(AdvanceFunctionRequestMessage requestMessage)
                {
                    WriteBuiltinVerificationOptionRequestMessage request = requestMessage as WriteBuiltinVerificationOptionRequestMessage;
                    if (request != null)
                    {
                        try
                        {                            
                            return WriteBuiltinVerificationOptionType(request.VariablesName, request.Sensor_Circuit_Selected, request.Signal_Processing_Circuit_Selected,
                                request.Calculation_Circuit_Selected, request.Alarm_Check_Selected, request.Alarm_History_Check_Selected);
                        }
                        catch
                        {
                        }
        
                        // Only built when the write threw; no error details are kept.
                        WriteBuiltinVerificationOptionResponseMessage invalidResponse = new WriteBuiltinVerificationOptionResponseMessage();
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
