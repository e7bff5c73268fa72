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
    /// Parse half of the read TP2 and P wave data request handler.
    /// </summary>
    public partial class HartReadTP2AndPWaveDatasRequestHandler
    {
        /// <summary>
        /// Parses the sampling frequency, the TP2 wave (10 blocks of 16 signed bytes in device
        /// order: 160 samples) and the P wave (10 2-byte words, 16 pulse bits each, least
        /// significant first: 160 samples). A missing or short block does not parse.
        /// </summary>
        /// <param name="resps">Responses</param>
        /// <param name="latchSamplingFrequency">Latch sampling frequency</param>
        /// <param name="tp2Wave">TP2 wave data</param>
        /// <param name="pWave">P wave data</param>
        /// <returns>true, if every value parsed</returns>
        private bool ParseWaveData(List<ReadParameterResponseInfo> resps, out float latchSamplingFrequency, out List<int> tp2Wave, out List<uint> pWave)
        {
            Dictionary<string, DataValue> values = ResponseParser.ValuesById(resps);

            latchSamplingFrequency = float.NaN;
            tp2Wave = null;
            pWave = null;

            var frequency = values.ContainsKey("Latch sampling frequency") ? values["Latch sampling frequency"] as BinaryByteArrayValue : null;
            if (frequency == null || frequency.Value == null || frequency.Value.Length != 4)
            {
                return false;
            }

            var tp2 = new List<int>();
            var p = new List<uint>();
            for (int i = 1; i <= 10; i++)
            {
                var tp2Block = values.ContainsKey("Latch TP2 data " + i) ? values["Latch TP2 data " + i] as BinaryByteArrayValue : null;
                var pBlock = values.ContainsKey("Latch P data " + i) ? values["Latch P data " + i] as BinaryByteArrayValue : null;
                if (tp2Block == null || tp2Block.Value == null || tp2Block.Value.Length != 16
                    || pBlock == null || pBlock.Value == null || pBlock.Value.Length != 2)
                {
                    return false;
                }

                tp2.AddRange(GetSBytes(tp2Block.Value).Select(s => (int)s));
                p.AddRange(ConverLatchPDataValue(BitConverter.ToUInt16(pBlock.Value, 0)));
            }

            latchSamplingFrequency = (DataValueConverter.ConvertToDataValue(frequency, Datatype.Float) as FloatValue).Value;
            tp2Wave = tp2;
            pWave = p;
            return true;
        }
    }
}
