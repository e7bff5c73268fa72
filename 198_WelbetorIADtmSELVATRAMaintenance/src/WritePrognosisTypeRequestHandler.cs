/*
 * Sets the prognosis type by casting the request to WritePrognosisTypeRequestMessage and passing
 * its PrognosisTypeType to the derived SetPrognosisType. The result and error are returned in a
 * WritePrognosisTypeResponseMessage. A null or differently typed request returns null, and any
 * exception becomes a response with only IsSucceed false.
 */
using Welbetor.IA.AdvanceFunction.UI.DataTypes;
using Welbetor.IA.Device.AdvFunc.Datatypes.Parameters;
using Welbetor.IA.Dtm.Device.AdvFunc.Interfaces;
using Welbetor.IA.SELVATRA.Maintenance.Datatypes;
namespace Welbetor.IA.Dtm.SELVATRA.Maintenance.BL.MessageHandlers
{
    public abstract class WritePrognosisTypeRequestHandler : MaintenanceRequestHandler
    {
        //Constructor
        public WritePrognosisTypeRequestHandler(IFunctionComponentAdaptor componentAdaptor)
        {
            ComponentAdaptor = componentAdaptor;
        }

        public override AdvanceFunctionResponseMessage ProcessDtmMessage(
            AdvanceFunctionRequestMessage requestMessage)
        {
            var writePrognosisTypeRequestMessage = requestMessage as WritePrognosisTypeRequestMessage;
            if (writePrognosisTypeRequestMessage != null)
            {
                try
                {
                    ParameterAccessError error;
                    // The enum value is passed through without a check that it is a named member.
                    bool isSuccessed = SetPrognosisType(writePrognosisTypeRequestMessage.PrognosisTypeType, out error);

                    return new WritePrognosisTypeResponseMessage
                    {
                        IsSucceed = isSuccessed,
                        ErrorInfo = error
                    };
                }
                catch
                {
                }

                // The catch swallows the exception, so no ErrorInfo explains this failure.
                return new WritePrognosisTypeResponseMessage
                {
                    IsSucceed = false
                };
            }

            return null;
        }

        /// <summary>
        /// Implementations must assign error on every normal return.
        /// </summary>
        protected abstract bool SetPrognosisType(PrognosisTypeTypes prognosisTypeType, out ParameterAccessError error);
    }
}
