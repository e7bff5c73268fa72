/*
 * Reads two prognosis results from the device in one request: the estimated execution time and the
 * result value. ParseResponseMessage stores both as UInt32 and then raises the update event.
 */
using System;
using System.Linq;
using Welbetor.IA.SELVATRA.Maintenance.Datatypes;

namespace Welbetor.IA.SELVATRA.Maintenance.UI.Model
{
    public class PrognosisSensorData : MonitorBaseDataUpdater<ReadPrognosisResultParamtersRequestMessage, ReadPrognosisResultParamtersResponseMessage>
    {
        /// <summary>
        /// The prognosis execution estimate time read from Device.
        /// </summary>
        public UInt32 PrognosisEstimateTime { get; set; }

        /// <summary>
        /// The prognosis result read from Device.
        /// </summary>
        public UInt32 PrognosisResult { get; set; }

        protected override ReadPrognosisResultParamtersRequestMessage CreateRequestMessage()
        {
            return new ReadPrognosisResultParamtersRequestMessage();
        }

        protected override void ParseResponseMessage(ReadPrognosisResultParamtersResponseMessage response)
        {
            // Both fields are assigned before the event fires, so a listener never sees one new
            // value beside one old value.
            PrognosisEstimateTime = response.PrognosisEstimateTimeValue;
            PrognosisResult = response.PrognosisResultValue;
            RaiseDataUpdateEvent();
        }
    }
}
