/*
 * Keeps the selected prognosis type as a PrognosisTypeTypes value. It is read from the device or
 * set locally through UpdatePrognosisTypeType, and both paths raise the update event.
 */
using System.Linq;
using Welbetor.IA.SELVATRA.Maintenance.Datatypes;

namespace Welbetor.IA.SELVATRA.Maintenance.UI.Model
{
    public class PrognosisTypeData : MonitorBaseDataUpdater<ReadPrognosisTypeRequestMessage, ReadPrognosisTypeResponseMessage>
    {
        /// <summary>
        /// The select prognosis type  read from Device.
        /// </summary>
        public PrognosisTypeTypes PrognosisTypeType { get; set; }
    
        protected override ReadPrognosisTypeRequestMessage CreateRequestMessage()
        {
            return new ReadPrognosisTypeRequestMessage();
        }

        protected override void ParseResponseMessage(ReadPrognosisTypeResponseMessage response)
        {
            // Read values go through ToUIType first, while local updates store the given value as
            // it is.
            PrognosisTypeType = response.PrognosisTypeType.ToUIType();
            RaiseDataUpdateEvent();
        }

        /// <summary>
        /// Updates PrognosisTypeType directly.
        /// </summary>
        public void UpdatePrognosisTypeType(PrognosisTypeTypes prognosisTypeType)
        {
            PrognosisTypeType = prognosisTypeType;
            RaiseDataUpdateEvent();
        }
    }
}
