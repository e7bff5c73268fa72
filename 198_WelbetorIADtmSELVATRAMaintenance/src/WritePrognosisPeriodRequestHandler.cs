/*
 * Writes the prognosis period taken from a WritePrognosisPeriodRequestMessage through the derived
 * WritePrognosisPeriod. Its success flag and error are returned in a
 * WritePrognosisPeriodResponseMessage. Other message types return null, and an exception anywhere
 * in the try gives a response with only IsSucceed false.
 */
using Welbetor.IA.AdvanceFunction.UI.DataTypes;
using Welbetor.IA.Device.AdvFunc.Datatypes.Parameters;
using Welbetor.IA.Dtm.Device.AdvFunc.Interfaces;
using Welbetor.IA.SELVATRA.Maintenance.Datatypes;

namespace Welbetor.IA.Dtm.SELVATRA.Maintenance.BL.MessageHandlers
{
    public abstract class WritePrognosisPeriodRequestHandler : MaintenanceRequestHandler
    {
        //Constructor
        public WritePrognosisPeriodRequestHandler(IFunctionComponentAdaptor componentAdaptor)
        {
            ComponentAdaptor = componentAdaptor;
        }

        public override AdvanceFunctionResponseMessage ProcessDtmMessage(
            AdvanceFunctionRequestMessage requestMessage)
        {
            var writePrognosisPeriodRequestMessage = requestMessage as WritePrognosisPeriodRequestMessage;
            if (writePrognosisPeriodRequestMessage != null)
            {
                try
                {
                    // The value is read inside the try, so a throwing getter also ends in the
                    // failure response.
                    var prognosisPeriodValue = writePrognosisPeriodRequestMessage.PrognosisPeriodValue;

                    ParameterAccessError error;
                    bool isSuccessed = WritePrognosisPeriod(prognosisPeriodValue, out error);

                    return new WritePrognosisPeriodResponseMessage
                    {
                        IsSucceed = isSuccessed,
                        ErrorInfo = error
                    };
                }
                catch
                {
                }

                // The swallowed exception leaves no trace in the response.
                return new WritePrognosisPeriodResponseMessage
                {
                    IsSucceed = false
                };
            }

            return null;
        }

        /// <summary>
        /// As a ushort, the period is limited to 0 to 65535 before it reaches the implementation.
        /// </summary>
        protected abstract bool WritePrognosisPeriod(ushort prognosisPeriodValue, out ParameterAccessError error);
    }
}
