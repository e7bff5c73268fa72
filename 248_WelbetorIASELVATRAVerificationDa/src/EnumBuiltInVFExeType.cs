using System;
using System.Runtime.Serialization;

namespace Welbetor.IA.SELVATRA.Verification.Datatypes
{
    /// <summary>
    /// Built-in VF Execute
    /// implyed Type:P
    /// </summary>
    [DataContract]
    public enum EnumBuiltInVFExeType
    {
        /// <summary>
        /// Not execute
        /// </summary>
        [EnumMember]
        BuiltInVFExe_NotExecute = 0,

        /// <summary>
        /// Execute
        /// </summary>
        [EnumMember]
        BuiltInVFExe_Execute = 1,

        /// <summary>
        /// Cancel current Execute
        /// </summary>
        [EnumMember]
        BuiltInVFExe_Cancel = 2,

        /// <summary>
        /// Execute for Factory Result
        /// </summary>
        [EnumMember]
        BuiltInVFExe_ExecuteFactory = 3,

        /// <summary>
        /// Continue the current Execute
        /// </summary>
        [EnumMember]
        BuiltInVFExe_ContinueExecution = 4,
    }
}
