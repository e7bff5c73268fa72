/*
 * Persistable wrapper around ProcessDataInfo. The KnownType attributes let DataContractSerializer
 * handle the listed IOSignalInfo variants inside it, and ExtensionData keeps unknown members
 * through a round trip.
 */
using System.Runtime.Serialization;
using Fdt.Dtm.IO;
using Fdt.Dtm.IO.Hart;

namespace Fdt.Dtm.Infrastructure
{
    [DataContract]
    [KnownType(typeof(IOSignalInfo<ProtocolIOSignalInfo>))]
    [KnownType(typeof(IOSignalInfo<HartIOSignalInfo>))]
    [KnownType(typeof(HartIOSignalInfo))]
    [KnownType(typeof(IOSignalInfo))]
    public sealed class YProcessDataInfo : IExtensibleDataObject
    {
        [DataMember]
        public const string PersistencyKey = "WelbetorProcessData";
        public ExtensionDataObject ExtensionData { get; set; }
        [DataMember]
        public ProcessDataInfo ProcessDataInfo { get; set; }
    }
}
