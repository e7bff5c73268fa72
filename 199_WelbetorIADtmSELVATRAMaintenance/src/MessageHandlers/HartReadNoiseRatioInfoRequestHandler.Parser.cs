using System;
using System.Collections.Generic;
using System.Linq;
using Welbetor.IA.Device.AdvFunc.Datatypes.Parameters;
using Welbetor.IA.Device.AdvFunc.Datatypes.Utility;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.SELVATRA.Maintenance.Datatypes;

namespace Welbetor.IA.Dtm.SELVATRA.Maintenance.BL.HART.MessageHandlers
{
    /// <summary>
    /// Parse half of the read noise ratio information request handler.
    /// </summary>
    public partial class HartReadNoiseRatioInfoRequestHandler
    {
        /// <summary>
        /// Parses the noise balance mode (byte 0 auto, 1 manual, the codes the write handler
        /// sends) and the two 4-byte float ratios. Any other mode byte does not parse.
        /// </summary>
        /// <param name="resps">Responses</param>
        /// <param name="noiseBalanceMode">Noise balance mode</param>
        /// <param name="noiseRatioAuto">Noise ratio(auto)</param>
        /// <param name="noiseRaitoManual">Noise ratio(manual)</param>
        /// <returns>true, if every value parsed</returns>
        private bool ParseNoiseRatioInfo(List<ReadParameterResponseInfo> resps, out NoiseBalanceModes noiseBalanceMode, out float noiseRatioAuto, out float noiseRaitoManual)
        {
            Dictionary<string, DataValue> values = ResponseParser.ValuesById(resps);

            noiseBalanceMode = NoiseBalanceModes.Unknown;
            noiseRatioAuto = float.NaN;
            noiseRaitoManual = float.NaN;

            var mode = values.ContainsKey("Noise balance mode") ? values["Noise balance mode"] as BinaryByteArrayValue : null;
            var auto = values.ContainsKey("Noise ratio (auto)") ? values["Noise ratio (auto)"] as BinaryByteArrayValue : null;
            var manual = values.ContainsKey("Noise ratio (manual)") ? values["Noise ratio (manual)"] as BinaryByteArrayValue : null;
            if (mode == null || mode.Value == null || mode.Value.Length < 1 || auto == null || manual == null)
            {
                return false;
            }

            if (mode.Value[0] == 0x00)
            {
                noiseBalanceMode = NoiseBalanceModes.Auto;
            }
            else if (mode.Value[0] == 0x01)
            {
                noiseBalanceMode = NoiseBalanceModes.Manual;
            }
            else
            {
                return false;
            }

            noiseRatioAuto = (DataValueConverter.ConvertToDataValue(auto, Datatype.Float) as FloatValue).Value;
            noiseRaitoManual = (DataValueConverter.ConvertToDataValue(manual, Datatype.Float) as FloatValue).Value;
            return true;
        }
    }
}
