/*
 * Request for mode selection information for one bus, given with a numeric culture ID. Both
 * members are required, so a payload missing either fails to deserialize.
 */
using System.Runtime.Serialization;
using Welbetor.IA.Fcw.Datatypes.Messages;
using Welbetor.IA.Fcw.Calculations.Datatypes.Expand;

namespace Welbetor.IA.ExpandFcw.Datatypes.Messages
{
    [DataContract]
    public class GetModeSelectionInfoRequestMessage : FcwRequestMessage
    {
        [DataMember(IsRequired = true)]
        public int CultureID { get; set; }

        [DataMember(IsRequired = true)]
        public string BusID { get; set; }

        /// <summary>
        /// The parameter order (bus, then culture) differs from the declaration order of the
        /// properties.
        /// </summary>
        public GetModeSelectionInfoRequestMessage(string busID, int cultureID)
        {
            BusID = busID;
            CultureID = cultureID;
        }
    }
}
