using System;
using System.Runtime.Serialization;
using Welbetor.IA.WPF.Toolkit.MVVM.Attributes;

namespace Welbetor.IA.SELVATRA.Verification.Datatypes
{
    /// <summary>
    /// Built-in VF
    /// implyed Type: PKT
    /// </summary>
    [DataContract]
    [Flags]
    public enum BuiltinVerificationOptionType
    {
        /// <summary>
        /// No Option
        /// </summary>
        [EnumMember]
        No_Option = 0,

        /// <summary>
        /// Sensor Circuit
        /// </summary>
        [EnumMember]
        Sensor_Circuit = 1,

        /// <summary>
        /// Signal Processing Circuit
        /// </summary>
        [EnumMember]
        Signal_Processing_Circuit = 1 << 1,

        /// <summary>
        /// Calculation Circuit
        /// </summary>
        [EnumMember]
        Calculation_Circuit = 1 << 2,

        /// <summary>
        /// Alarm Check
        /// </summary>
        [EnumMember]
        Alarm_Check = 1 << 3,

        /// <summary>
        /// Alarm History Check
        /// </summary>
        [EnumMember]
        Alarm_History_Check = 1 << 4
    }

    /// <summary>
    /// This enum has no DataContract or EnumMember attributes, unlike its neighbours. Each value's
    /// label is looked up from resources by its StringId, so renaming a StringId breaks the label.
    /// </summary>
    public enum CircuitStatusResults : int
    {
        /// <summary>
        /// Unknown
        /// </summary>
        [LocalizedDescription(ResourceType = typeof(Resources.Resources), StringId = "Label_Result_Unknown")]
        Unknown = 0,

        /// <summary>
        /// Pass, Success
        /// </summary>
        [LocalizedDescription(ResourceType = typeof(Resources.Resources), StringId = "Label_Result_Pass")]
        Pass = 1,

        /// <summary>
        /// Failure
        /// </summary>
        [LocalizedDescription(ResourceType = typeof(Resources.Resources), StringId = "Label_Result_Failure")]
        Failure = 2,

        /// <summary>
        /// Cancel
        /// </summary>
        [LocalizedDescription(ResourceType = typeof(Resources.Resources), StringId = "Label_Result_Cancel")]
        Cancel = 3,

        /// <summary>
        /// Skip
        /// </summary>
        [LocalizedDescription(ResourceType = typeof(Resources.Resources), StringId = "Label_Result_Skip")]
        Skip = 4
    }
}
