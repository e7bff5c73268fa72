/*
 * Keeps the prognosis execution value as a UInt32. It is read from the device inside the
 * PrognosisInfos part of the response, or set locally through UpdatePrognosisExecution. Either
 * path raises the update event afterwards.
 */
using System;
using System.Linq;
using Welbetor.IA.SELVATRA.Maintenance.Datatypes;

namespace Welbetor.IA.SELVATRA.Maintenance.UI.Model
{
    public class PrognosisExecutionData : MonitorBaseDataUpdater<ReadPrognosisInfoRequestMessage, ReadPrognosisInfoResponseMessage>
    {
        /// <summary>
        /// The  prognosis execution value  read from Device.
        /// </summary>
        public UInt32 PrognosisExecution { get; set; }
    
        protected override ReadPrognosisInfoRequestMessage CreateRequestMessage()
        {
            return new ReadPrognosisInfoRequestMessage();
        }

        protected override void ParseResponseMessage(ReadPrognosisInfoResponseMessage response)
        {
            // Only this one field of PrognosisInfos is kept. A null PrognosisInfos would make this
            // line throw.
            PrognosisExecution = response.PrognosisInfos.PrognosisExecution;
            RaiseDataUpdateEvent();
        }

        /// <summary>
        /// Updates PrognosisExecution directly.
        /// </summary>
        public void UpdatePrognosisExecution(UInt32 prognosisExecution)
        {
            PrognosisExecution = prognosisExecution;
            RaiseDataUpdateEvent();
        }

    }
}
