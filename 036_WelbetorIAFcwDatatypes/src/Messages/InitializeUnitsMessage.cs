/*
 * The request sends a bus ID string and an integer culture ID, both required when read; the
 * response has no members.
 */
using System.Runtime.Serialization;

namespace Welbetor.IA.Fcw.Datatypes.Messages
{
    [DataContract]
    public class InitializeUnitsRequestMessage : FcwRequestMessage
    {
        [DataMember(IsRequired = true)]
        public int CultureID { get; set; }
        [DataMember(IsRequired = true)]
        public string BusID { get; set; }
        /// <summary>
        /// The bus ID comes first here, the reverse of the property order in the class.
        /// </summary>
        public InitializeUnitsRequestMessage(string busID, int cultureID)
        {
            BusID = busID;
            CultureID = cultureID;
        }
    }

    [DataContract]
    public class InitializeUnitsResponseMessage : FcwResponseMessage
    {

    }
}
