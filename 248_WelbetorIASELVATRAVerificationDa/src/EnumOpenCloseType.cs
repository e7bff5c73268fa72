namespace Welbetor.IA.SELVATRA.Verification.Datatypes
{
    using System.Runtime.Serialization;



    /// <summary>
    /// EnumOpenCloseType
    /// </summary>
    [DataContract]
    public enum EnumOpenCloseType
    {
        /// <summary>
        /// Open
        /// </summary>
        [EnumMember]
        Open = 0,

        /// <summary>
        /// Close
        /// </summary>
        [EnumMember]
        Close = 1
    }
}
