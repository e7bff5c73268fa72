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
    /// Parse half of the read prognosis time parameters request handler.
    /// </summary>
    public partial class HartReadPrognosisTimeParamtersRequestHandler
    {
        /// <summary>
        /// Parses the start and stop times, 3-byte dates (day, month, year since 1900) that come
        /// back reversed, and the 2-byte period; a missing value throws.
        /// </summary>
        /// <param name="resps">Responses</param>
        /// <param name="prognosisStartTimeValue">The prognosis start time value.</param>
        /// <param name="prognosisStopTimeValue">The prognosis stop time value.</param>
        /// <param name="prognosisPeriodValue">The prognosis period value.</param>
        /// <returns>true</returns>
        private bool ParsePrognosisTimeParamters(List<ReadParameterResponseInfo> resps, out DateTime prognosisStartTimeValue, out DateTime prognosisStopTimeValue, out uint prognosisPeriodValue)
        {
            Dictionary<string, DataValue> values = ResponseParser.ValuesById(resps);

            prognosisStartTimeValue = DateTimeUtility.ConvertToDate((values["Prognosis start time"] as BinaryByteArrayValue).Value.Reverse().ToArray());
            prognosisStopTimeValue = DateTimeUtility.ConvertToDate((values["Prognosis stop time"] as BinaryByteArrayValue).Value.Reverse().ToArray());
            prognosisPeriodValue = (DataValueConverter.ConvertToDataValue(values["Prognosis period"], Datatype.UInt, 2) as UIntValue).Value;
            return true;
        }
    }
}
