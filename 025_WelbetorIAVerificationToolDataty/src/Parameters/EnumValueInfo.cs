using System;
using System.Runtime.Serialization;

namespace Welbetor.IA.VerificationTool.Datatypes.Parameters
{
    /// <summary>
    /// Enum variable information of parameter
    /// </summary>
    [DataContract]
    public class EnumValueInfo
    {
        /// <summary>
        /// Name of enum
        /// </summary>
        [DataMember]
        public string Id { get; set; }

        /// <summary>
        /// Value of enum
        /// </summary>
        [DataMember]
        public UInt32 Value { get; set; }
    }
}
