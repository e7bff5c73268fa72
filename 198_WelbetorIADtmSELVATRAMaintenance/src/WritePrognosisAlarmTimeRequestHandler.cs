/*
 * Writes the prognosis alarm time taken from a WritePrognosisAlarmTimeRequestMessage by handing it
 * to the derived WritePrognosisAlarmTime. The success flag and error are returned in a
 * WritePrognosisAlarmTimeResponseMessage. Other message types get null, and an exception turns
 * into a response with only IsSucceed false.
 */
using Welbetor.IA.AdvanceFunction.UI.DataTypes;
using Welbetor.IA.Device.AdvFunc.Datatypes.Parameters;
using Welbetor.IA.Dtm.Device.AdvFunc.Interfaces;
using Welbetor.IA.SELVATRA.Maintenance.Datatypes;

namespace Welbetor.IA.Dtm.SELVATRA.Maintenance.BL.MessageHandlers
{
    public abstract class WritePrognosisAlarmTimeRequestHandler : MaintenanceRequestHandler
    {
        //Constructor
        public WritePrognosisAlarmTimeRequestHandler(IFunctionComponentAdaptor componentAdaptor)
        {
            ComponentAdaptor = componentAdaptor;
        }

        public override AdvanceFunctionResponseMessage ProcessDtmMessage(
            AdvanceFunctionRequestMessage requestMessage)
        {
            var writePrognosisAlarmTimeRequestMessage = requestMessage as WritePrognosisAlarmTimeRequestMessage;
            if (writePrognosisAlarmTimeRequestMessage != null)
            {
                try
                {
                    // The value is read inside the try, so an exception from the property getter
                    // also ends in the failure response.
                    var prognosisAlarmTimeValue = writePrognosisAlarmTimeRequestMessage.PrognosisAlarmTimeValue;

                    ParameterAccessError error;
                    bool isSuccessed = WritePrognosisAlarmTime(prognosisAlarmTimeValue, out error);

                    return new WritePrognosisAlarmTimeResponseMessage
                    {
                        IsSucceed = isSuccessed,
                        ErrorInfo = error
                    };
                }
                catch
                {
                }

                // Any exception from the read or the write lands here and is discarded.
                return new WritePrognosisAlarmTimeResponseMessage
                {
                    IsSucceed = false
                };
            }

            return null;
        }

        /// <summary>
        /// The value arrives as a ushort, which limits it to 0 to 65535.
        /// </summary>
        protected abstract bool WritePrognosisAlarmTime(ushort prognosisAlarmTimeValue, out ParameterAccessError error);
    }
}
