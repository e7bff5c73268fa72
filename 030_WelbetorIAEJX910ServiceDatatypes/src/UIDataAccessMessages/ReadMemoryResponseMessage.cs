/*
 * Carries a memory read result: the Address and Length it covers, the raw Data bytes, and
 * IsSucceed telling whether the read worked.
 */
namespace Welbetor.IA.EJX910.Service.Datatypes.UIDataAccessMessages
{
    using System.Runtime.Serialization;

    [DataContract]
    public class ReadMemoryResponseMessage : ServiceResponseMessage
    {
        [DataMember]
        public uint Address { get; set; } 
        [DataMember]
        public uint Length { get; set; }
        [DataMember]
        public byte[] Data { get; set; }
        [DataMember]
        public bool IsSucceed { get; set; }

    }
}
