/*
 * Keeps the prognosis period as a ushort. It is read from the device by ParseResponseMessage or
 * set locally by UpdatePrognosisPeriodValue, and both paths then raise the update event.
 */
using System.Linq;
using Welbetor.IA.SELVATRA.Maintenance.Datatypes;

namespace Welbetor.IA.SELVATRA.Maintenance.UI.Model
{
    public class PrognosisPeriodData : MonitorBaseDataUpdater<ReadPrognosisPeriodRequestMessage, ReadPrognosisPeriodResponseMessage>
    {
        /// <summary>
        /// The current prognosis period value read from Device.
        /// </summary>
        public ushort PrognosisPeriodValue { get; set; }

        protected override ReadPrognosisPeriodRequestMessage CreateRequestMessage()
        {
            return new ReadPrognosisPeriodRequestMessage();
        }

        protected override void ParseResponseMessage(ReadPrognosisPeriodResponseMessage response)
        {
            PrognosisPeriodValue = response.PrognosisPeriodValue;
            RaiseDataUpdateEvent();
        }

        /// <summary>
        /// Updates PrognosisPeriodValue directly.
        /// </summary>
        public void UpdatePrognosisPeriodValue(ushort prognosisPeriodValue)
        {
            // Updates the in-memory value only; no request is built or sent here.
            PrognosisPeriodValue = prognosisPeriodValue;
            RaiseDataUpdateEvent();
        }
    }
}
