using System;
using System.Runtime.Serialization;

namespace Welbetor.IA.SELVATRA.Verification.Datatypes
{
    /// <summary>
    /// Built-in VF Result History Switch
    /// implyed Type:PKT
    /// </summary>
    [DataContract]
    public enum EnumBuiltInVFSwitchType
    {
        /// <summary>
        /// The default value 0, used when no history selection has been made. It carries no summary
        /// comment.
        /// </summary>
        [EnumMember]
        BuiltInVFSwitch_NAN = 0,

        /// <summary>
        /// Latest Result
        /// </summary>
        [EnumMember]
        BuiltInVFSwitch_LatestResult = 1,

        /// <summary>
        /// Previous Result
        /// </summary>
        [EnumMember]
        BuiltInVFSwitch_PreviousResult = 2,

        /// <summary>
        /// Factory Result
        /// </summary>
        [EnumMember]
        BuiltInVFSwitch_FactoryResult = 3,
    }
}
