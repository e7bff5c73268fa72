/*
 * Writes a maintenance PIN by casting the request to WriteMaintenancePINRequestMessage and handing
 * its PinCode to the derived WriteMaintenancePIN. The outcome comes back in a
 * WriteMaintenancePINResponseMessage. Any other message type returns null, and a thrown exception
 * yields a response with only IsSucceed false.
 */
using Welbetor.IA.AdvanceFunction.UI.DataTypes;
using Welbetor.IA.Device.AdvFunc.Datatypes.Parameters;
using Welbetor.IA.Dtm.Device.AdvFunc.Interfaces;
using Welbetor.IA.SELVATRA.Maintenance.Datatypes;

namespace Welbetor.IA.Dtm.SELVATRA.Maintenance.BL.MessageHandlers
{
    public abstract class WriteMaintenancePINRequestHandler : MaintenanceRequestHandler
    {
        //Constructor
        public WriteMaintenancePINRequestHandler(IFunctionComponentAdaptor componentAdaptor)
        {
            ComponentAdaptor = componentAdaptor;
        }

        public override AdvanceFunctionResponseMessage ProcessDtmMessage(
            AdvanceFunctionRequestMessage requestMessage)
        {
            // The as cast gives null both for a null request and for another message type, so both
            // cases return null below.
            var writeMaintenancePINRequestMessage = requestMessage as WriteMaintenancePINRequestMessage;
            if (writeMaintenancePINRequestMessage != null)
            {
                try
                {
                    ParameterAccessError error;
                    // The PIN string is forwarded unchanged, and any checks on it, null included,
                    // are left to the implementation.
                    bool isSuccessed = WriteMaintenancePIN(writeMaintenancePINRequestMessage.PinCode, out error);

                    return new WriteMaintenancePINResponseMessage
                    {
                        IsSucceed = isSuccessed,
                        ErrorInfo = error
                    };
                }
                catch
                {
                }

                return new WriteMaintenancePINResponseMessage
                {
                    IsSucceed = false
                };
            }

            return null;
        }

        protected abstract bool WriteMaintenancePIN(string pinCode, out ParameterAccessError error);
    }
}
