/*
 * Reads the prognosis data: a coefficient and a list of raw UInt32 samples. ParseResponseMessage
 * stores both, then raises the update event.
 */
using System;
using System.Collections.Generic;
using Welbetor.IA.SELVATRA.Maintenance.Datatypes;

namespace Welbetor.IA.SELVATRA.Maintenance.UI.Model
{
    public class SensorPrognosisData : MonitorBaseDataUpdater<ReadPrognosisDataRequestMessage, ReadPrognosisDataResponseMessage>
    {
        public float PrognosisDataCoef { get; set; }
        public List<UInt32> PrognosisDatas { get; set; }

        protected override ReadPrognosisDataRequestMessage CreateRequestMessage()
        {
            return new ReadPrognosisDataRequestMessage();
        }

        protected override void ParseResponseMessage(ReadPrognosisDataResponseMessage response)
        {
            PrognosisDataCoef = response.PrognosisDataCoef;
            // The list is taken from the response as it is, and is null before the first read.
            PrognosisDatas = response.PrognosisDatas;
            RaiseDataUpdateEvent();
        }
    }
}
