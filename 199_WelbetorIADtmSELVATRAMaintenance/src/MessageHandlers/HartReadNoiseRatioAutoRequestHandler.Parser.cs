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
    /// Parse half of the read noise ratio (auto) request handler.
    /// </summary>
    public partial class HartReadNoiseRatioAutoRequestHandler
    {
        /// <summary>
        /// Parses "Noise ratio (auto)", a 4-byte float; a missing or short value does not parse.
        /// </summary>
        /// <param name="resps">Responses</param>
        /// <param name="noiseRatioAuto">Noise ratio (auto), NaN when it does not parse</param>
        /// <returns>true, if the value parsed</returns>
        private bool ParseNoiseRatioAuto(List<ReadParameterResponseInfo> resps, out float noiseRatioAuto)
        {
            noiseRatioAuto = float.NaN;
            var resp = resps.FirstOrDefault(r => r != null && r.Id == "Noise ratio (auto)");
            var value = resp == null ? null : resp.Value as BinaryByteArrayValue;
            if (value == null || value.Value == null || value.Value.Length != 4)
            {
                return false;
            }

            noiseRatioAuto = (DataValueConverter.ConvertToDataValue(value, Datatype.Float) as FloatValue).Value;
            return true;
        }
    }
}
