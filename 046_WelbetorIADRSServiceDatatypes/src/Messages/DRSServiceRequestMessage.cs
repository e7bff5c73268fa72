/*
 * Defines serializable request messages for a data contract serializer: an abstract base that
 * carries a request identifier, and a memory read request with a start address and a length.
 */
using System;
using System.Runtime.Serialization;
using Welbetor.IA.AdvanceFunction.UI.DataTypes;

namespace Welbetor.IA.DRS.Service.Datatypes.Messages
{
    #region Basic Request message

    /// <summary>
    /// The KnownType attributes let the serializer accept these derived types wherever the abstract
    /// base type is declared.
    /// </summary>
    [DataContract]
    [KnownType(typeof(GetParameterValueRequestMessage))]
    [KnownType(typeof(ReadParameterRequestMessage))]
    [KnownType(typeof(ReadMemoryRequestMessage))]
    [KnownType(typeof(ClearRecoverCountRequestMessage))]
    public abstract class DRSServiceRequestMessage : AdvanceFunctionRequestMessage
    {
        [DataMember]
        public string RequestId { get; protected set; }

    }
    #endregion
    #region KnownType Request messages

    [DataContract]
    public class ReadMemoryRequestMessage : DRSServiceRequestMessage
    {
        [DataMember]
        public UInt32 Address { get; set; }

        [DataMember]
        public uint Length { get; set; }
    }
    #endregion
}
