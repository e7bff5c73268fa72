/*
 * Reads the tuning-at-zero status through the derived ReadTuningAtZeroStatus and wraps the status,
 * success flag and error in a ReadTuningAtZeroStatusResponseMessage. A request of another type
 * returns null. An exception from the read turns into a response carrying only IsSucceed false.
 */
using Welbetor.IA.AdvanceFunction.UI.DataTypes;
using Welbetor.IA.Device.AdvFunc.Datatypes.Parameters;
using Welbetor.IA.Dtm.Device.AdvFunc.Interfaces;
using Welbetor.IA.SELVATRA.Maintenance.Datatypes;

namespace Welbetor.IA.Dtm.SELVATRA.Maintenance.BL.MessageHandlers
{
    public abstract class ReadTuningAtZeroStatusRequestHandler : MaintenanceRequestHandler
    {
        //Constructor
        public ReadTuningAtZeroStatusRequestHandler(IFunctionComponentAdaptor componentAdaptor)
        {
            ComponentAdaptor = componentAdaptor;
        }

        public override AdvanceFunctionResponseMessage ProcessDtmMessage(
            AdvanceFunctionRequestMessage requestMessage)
        {
            if (requestMessage is ReadTuningAtZeroStatusRequestMessage)
            {
                try
                {
                    ParameterAccessError error;
                    // The out argument replaces this default status, so the default never reaches
                    // the response on the normal path.
                    TuningAtZeroStatusType tuningAtZeroStatus = default(TuningAtZeroStatusType);
                    bool isSuccessed = false;

                    isSuccessed = ReadTuningAtZeroStatus(out tuningAtZeroStatus, out error);

                    return new ReadTuningAtZeroStatusResponseMessage
                    {
                        IsSucceed = isSuccessed,
                        ErrorInfo = error,
                        TuningAtZeroStatus = tuningAtZeroStatus
                    };
                }
                catch
                {
                }

                // The catch above swallows every exception, so callers see this failure response
                // instead of an error. TuningAtZeroStatus is not set here.
                return new ReadTuningAtZeroStatusResponseMessage
                {
                    IsSucceed = false
                };
            }

            return null;
        }

        protected abstract bool ReadTuningAtZeroStatus(
            out TuningAtZeroStatusType tuningAtZeroStatus,
            out ParameterAccessError error);
    }
}
