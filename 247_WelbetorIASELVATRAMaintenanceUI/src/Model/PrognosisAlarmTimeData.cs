/*
 * Keeps the prognosis alarm time as a ushort. The value is filled either by a device read through
 * ParseResponseMessage or locally through UpdatePrognosisAlarmTimeValue. Both paths raise the same
 * update event, so listeners cannot tell which path changed the value.
 */
using System.Linq;
using Welbetor.IA.SELVATRA.Maintenance.Datatypes;

namespace Welbetor.IA.SELVATRA.Maintenance.UI.Model
{
    public class PrognosisAlarmTimeData : MonitorBaseDataUpdater<ReadPrognosisAlarmTimeRequestMessage, ReadPrognosisAlarmTimeResponseMessage>
    {
        /// <summary>
        /// The current prognosis alarm time value read from Device.
        /// </summary>
        public ushort PrognosisAlarmTimeValue { get; set; }

        protected override ReadPrognosisAlarmTimeRequestMessage CreateRequestMessage()
        {
            return new ReadPrognosisAlarmTimeRequestMessage();
        }

        protected override void ParseResponseMessage(ReadPrognosisAlarmTimeResponseMessage response)
        {
            PrognosisAlarmTimeValue = response.PrognosisAlarmTimeValue;
            RaiseDataUpdateEvent();
        }

        /// <summary>
        /// Updates Prognosis Alarm Time directly.
        /// </summary>
        public void UpdatePrognosisAlarmTimeValue(ushort prognosisAlarmTimeValue)
        {
            // Changes only the local value; nothing in this class sends it to the device.
            PrognosisAlarmTimeValue = prognosisAlarmTimeValue;
            RaiseDataUpdateEvent();
        }
    }
}
