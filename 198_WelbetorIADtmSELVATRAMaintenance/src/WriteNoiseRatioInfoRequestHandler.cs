/*
 * Writes the noise balance settings by passing the request's NoiseBalanceMode and NoiseRatio to
 * the derived WriteNoiseRatioInfo in one call. Its success flag and error are returned in a
 * WriteNoiseRatioInfoResponseMessage. Other message types return null, and an exception from the
 * write becomes a failure-only response.
 */
using Welbetor.IA.AdvanceFunction.UI.DataTypes;
using Welbetor.IA.Device.AdvFunc.Datatypes.Parameters;
using Welbetor.IA.Dtm.Device.AdvFunc.Interfaces;
using Welbetor.IA.SELVATRA.Maintenance.Datatypes;

namespace Welbetor.IA.Dtm.SELVATRA.Maintenance.BL.MessageHandlers
{
    public abstract class WriteNoiseRatioInfoRequestHandler : MaintenanceRequestHandler
    {
        //Constructor
        public WriteNoiseRatioInfoRequestHandler(IFunctionComponentAdaptor componentAdaptor)
        {
            ComponentAdaptor = componentAdaptor;
        }

        public override AdvanceFunctionResponseMessage ProcessDtmMessage(
            AdvanceFunctionRequestMessage requestMessage)
        {
            var writeNoiseRatioInfoRequestMessage = requestMessage as WriteNoiseRatioInfoRequestMessage;
            if (writeNoiseRatioInfoRequestMessage != null)
            {
                try
                {
                    ParameterAccessError error;
                    // Mode and ratio are passed together in a single call, and this class makes no
                    // range check on the float ratio.
                    bool isSuccessed = WriteNoiseRatioInfo(writeNoiseRatioInfoRequestMessage.NoiseBalanceMode, writeNoiseRatioInfoRequestMessage.NoiseRatio, out error);

                    return new WriteNoiseRatioInfoResponseMessage
                    {
                        IsSucceed = isSuccessed,
                        ErrorInfo = error
                    };
                }
                catch
                {
                }

                // Reached only if the write throws. The exception is swallowed and no ErrorInfo is
                // set.
                return new WriteNoiseRatioInfoResponseMessage
                {
                    IsSucceed = false
                };
            }

            return null;
        }

        protected abstract bool WriteNoiseRatioInfo(NoiseBalanceModes noiseBalanceMode, float noiseRatio, out ParameterAccessError error);
    }
}
