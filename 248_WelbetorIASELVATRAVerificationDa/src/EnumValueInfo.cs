using System.Runtime.Serialization;

namespace Welbetor.IA.SELVATRA.Verification.Datatypes
{
    /// <summary>
    /// Enum Capability
    /// </summary>
    [DataContract]
    public class EnumValueInfo
    {
        /// <summary>
        /// Enum Identity
        /// </summary>
        [DataMember]
        public string Id { get; set; }

        /// <summary>
        /// Enum Value
        /// </summary>
        [DataMember]
        public uint Value { get; set; }
    }
}
