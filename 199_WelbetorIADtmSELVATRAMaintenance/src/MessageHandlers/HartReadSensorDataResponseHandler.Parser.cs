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
    /// Parse half of the read sensor data response handler.
    /// </summary>
    public partial class HartReadSensorDataResponseHandler
    {
        /// <summary>
        /// Parses the latched sensor data. Values not asked for by the two flags stay NaN. The
        /// alarm byte becomes its text, the date and time one DateTime, and the 16-byte operation
        /// time, which comes back reversed, its text. A missing value throws.
        /// </summary>
        /// <returns>true</returns>
        private bool ParseSensorData(List<ReadParameterResponseInfo> resps, bool toReadFlowVelocity, bool toReadNoiseRatio, out float vortexFrequency, out float flowVelocity, out float noiseRatio, out string alarmNo, out DateTime dateAndTime, out string operationTime)
        {
            Dictionary<string, DataValue> values = ResponseParser.ValuesById(resps);

            vortexFrequency = (DataValueConverter.ConvertToDataValue(values["Latch vortex frequency"], Datatype.Float) as FloatValue).Value;
            flowVelocity = toReadFlowVelocity ? (DataValueConverter.ConvertToDataValue(values["Latch velocity"], Datatype.Float) as FloatValue).Value : float.NaN;
            noiseRatio = toReadNoiseRatio ? (DataValueConverter.ConvertToDataValue(values["Latch noise ratio"], Datatype.Float) as FloatValue).Value : float.NaN;
            alarmNo = GetAlarmNo((values["Latch alarm"] as BinaryByteArrayValue).Value[0]);
            dateAndTime = ParserDateTime((values["Latch date"] as BinaryByteArrayValue).Value, (values["Latch time"] as BinaryByteArrayValue).Value);
            operationTime = (DataValueConverter.ConvertToDataValue(values["Latch operation time"], Datatype.ASCIIString, 16, false, true) as StringValue).Value.TrimEnd('\0', ' ');
            return true;
        }
    }
}
