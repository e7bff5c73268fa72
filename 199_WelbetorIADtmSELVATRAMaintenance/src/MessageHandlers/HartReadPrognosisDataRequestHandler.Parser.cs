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
    /// Parse half of the read prognosis data request handler.
    /// </summary>
    public partial class HartReadPrognosisDataRequestHandler
    {
        /// <summary>
        /// Parses the coefficient and prognosis data 1 to 10. Each data block holds 16 one-byte
        /// samples and comes back reversed, so it is turned back to device order: 160 samples.
        /// </summary>
        /// <param name="resps">Responses</param>
        /// <param name="prognosisDataCoef">Prognosis data coef</param>
        /// <param name="prognosisDatas">Prognosis datas</param>
        /// <returns>true, if every value was there</returns>
        private bool ParsePrognosisData(List<ReadParameterResponseInfo> resps, out float prognosisDataCoef, out List<uint> prognosisDatas)
        {
            Dictionary<string, DataValue> values = new Dictionary<string, DataValue>();
            resps.ForEach(r =>
                {
                    if (!values.ContainsKey(r.Id))
                    {
                        values.Add(r.Id, r.Value);
                    }
                });

            prognosisDataCoef = float.NaN;
            prognosisDatas = null;
            if (!values.ContainsKey("Prognosis data coef") || !(values["Prognosis data coef"] is BinaryByteArrayValue))
            {
                return false;
            }

            var datas = new List<uint>();
            for (int i = 1; i <= 10; i++)
            {
                var block = values.ContainsKey("Prognosis data " + i) ? values["Prognosis data " + i] as BinaryByteArrayValue : null;
                if (block == null || block.Value == null || block.Value.Length != 16)
                {
                    return false;
                }

                datas.AddRange(block.Value.Reverse().Select(b => (uint)b));
            }

            prognosisDataCoef = (DataValueConverter.ConvertToDataValue(values["Prognosis data coef"], Datatype.Float) as FloatValue).Value;
            prognosisDatas = datas;
            return true;
        }
    }
}
