/*
 * Reads the current role through the subclass's ReadCurrentRole and packs the role value, success
 * flag and error info into one response. If the read throws, a bare failure response is returned
 * instead. A request of any other type yields null.
 */
using Welbetor.IA.AdvanceFunction.UI.DataTypes;
using Welbetor.IA.Dtm.Device.AdvFunc.Interfaces;
using Welbetor.IA.SELVATRA.Verification.Datatypes.VFMessage;
using Welbetor.IA.Device.AdvFunc.Datatypes.Parameters;

namespace Welbetor.IA.Dtm.SELVATRA.Verification.BL.MessageHandlers
{
    public abstract class ReadVerificationCurrentRoleRequestHandler : VerificationRequestHandler
    {
        
        public IFunctionComponentAdaptor ParameterAccessor { get; set; }

        /// <summary>
        /// Implementations return true on success and set currentRole and error. The caller copies
        /// all three into the response unchanged.
        /// </summary>
        protected abstract bool ReadCurrentRole(out uint currentRole ,out ParameterAccessError error);

        public ReadVerificationCurrentRoleRequestHandler(IFunctionComponentAdaptor parameterAccessor)
        {
            this.ParameterAccessor = parameterAccessor;
        }

        public override AdvanceFunctionResponseMessage ProcessDtmMessage(AdvanceFunctionRequestMessage requestMessage)
        {
            ReadVerificationCurrentRoleRequestMessage request = requestMessage as ReadVerificationCurrentRoleRequestMessage;
            if (request != null)
            {
                try
                {
                    ParameterAccessError error = null;
                    uint ccurentRoleValue = 0;

                    bool result = false;
                    result = this.ReadCurrentRole(out ccurentRoleValue ,out error);
                    ReadVerificationCurrentRoleResponseMessage response = new ReadVerificationCurrentRoleResponseMessage();
                    // CurrentRoleValue is set whatever result is, so when IsSucceed is false it
                    // holds whatever ReadCurrentRole assigned to it.
                    response.IsSucceed = result;
                    response.ErrorInfo = error;
                    response.CurrentRoleValue = ccurentRoleValue;
                    return response;
                }
                catch
                {
                }

                // Only reached when ReadCurrentRole threw. The exception is dropped, and ErrorInfo
                // and CurrentRoleValue keep the response's defaults.
                ReadVerificationCurrentRoleResponseMessage invalidResponse = new ReadVerificationCurrentRoleResponseMessage();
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
