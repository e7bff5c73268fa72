using System.Collections.Generic;
using System.Linq;
using Welbetor.IA.Device.AdvFunc.Datatypes.Parameters;
using Welbetor.IA.Device.AdvFunc.Datatypes.Utility;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;

namespace Welbetor.IA.Dtm.SELVATRA.Maintenance.BL.HART.MessageHandlers
{
    /// <summary>
    /// What the parse halves of the read request handlers share.
    /// </summary>
    internal static class ResponseParser
    {
        /// <summary>
        /// The response values by id; a repeated id keeps the first value.
        /// </summary>
        /// <param name="resps">Responses</param>
        /// <returns>Values by id</returns>
        internal static Dictionary<string, DataValue> ValuesById(List<ReadParameterResponseInfo> resps)
        {
            Dictionary<string, DataValue> values = new Dictionary<string, DataValue>();
            resps.ForEach(r =>
                {
                    if (!values.ContainsKey(r.Id))
                    {
                        values.Add(r.Id, r.Value);
                    }
                });
            return values;
        }

        /// <summary>
        /// Parses "name coef" and "name 1" to "name 10" (logging or prognosis data). Each data
        /// block holds 16 one-byte samples and comes back reversed, so it is turned back to device
        /// order: 160 samples.
        /// </summary>
        /// <param name="resps">Responses</param>
        /// <param name="name">"Logging data" or "Prognosis data"</param>
        /// <param name="dataCoef">Data coef</param>
        /// <param name="datas">Datas</param>
        /// <returns>true, if every value was there</returns>
        internal static bool ParseDataBlocks(List<ReadParameterResponseInfo> resps, string name, out float dataCoef, out List<uint> datas)
        {
            Dictionary<string, DataValue> values = ValuesById(resps);

            dataCoef = float.NaN;
            datas = null;
            if (!values.ContainsKey(name + " coef") || !(values[name + " coef"] is BinaryByteArrayValue))
            {
                return false;
            }

            var blocks = new List<uint>();
            for (int i = 1; i <= 10; i++)
            {
                var block = values.ContainsKey(name + " " + i) ? values[name + " " + i] as BinaryByteArrayValue : null;
                if (block == null || block.Value == null || block.Value.Length != 16)
                {
                    return false;
                }

                blocks.AddRange(block.Value.Reverse().Select(b => (uint)b));
            }

            dataCoef = (DataValueConverter.ConvertToDataValue(values[name + " coef"], Datatype.Float) as FloatValue).Value;
            datas = blocks;
            return true;
        }
    }
}
