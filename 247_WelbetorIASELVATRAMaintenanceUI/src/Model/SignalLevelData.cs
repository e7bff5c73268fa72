/*
 * Keeps one float signal level. It is read from the device or set locally through
 * UpdateSignalLevelValue, and either path raises the update event.
 */
using Welbetor.IA.SELVATRA.Maintenance.Datatypes;

namespace Welbetor.IA.SELVATRA.Maintenance.UI.Model
{
    public class SignalLevelData : MonitorBaseDataUpdater<ReadSignalLevelRequestMessage, ReadSignalLevelResponseMessage>
    {
        public float SignalLevel { get; set; }

        protected override ReadSignalLevelRequestMessage CreateRequestMessage()
        {
            return new ReadSignalLevelRequestMessage();
        }

        protected override void ParseResponseMessage(ReadSignalLevelResponseMessage response)
        {
            SignalLevel = response.SignalLevel;
            RaiseDataUpdateEvent();
        }

        public void UpdateSignalLevelValue(float signalLevel)
        {
            SignalLevel = signalLevel;
            RaiseDataUpdateEvent();
        }

    }
}
