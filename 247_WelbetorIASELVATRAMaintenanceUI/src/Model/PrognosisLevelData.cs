/*
 * Keeps the prognosis level as a float. ParseResponseMessage fills it from a device read, and
 * UpdatePrognosisLevelValue sets it locally. Both raise the same update event.
 */
using System.Linq;
using Welbetor.IA.SELVATRA.Maintenance.Datatypes;

namespace Welbetor.IA.SELVATRA.Maintenance.UI.Model
{
    public class PrognosisLevelData : MonitorBaseDataUpdater<ReadPrognosisLevelRequestMessage, ReadPrognosisLevelResponseMessage>
    {
        /// <summary>
        /// The current prognosis level value read from Device.
        /// </summary>
        public float PrognosisLevelValue { get; set; }

        protected override ReadPrognosisLevelRequestMessage CreateRequestMessage()
        {
            return new ReadPrognosisLevelRequestMessage();
        }

        protected override void ParseResponseMessage(ReadPrognosisLevelResponseMessage response)
        {
            PrognosisLevelValue = response.PrognosisLevelValue;
            RaiseDataUpdateEvent();
        }

        /// <summary>
        /// Updates PrognosisLevelValue directly.
        /// </summary>
        public void UpdatePrognosisLevelValue(float prognosisLevelValue)
        {
            // Local change only. Listeners receive the same event as after a device read.
            PrognosisLevelValue = prognosisLevelValue;
            RaiseDataUpdateEvent();
        }

    }
}
