/*
 * Response for a memory read: serialized Address and Length, the Data bytes and a success flag.
 * Nothing here ties Length to the size of Data.
 */
using System;
using System.Runtime.Serialization;

namespace Welbetor.IA.DRS.Service.Datatypes.Messages
{
    [DataContract]
    public class ReadMemoryResponseMessage: DRSServiceResponseMessage
    {
        [DataMember]
        public UInt32 Address{get;set;}
        [DataMember]
        public UInt32 Length{get;set;}
        [DataMember]
        public Byte[] Data{get;set;}
        [DataMember]
        public bool IsSucceed{get;set;}
    }
}
