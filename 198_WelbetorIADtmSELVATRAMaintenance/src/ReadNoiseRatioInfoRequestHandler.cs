using Welbetor.IA.AdvanceFunction.UI.DataTypes;
using Welbetor.IA.Device.AdvFunc.Datatypes.Parameters;
using Welbetor.IA.Dtm.Device.AdvFunc.Interfaces;
using Welbetor.IA.SELVATRA.Maintenance.Datatypes;

namespace Welbetor.IA.Dtm.SELVATRA.Maintenance.BL.MessageHandlers
{
    /// <summary>
    /// The Read Noise Ratio Info request handler.
    /// </summary>
    public abstract class ReadNoiseRatioInfoRequestHandler : MaintenanceRequestHandler
    {
        /// <summary>
        /// Read NoiseRatioInfo.
        /// </summary>
        protected abstract bool ReadNoiseRatioInfo(out NoiseBalanceModes noiseBalanceMode, out float noiseRatioAuto, out float noiseRaitoManual, out ParameterAccessError error);

        /// <summary>
        /// Initializes a new instance of the <see cref="ReadNoiseRatioInfoRequestHandler"/> class.
        /// </summary>
        /// <param name="componentAdaptor">
        /// The component Adaptor.
        /// </param>
        public ReadNoiseRatioInfoRequestHandler(IFunctionComponentAdaptor componentAdaptor)
        {
            // A null adaptor is accepted here. Logging then does nothing.
            this.ComponentAdaptor = componentAdaptor;
        }

        /// <summary>
        /// Process the request message from DD block
        /// </summary>
        /// <param name="requestMessage">
        /// The message.
        /// </param>
        /// <returns>
        /// The <see cref="AdvanceFunctionResponseMessage"/>.
        /// </returns>
        public override AdvanceFunctionResponseMessage ProcessDtmMessage(AdvanceFunctionRequestMessage requestMessage)
        {
            // Only the type matters because the request carries no input. Any other type, or null,
            // gets a null reply.
            if (requestMessage is ReadNoiseRatioInfoRequestMessage)
            {
                try
                {
                    ParameterAccessError error = null;
                    var noiseBalanceMode = NoiseBalanceModes.Unknown;
                    var nraAuto = float.NaN;            
                    var nraManual = float.NaN;    
                    var result = false;
                    // The override must assign every out parameter. The Unknown and NaN starting
                    // values never reach the reply unless the override copies them.
                    result = ReadNoiseRatioInfo(out noiseBalanceMode, out nraAuto, out nraManual, out error);

                    return new ReadNoiseRatioInfoResponseMessage()
                    {
                        IsSucceed = result,
                        ErrorInfo = error,
                        NoiseBalanceMode = noiseBalanceMode,
                        NoiseRatioAuto = nraAuto,
                        NoiseRaitoManual = nraManual
                    };
                }
                catch
                {
                }
                // This is reached only when the read throws. The exception is dropped, and the
                // reply has IsSucceed false and no ErrorInfo. The mode and ratios keep the
                // response type's defaults, not Unknown and NaN.
                return new ReadNoiseRatioInfoResponseMessage()
                {
                    IsSucceed = false
                };
            }
            else
            {
                return null;
            }
        }
    }
}
