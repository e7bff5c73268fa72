using System;
using System.Linq;
using Welbetor.IA.SELVATRA.Maintenance.Datatypes;

namespace Welbetor.IA.SELVATRA.Maintenance.UI.Model
{
    /// <summary>
    /// Polls the prognosis start time, stop time and period in a single request.
    /// </summary>
    public class PrognosisLoggingSensorData : MonitorBaseDataUpdater<ReadPrognosisTimeParamtersRequestMessage, ReadPrognosisTimeParamtersResponseMessage>
    {
        /// <summary>
        /// The prognosis start time dateTime  read from Device.
        /// </summary>
        public DateTime PrognosisStartTime { get; set; }

        /// <summary>
        /// The prognosis stop time dateTime  read from Device.
        /// </summary>
        public DateTime PrognosisStopTime { get; set; }

        /// <summary>
        /// The period measure time  read from Device.
        /// </summary>
        public UInt32 PrognosisPeriod { get; set; }

        protected override ReadPrognosisTimeParamtersRequestMessage CreateRequestMessage()
        {
            return new ReadPrognosisTimeParamtersRequestMessage();
        }

        protected override void ParseResponseMessage(ReadPrognosisTimeParamtersResponseMessage response)
        {
            PrognosisStartTime = response.PrognosisStartTimeValue;
            PrognosisStopTime = response.PrognosisStopTimeValue;
            // The response's PrognosisPeriodValue fills PrognosisPeriod, which is unrelated to
            // PrognosisPeriodData.
            PrognosisPeriod = response.PrognosisPeriodValue;
            RaiseDataUpdateEvent();
        }
    }
}
