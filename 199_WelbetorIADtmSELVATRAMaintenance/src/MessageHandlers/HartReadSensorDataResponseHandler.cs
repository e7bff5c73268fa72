using System;
using System.Collections.Generic;
using System.Linq;
using Welbetor.IA.Device.AdvFunc.Datatypes.Parameters;
using Welbetor.IA.Device.AdvFunc.Datatypes.Utility;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Dtm.Device.AdvFunc.Interfaces;
using Welbetor.IA.Dtm.SELVATRA.Maintenance.BL.MessageHandlers;
using DataAccessError = Welbetor.IA.Device.AdvFunc.Datatypes.Parameters.DataAccessError;

namespace Welbetor.IA.Dtm.SELVATRA.Maintenance.BL.HART.MessageHandlers
{
    /// <summary>
    /// Read sensor data response handler
    /// </summary>
    /// <Project>IA V2.01 HART UTILITIES CONNECTION PACKAGE</Project>
    /// <ProjectCode>V201100</ProjectCode>
    /// <CreateDate>2016-07-15</CreateDate>
    public partial class HartReadSensorDataResponseHandler : ReadSensorDataResponseHandler
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="HartReadSensorDataResponseHandler" /> class.
        /// </summary>
        /// <param name="componentAdaptor">The component adaptor.</param>
        /// <CreateDate>2016/7/15</CreateDate>
        public HartReadSensorDataResponseHandler(IFunctionComponentAdaptor componentAdaptor)
            : base(componentAdaptor)
        { }

        /// <summary>
        /// Reads the sensor data.
        /// </summary>
        /// <param name="toReadFlowVelocity">if set to <c>true</c> [to read flow velocity].</param>
        /// <param name="toReadNoiseRatio">if set to <c>true</c> [to read noise ratio].</param>
        /// <param name="vortexFrequency">Vortex frequency</param>
        /// <param name="flowVelocity">Flow velocity</param>
        /// <param name="noiseRatio">Noise ratio</param>
        /// <param name="alarmNo">Alarm number</param>
        /// <param name="dateAndTime">Date and time</param>
        /// <param name="operationTime">Operation time</param>
        /// <param name="error">Read parameter error</param>
        /// <returns>Read flag</returns>
        /// <CreateDate>2016/7/15</CreateDate>
        protected override bool ReadSensorData(bool toReadFlowVelocity, bool toReadNoiseRatio, out float vortexFrequency, out float flowVelocity, out float noiseRatio, out string alarmNo, out DateTime dateAndTime, out string operationTime, out ParameterAccessError error)
        {
            // Stays null on success; it is set only from a failed response below.
            error = null;
            List<string> ids = new List<string>();
            // The optional ids are inserted in the middle of the list, so the request length
            // varies from 5 to 7. The parser is told the same two flags so it can match the
            // layout.
            ids.Add("Latch vortex frequency");

            if (toReadFlowVelocity)
            {
                ids.Add("Latch velocity");
            }
            if (toReadNoiseRatio)
            {
                ids.Add("Latch noise ratio");
            }

            // The latched alarm, date, time and operation time are always requested, whatever the
            // flags say.
            ids.Add("Latch alarm");
            ids.Add("Latch date");
            ids.Add("Latch time");
            ids.Add("Latch operation time");

            List<ReadParameterResponseInfo> resps = null;
            var ret = this.ComponentAdaptor.ReadParameter(ids, out resps);

            if (ret)
            {
                // The return value stays the transport result, because this parse step reports no
                // failure of its own.
                ParseSensorData(resps, toReadFlowVelocity, toReadNoiseRatio, out vortexFrequency, out flowVelocity, out noiseRatio, out alarmNo, out dateAndTime, out operationTime);
            }
            else
            {
                // On failure every output gets a sentinel: NaN, an empty string, or
                // DateTime.MinValue.
                vortexFrequency = float.NaN;
                flowVelocity = float.NaN;
                noiseRatio = float.NaN;
                alarmNo = string.Empty;
                dateAndTime = DateTime.MinValue;
                operationTime = string.Empty;

                // The first response carrying a real error is reported. The loop assumes the
                // adaptor has filled resps even when the read fails.
                foreach (var resp in resps)
                {
                    if (resp != null && resp.ErrorInfo != null && resp.ErrorInfo.Error != DataAccessError.None)
                    {
                        error = resp.ErrorInfo;
                        break;
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Parsers the date time.s
        /// </summary>
        /// <param name="dateBytes">The date bytes.</param>
        /// <param name="timeBytes">The time bytes.</param>
        /// <returns>DateTime.</returns>
        /// <CreateDate>2016/7/15</CreateDate>
        private DateTime ParserDateTime(byte[] dateBytes, byte[] timeBytes)
        {
            // The date bytes arrive in the opposite order to what ConvertToDate expects, so they
            // are reversed; the time bytes are passed as they are. The date and time parts are
            // then added into one DateTime.
            return DateTimeUtility.ConvertToDate(dateBytes.Reverse().ToArray()) + DateTimeUtility.ConvertToTime(timeBytes);
        }

        /// <summary>
        /// Gets the alarm no.
        /// </summary>
        /// <param name="status">The status.</param>
        /// <returns>System.String.</returns>
        /// <CreateDate>2016/7/15</CreateDate>
        private string GetAlarmNo(byte status)
        {
            // Maps the latched alarm status byte to its display text. Codes 0x00 to 0x07 are
            // known.
            Dictionary<byte, string> alarmNoDictionary = new Dictionary<byte, string>
            { 
                {0x00 ,"None"}, 
                {0x01 ,"Fluctuating"}, 
                {0x02 ,"Transient noise"}, 
                {0x03 ,"High vibration"}, 
                {0x04 ,"Critical vibration"}, 
                {0x05 ,"Flow sensor error"}, 
                {0x06 ,"Clogging"}, 
                {0x07 ,"Degradation"} 
            };

            // An unknown status gives an empty string rather than an exception, so a new device
            // code shows as blank.
            if (alarmNoDictionary.ContainsKey(status))
            {
                return alarmNoDictionary[status];
            }

            return string.Empty;
        }
    }
}
