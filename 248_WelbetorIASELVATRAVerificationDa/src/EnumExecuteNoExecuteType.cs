namespace Welbetor.IA.SELVATRA.Verification.Datatypes
{
    using System.Runtime.Serialization;



    /// <summary>
    /// EnumExecuteNoExecuteType
    /// </summary>
    [DataContract]
    public enum EnumExecuteNoExecuteType
    {
        /// <summary>
        /// Execute Cancel
        /// </summary>
        [EnumMember]
        ExecuteCancel = 0,

        /// <summary>
        /// Execute Analog Output Fixed
        /// </summary>
        [EnumMember]
        ExecuteAO = 1,

        /// <summary>
        /// Execute Pulse Output Fixed
        /// </summary>
        [EnumMember]
        ExecutePO = 2,

        /// <summary>
        /// Execute Status Output Fixed
        /// </summary>
        [EnumMember]
        ExecuteSO = 4
    }
}
