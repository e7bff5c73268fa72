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
    /// Parse half of the read prognosis result parameters request handler.
    /// </summary>
    public partial class HartReadPrognosisResultParamtersRequestHandler
    {
        /// <summary>
        /// Parses the 2-byte estimate time and the 1-byte result; a missing value throws.
        /// </summary>
        /// <param name="resps">Responses</param>
        /// <param name="prognosisEstimateTimeValue">The prognosis estimate time value.</param>
        /// <param name="prognosisResultValue">The prognosis result value.</param>
        /// <returns>true</returns>
        private bool ParsePrognosisResultParamters(List<ReadParameterResponseInfo> resps, out uint prognosisEstimateTimeValue, out uint prognosisResultValue)
        {
            Dictionary<string, DataValue> values = ResponseParser.ValuesById(resps);

            prognosisEstimateTimeValue = (DataValueConverter.ConvertToDataValue(values["Prognosis estimate time"], Datatype.UInt, 2) as UIntValue).Value;
            prognosisResultValue = (DataValueConverter.ConvertToDataValue(values["Prognosis result"], Datatype.UInt, 1) as UIntValue).Value;
            return true;
        }
    }
}
