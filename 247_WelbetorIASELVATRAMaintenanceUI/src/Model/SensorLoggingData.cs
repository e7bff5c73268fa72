/*
 * Reads the sensor logging data: a coefficient and a list of raw UInt32 samples.
 * ParseResponseMessage stores both, then raises the update event.
 */
using System;
using System.Collections.Generic;
using Welbetor.IA.SELVATRA.Maintenance.Datatypes;

namespace Welbetor.IA.SELVATRA.Maintenance.UI.Model
{
    public class SensorLoggingData : MonitorBaseDataUpdater<ReadLoggingDataRequestMessage, ReadLoggingDataResponseMessage>
    {
        public float LoggingDataCoef { get; set; }
        public List<UInt32> LoggindDatas { get; set; }

        protected override ReadLoggingDataRequestMessage CreateRequestMessage()
        {
            return new ReadLoggingDataRequestMessage();
        }

        protected override void ParseResponseMessage(ReadLoggingDataResponseMessage response)
        {
            LoggingDataCoef = response.LoggingDataCoef;
            // The list comes from the response as it is, and is null before the first read.
            LoggindDatas = response.LoggindDatas;
            RaiseDataUpdateEvent();
        }
    }
}
