using System.Runtime.Serialization;

namespace Welbetor.IA.VerificationTool.Datatypes
{
    [DataContract]
    public enum VerificationModeType
    {
        /// <summary>
        /// Noflow is 0 and Flow is 1 by position.
        /// </summary>
        [EnumMember]
        Noflow,
        [EnumMember]
        Flow
    }
}
