using System.Collections.Concurrent;
using System.Collections.Generic;

using Welbetor.IA.AdvanceFunction.UI.DataTypes;
using Welbetor.IA.Device.AdvFunc.Datatypes.Message;
using Welbetor.IA.Device.AdvFunc.Datatypes.Parameters;
using Welbetor.IA.Dtm.Device.AdvFunc.BL;
using Welbetor.IA.Dtm.Device.AdvFunc.Interfaces;
using Welbetor.IA.SELVATRA.Maintenance.Datatypes;

namespace Welbetor.IA.Dtm.SELVATRA.Maintenance.BL.MessageHandlers
{
    /// <summary>
    /// The Read TP2 and P Wave Data request handler.
    /// </summary>
    public abstract class ReadTP2AndPWaveDatasRequestHandler : MaintenanceRequestHandler
    {
        /// <summary>
        /// Read TP2 and P Wave Data.
        /// </summary>
        protected abstract bool ReadTP2AndPWaveData(out float latchSamplingFrequency, out List<int> tp2Wave, out List<uint> pWave, out ParameterAccessError error);

        /// <summary>
        /// Initializes a new instance of the <see cref="ReadTP2AndPWaveDatasRequestHandler"/> class.
        /// </summary>
        /// <param name="componentAdaptor">
        /// The component Adaptor.
        /// </param>
        public ReadTP2AndPWaveDatasRequestHandler(IFunctionComponentAdaptor componentAdaptor)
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
            // Only the type is checked because the read takes no input. Any other type, or null,
            // gets a null reply.
            if (requestMessage is ReadTP2AndPWaveDatasRequestMessage)
            {
                try
                {
                    var latchSamplingFrequency = float.NaN;
                    List<int> tp2Wave = null;
                    List<uint> pWave = null;
                    ParameterAccessError error = null;
                    // Both wave lists come from the override and are placed in the reply as-is.
                    // They may be null or of any length, and nothing here relates their lengths to
                    // each other.
                    bool result = ReadTP2AndPWaveData(out latchSamplingFrequency, out tp2Wave, out pWave, out error);

                    return new ReadTP2AndPWaveDatasResponseMessage()
                    {
                        IsSucceed = result,
                        ErrorInfo = error,
                        LatchSamplingFrequency = latchSamplingFrequency,
                        TP2Wave = tp2Wave,
                        PWave = pWave
                    };
                }
                catch
                {
                }
                // This is reached only when the read throws. The exception is dropped, and the
                // reply has IsSucceed false, no ErrorInfo, null or default waves, and a default
                // frequency.
                return new ReadTP2AndPWaveDatasResponseMessage()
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
