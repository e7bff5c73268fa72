/*
 * Writes the prognosis level by passing the PrognosisLevelValue of a
 * WritePrognosisLevelRequestMessage to the derived WritePrognosisLevel. The success flag and error
 * come back in a WritePrognosisLevelResponseMessage. Other request types return null, and any
 * exception produces a failure-only response.
 */
using Welbetor.IA.AdvanceFunction.UI.DataTypes;
using Welbetor.IA.Device.AdvFunc.Datatypes.Parameters;
using Welbetor.IA.Dtm.Device.AdvFunc.Interfaces;
using Welbetor.IA.SELVATRA.Maintenance.Datatypes;

namespace Welbetor.IA.Dtm.SELVATRA.Maintenance.BL.MessageHandlers
{
    public abstract class WritePrognosisLevelRequestHandler : MaintenanceRequestHandler
    {
        //Constructor
        public WritePrognosisLevelRequestHandler(IFunctionComponentAdaptor componentAdaptor)
        {
            ComponentAdaptor = componentAdaptor;
        }

        public override AdvanceFunctionResponseMessage ProcessDtmMessage(
            AdvanceFunctionRequestMessage requestMessage)
        {
            var writePrognosisLevelRequestMessage = requestMessage as WritePrognosisLevelRequestMessage;
            if (writePrognosisLevelRequestMessage != null)
            {
                try
                {
                    var prognosisLevelValue = writePrognosisLevelRequestMessage.PrognosisLevelValue;

                    ParameterAccessError error;
                    // The level is forwarded as a float, with no range, NaN or infinity check in
                    // this class.
                    bool isSuccessed = WritePrognosisLevel(prognosisLevelValue, out error);

                    return new WritePrognosisLevelResponseMessage
                    {
                        IsSucceed = isSuccessed,
                        ErrorInfo = error
                    };
                }
                catch
                {
                }

                // Reached only when an exception was thrown above. The exception is discarded and
                // ErrorInfo is not set.
                return new WritePrognosisLevelResponseMessage
                {
                    IsSucceed = false
                };
            }

            return null;
        }

        /// <summary>
        /// Implementations must assign error before any normal return.
        /// </summary>
        protected abstract bool WritePrognosisLevel(float prognosisLevelValue, out ParameterAccessError error);
    }
}
