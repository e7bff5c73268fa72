/*
 * Selects a prognosis mode by passing the PrognosisSelectType of a
 * WritePrognosisSelectRequestMessage to the derived SetPrognosisSelect. Its success flag and error
 * fill a WritePrognosisSelectResponseMessage. Requests of another type return null, and a thrown
 * exception becomes a failure-only response.
 */
using Welbetor.IA.AdvanceFunction.UI.DataTypes;
using Welbetor.IA.Device.AdvFunc.Datatypes.Parameters;
using Welbetor.IA.Dtm.Device.AdvFunc.Interfaces;
using Welbetor.IA.SELVATRA.Maintenance.Datatypes;

namespace Welbetor.IA.Dtm.SELVATRA.Maintenance.BL.MessageHandlers
{
    public abstract class WritePrognosisSelectRequestHandler : MaintenanceRequestHandler
    {
        //Constructor
        public WritePrognosisSelectRequestHandler(IFunctionComponentAdaptor componentAdaptor)
        {
            ComponentAdaptor = componentAdaptor;
        }

        public override AdvanceFunctionResponseMessage ProcessDtmMessage(
            AdvanceFunctionRequestMessage requestMessage)
        {
            var writePrognosisSelectRequestMessage = requestMessage as WritePrognosisSelectRequestMessage;
            if (writePrognosisSelectRequestMessage != null)
            {
                try
                {
                    ParameterAccessError error;
                    // The enum value is forwarded unchecked. C# enums can hold values outside
                    // their named members, so any validation falls to the implementation.
                    bool isSuccessed = SetPrognosisSelect(writePrognosisSelectRequestMessage.PrognosisSelectType,  out error);

                    return new WritePrognosisSelectResponseMessage
                    {
                        IsSucceed = isSuccessed,
                        ErrorInfo = error
                    };
                }
                catch
                {
                }

                // Reached only when SetPrognosisSelect throws, and the exception is discarded.
                return new WritePrognosisSelectResponseMessage
                {
                    IsSucceed = false
                };
            }

            return null;
        }

        protected abstract bool SetPrognosisSelect(PrognosisSelectTypes prognosisSelectType, out ParameterAccessError error);
    }
}
