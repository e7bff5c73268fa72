/*
 * Asks for a block of memory given by a start Address and a Length, both unsigned, so neither can
 * be negative.
 */
namespace Welbetor.IA.EJX910.Service.Datatypes.UIDataAccessMessages
{
    using System.Runtime.Serialization;

    [DataContract]
    public class ReadMemoryRequestMessage : ServiceRequestMessage
    {
        [DataMember]
        public uint Address { get; set; }
        [DataMember]
        public uint Length { get; set; }
    }
}
