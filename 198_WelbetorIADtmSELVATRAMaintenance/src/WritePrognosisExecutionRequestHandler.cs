/*
 * Writes the prognosis execution value from a WritePrognosisExecutionRequestMessage through the
 * derived WritePrognosisExe. It answers with a WritePrognosisExecutionResponseMessage holding the
 * success flag and error. A request of any other type returns null, and an exception from reading
 * the value or from the write yields a failure-only response.
 */
using Welbetor.IA.AdvanceFunction.UI.DataTypes;
using Welbetor.IA.Device.AdvFunc.Datatypes.Parameters;
using Welbetor.IA.Dtm.Device.AdvFunc.Interfaces;
using Welbetor.IA.SELVATRA.Maintenance.Datatypes;

namespace Welbetor.IA.Dtm.SELVATRA.Maintenance.BL.MessageHandlers
{
    public abstract class WritePrognosisExecutionRequestHandler : MaintenanceRequestHandler
    {
        //Constructor
        public WritePrognosisExecutionRequestHandler(IFunctionComponentAdaptor componentAdaptor)
        {
            ComponentAdaptor = componentAdaptor;
        }

        public override AdvanceFunctionResponseMessage ProcessDtmMessage(
            AdvanceFunctionRequestMessage requestMessage)
        {
            var writePrognosisExecutionRequestMessage = requestMessage as WritePrognosisExecutionRequestMessage;
            if (writePrognosisExecutionRequestMessage != null)
            {
                try
                {
                    var prognosisExecutionValue = writePrognosisExecutionRequestMessage.PrognosisExecutionValue;

                    ParameterAccessError error;
                    // The value is passed through unchanged as a uint, with no validation in this
                    // class.
                    bool isSuccessed = WritePrognosisExe(prognosisExecutionValue, out error);

                    return new WritePrognosisExecutionResponseMessage
                    {
                        IsSucceed = isSuccessed,
                        ErrorInfo = error
                    };
                }
                catch
                {
                }

                // Exceptions are swallowed, so callers see only IsSucceed false and never why the
                // write failed.
                return new WritePrognosisExecutionResponseMessage
                {
                    IsSucceed = false
                };
            }

            return null;
        }

        protected abstract bool WritePrognosisExe(uint prognosisExeValue, out ParameterAccessError error);
    }
}
