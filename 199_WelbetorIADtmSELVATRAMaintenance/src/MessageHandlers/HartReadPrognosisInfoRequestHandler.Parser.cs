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
    /// Parse half of the read prognosis info request handler.
    /// </summary>
    public partial class HartReadPrognosisInfoRequestHandler
    {
        /// <summary>
        /// Fills a PrognosisInfo from the ten prognosis values of command 213. Numbers come back in
        /// BitConverter order; the start and stop times are 3-byte dates (day, month, year since
        /// 1900) that come back reversed. A missing value throws, as in the select and type lookups.
        /// </summary>
        /// <param name="resps">Responses</param>
        /// <param name="infos">Prognosis information</param>
        /// <returns>true</returns>
        private bool ParsePrognosisInfoParamters(List<ReadParameterResponseInfo> resps, out PrognosisInfo infos)
        {
            Dictionary<string, DataValue> values = ResponseParser.ValuesById(resps);

            infos = new PrognosisInfo();
            infos.PrognosisExecution = (DataValueConverter.ConvertToDataValue(values["Prognosis execution"], Datatype.UInt, 1) as UIntValue).Value;
            infos.PrognosisSelectType = GetPrognosisSelectValue(values);
            infos.PrognosisPeriodValue = (ushort)(DataValueConverter.ConvertToDataValue(values["Prognosis period"], Datatype.UInt, 2) as UIntValue).Value;
            infos.PrognosisStartTimeValue = DateTimeUtility.ConvertToDate((values["Prognosis start time"] as BinaryByteArrayValue).Value.Reverse().ToArray());
            infos.PrognosisStopTimeValue = DateTimeUtility.ConvertToDate((values["Prognosis stop time"] as BinaryByteArrayValue).Value.Reverse().ToArray());
            infos.PrognosisLevelValue = (DataValueConverter.ConvertToDataValue(values["Prognosis level"], Datatype.Float) as FloatValue).Value;
            infos.PrognosisAlarmTimeValue = (ushort)(DataValueConverter.ConvertToDataValue(values["Prognosis alarm time"], Datatype.UInt, 2) as UIntValue).Value;
            infos.PrognosisEstimateTimeValue = (DataValueConverter.ConvertToDataValue(values["Prognosis estimate time"], Datatype.UInt, 2) as UIntValue).Value;
            infos.PrognosisResultValue = (DataValueConverter.ConvertToDataValue(values["Prognosis result"], Datatype.UInt, 1) as UIntValue).Value;
            infos.PrognosisTypeType = GetPrognosisTypeValue(values);
            return true;
        }
    }
}
