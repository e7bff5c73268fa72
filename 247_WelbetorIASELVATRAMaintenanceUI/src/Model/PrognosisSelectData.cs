/*
 * Keeps which prognosis is selected, as a PrognosisSelectTypes value. It is read from the device
 * through ParseResponseMessage or set locally through UpdatePrognosisSelectType, and both raise
 * the update event.
 */
using System.Linq;
using Welbetor.IA.SELVATRA.Maintenance.Datatypes;

namespace Welbetor.IA.SELVATRA.Maintenance.UI.Model
{
    public class PrognosisSelectData : MonitorBaseDataUpdater<ReadPrognosisSelectRequestMessage, ReadPrognosisSelectResponseMessage>
    {
        /// <summary>
        /// The select prognosis value  read from Device.
        /// </summary>
        public PrognosisSelectTypes PrognosisSelectType { get; set; }
    
        protected override ReadPrognosisSelectRequestMessage CreateRequestMessage()
        {
            return new ReadPrognosisSelectRequestMessage();
        }

        protected override void ParseResponseMessage(ReadPrognosisSelectResponseMessage response)
        {
            // The response value passes through ToUIType before it is stored.
            // UpdatePrognosisSelectType stores its argument without that step.
            PrognosisSelectType = response.PrognosisSelectType.ToUIType();
            RaiseDataUpdateEvent();
        }

        /// <summary>
        /// Updates PrognosisSelectType directly.
        /// </summary>
        public void UpdatePrognosisSelectType(PrognosisSelectTypes prognosisSelectType)
        {
            PrognosisSelectType = prognosisSelectType;
            RaiseDataUpdateEvent();
        }

    }
}
