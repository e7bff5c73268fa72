/*
 * Writes a signal level by passing the SignalLevel of a WriteSignalLevelRequestMessage to the
 * derived WriteSignalLevel as a float. The success flag and error come back in a
 * WriteSignalLevelResponseMessage. Other request types return null, and an exception turns into a
 * failure-only response.
 */
using Welbetor.IA.AdvanceFunction.UI.DataTypes;
using Welbetor.IA.Device.AdvFunc.Datatypes.Parameters;
using Welbetor.IA.Dtm.Device.AdvFunc.Interfaces;
using Welbetor.IA.SELVATRA.Maintenance.Datatypes;

namespace Welbetor.IA.Dtm.SELVATRA.Maintenance.BL.MessageHandlers
{
    public abstract class WriteSignalLevelRequestHandler : MaintenanceRequestHandler
    {
        //Constructor
        public WriteSignalLevelRequestHandler(IFunctionComponentAdaptor componentAdaptor)
        {
            ComponentAdaptor = componentAdaptor;
        }

        public override AdvanceFunctionResponseMessage ProcessDtmMessage(
            AdvanceFunctionRequestMessage requestMessage)
        {
            var writeSignalLevelRequestMessage = requestMessage as WriteSignalLevelRequestMessage;
            if (writeSignalLevelRequestMessage != null)
            {
                try
                {
                    // The value is read inside the try, so a throwing getter also ends in the
                    // failure response below.
                    var signalLevel = writeSignalLevelRequestMessage.SignalLevel;

                    ParameterAccessError error;
                    // No range check is made here, and the float is forwarded as received.
                    bool isSuccessed = WriteSignalLevel(signalLevel, out error);

                    return new WriteSignalLevelResponseMessage
                    {
                        IsSucceed = isSuccessed,
                        ErrorInfo = error
                    };
                }
                catch
                {
                }

                // Any caught exception is discarded and ErrorInfo stays unset.
                return new WriteSignalLevelResponseMessage
                {
                    IsSucceed = false
                };
            }

            return null;
        }

        protected abstract bool WriteSignalLevel(float signalLevel, out ParameterAccessError error);
    }
}
