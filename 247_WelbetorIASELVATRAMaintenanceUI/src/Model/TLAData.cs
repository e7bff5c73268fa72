/*
 * Keeps one float TLA value. It is read from the device or set locally through UpdateTLAValue, and
 * both paths raise the update event.
 */
using Welbetor.IA.SELVATRA.Maintenance.Datatypes;

namespace Welbetor.IA.SELVATRA.Maintenance.UI.Model
{
    public class TLAData : MonitorBaseDataUpdater<ReadTLARequestMessage, ReadTLAResponseMessage>
    {
        public float TLAValue { get; set; }

        protected override ReadTLARequestMessage CreateRequestMessage()
        {
            return new ReadTLARequestMessage();
        }

        protected override void ParseResponseMessage(ReadTLAResponseMessage response)
        {
            TLAValue = response.TLAValue;
            RaiseDataUpdateEvent();
        }

        public void UpdateTLAValue(float tlaValue)
        {
            // Local change only; nothing is sent to the device here.
            TLAValue = tlaValue;
            RaiseDataUpdateEvent();
        }
    }
}
