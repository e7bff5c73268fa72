/*
 * Asks for mode-selection data for one bus ID, using a culture ID, presumably for localized text.
 */
using System.Runtime.Serialization;

namespace Welbetor.IA.Dyf.Fcw.Datatypes.Messages
{
    [DataContract]
    public class GetModeSelectionInfoRequestMessage : FcwRequestMessage
    {
        /// <summary>
        /// The argument order here does not affect the wire format.
        /// </summary>
        public GetModeSelectionInfoRequestMessage(string busID, int cultureID)
        {
            BusID = busID;
            CultureID = cultureID;
        }

        /// <summary>
        /// With no Order set, DataContractSerializer writes members alphabetically, so BusID goes
        /// before CultureID whatever the declaration order.
        /// </summary>
        [DataMember(IsRequired = true)]
        public int CultureID { get; set; }
        [DataMember(IsRequired = true)]
        public string BusID { get; set; }
    }
}
