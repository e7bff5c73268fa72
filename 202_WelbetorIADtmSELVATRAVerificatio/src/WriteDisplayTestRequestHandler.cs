/*
 * Hands a display test write request to the subclass's WriteDisplayTest with the request's
 * variable name and test type, and returns its response unchanged. If that call throws, a
 * WritDisplayTestResponseMessage with IsSucceed false is returned instead. A request of another
 * type returns null.
 */
using Welbetor.IA.AdvanceFunction.UI.DataTypes;
using Welbetor.IA.Dtm.Device.AdvFunc.Interfaces;
using Welbetor.IA.SELVATRA.Verification.Datatypes.VFMessage;
using Welbetor.IA.SELVATRA.Verification.Datatypes;

namespace Welbetor.IA.Dtm.SELVATRA.Verification.BL.MessageHandlers
{
    public abstract class WriteDisplayTestRequestHandler : VerificationRequestHandler
    {
        
        public IFunctionComponentAdaptor ParameterAccessor { get; set; }

        /// <summary>
        /// Implementations return a WritDisplayTestResponseMessage, which this base class hands
        /// back as the handler result without checking it.
        /// </summary>
        public abstract WritDisplayTestResponseMessage WriteDisplayTest(string name, EnumDisplayTestType displayTestType);

        public WriteDisplayTestRequestHandler(IFunctionComponentAdaptor parameterAccessor)
        {
            this.ParameterAccessor = parameterAccessor;
        }

        public override AdvanceFunctionResponseMessage ProcessDtmMessage(AdvanceFunctionRequestMessage requestMessage)
        {
            WriteDisplayTestRequestMessage request = requestMessage as WriteDisplayTestRequestMessage;
            if (request != null)
            {
                try
                {                    
                    return WriteDisplayTest(request.VariablesName, request.DisplayTestType);
                }
                catch
                {
                }

                // Only reached after an exception, which is dropped without being recorded.
                WritDisplayTestResponseMessage invalidResponse = new WritDisplayTestResponseMessage();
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
