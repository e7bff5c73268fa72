/*
 * Reads live sensor values. Two flags set before a read are copied into the request. The
 * response's vortex frequency, flow velocity, noise ratio, alarm number, time stamp and operation
 * time are stored, then the update event is raised.
 */
using System;
using Welbetor.IA.SELVATRA.Maintenance.Datatypes;

namespace Welbetor.IA.SELVATRA.Maintenance.UI.Model
{
    public class SensorData : MonitorBaseDataUpdater<ReadSensorDataRequestMessage, ReadSensorDataResponseMessage>
    {
        public bool ToReadFlowVelocity { get; set; }
        public bool ToReadNoiseRatio { get; set; }

        public float VortexFrequency { get; set; }
        public float FlowVelocity { get; set; }
        public float LatchNoiseRatio { get; set; }
        public string AlarmNo { get; set; }
        public DateTime DateAndTime { get; set; }
        public string OperationTime { get; set; }

        protected override ReadSensorDataRequestMessage CreateRequestMessage()
        {
            // The flags are read when the request is built, so a change takes effect from the next
            // request onward.
            return new ReadSensorDataRequestMessage() {ToReadFlowVelocity = ToReadFlowVelocity, ToReadNoiseRatio= ToReadNoiseRatio};
        }

        protected override void ParseResponseMessage(ReadSensorDataResponseMessage response)
        {
            VortexFrequency = response.VortexFrequency;
            FlowVelocity = response.FlowVelocity;
            // The response's NoiseRatio is stored under the name LatchNoiseRatio.
            LatchNoiseRatio = response.NoiseRatio;
            AlarmNo = response.AlarmNo;
            DateAndTime = response.DateAndTime;
            OperationTime = response.OperationTime;
            RaiseDataUpdateEvent();
        }
    }
}
