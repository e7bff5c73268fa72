/*
 * Lists the IO types, each carrying a localized label taken from the resource string
 * Label_IOType_N, where N is the member's numeric value.
 */
using Welbetor.IA.WPF.Toolkit.MVVM.Attributes;

namespace Welbetor.IA.VerificationTool.UI.Report
{
    public enum IOTypes
    {
        /// <summary>
        /// Values run on from 0 with no gaps, so IOType_JT is 20 and its label id ends in _20.
        /// </summary>
        [LocalizedDescription(ResourceType = typeof(Resources.Resources), StringId = "Label_IOType_0")]
        IOType_None = 0,
        [LocalizedDescription(ResourceType = typeof(Resources.Resources), StringId = "Label_IOType_1")]
        IOType_JA,
        [LocalizedDescription(ResourceType = typeof(Resources.Resources), StringId = "Label_IOType_2")]
        IOType_JB,
        [LocalizedDescription(ResourceType = typeof(Resources.Resources), StringId = "Label_IOType_3")]
        IOType_JC,
        [LocalizedDescription(ResourceType = typeof(Resources.Resources), StringId = "Label_IOType_4")]
        IOType_JD,
        [LocalizedDescription(ResourceType = typeof(Resources.Resources), StringId = "Label_IOType_5")]
        IOType_JE,
        [LocalizedDescription(ResourceType = typeof(Resources.Resources), StringId = "Label_IOType_6")]
        IOType_JF,
        [LocalizedDescription(ResourceType = typeof(Resources.Resources), StringId = "Label_IOType_7")]
        IOType_JG,
        [LocalizedDescription(ResourceType = typeof(Resources.Resources), StringId = "Label_IOType_8")]
        IOType_JH,
        [LocalizedDescription(ResourceType = typeof(Resources.Resources), StringId = "Label_IOType_9")]
        IOType_JJ,
        [LocalizedDescription(ResourceType = typeof(Resources.Resources), StringId = "Label_IOType_10")]
        IOType_JK,
        [LocalizedDescription(ResourceType = typeof(Resources.Resources), StringId = "Label_IOType_11")]
        IOType_JL,
        [LocalizedDescription(ResourceType = typeof(Resources.Resources), StringId = "Label_IOType_12")]
        IOType_JM,
        [LocalizedDescription(ResourceType = typeof(Resources.Resources), StringId = "Label_IOType_13")]
        IOType_JN,
        /// <summary>
        /// IOType_M0 and IOType_M2 sit between the J codes, with values 14 and 15, and JP follows
        /// at 16.
        /// </summary>
        [LocalizedDescription(ResourceType = typeof(Resources.Resources), StringId = "Label_IOType_14")]
        IOType_M0,
        [LocalizedDescription(ResourceType = typeof(Resources.Resources), StringId = "Label_IOType_15")]
        IOType_M2,
        [LocalizedDescription(ResourceType = typeof(Resources.Resources), StringId = "Label_IOType_16")]
        IOType_JP,
        [LocalizedDescription(ResourceType = typeof(Resources.Resources), StringId = "Label_IOType_17")]
        IOType_JQ,
        [LocalizedDescription(ResourceType = typeof(Resources.Resources), StringId = "Label_IOType_18")]
        IOType_JR,
        [LocalizedDescription(ResourceType = typeof(Resources.Resources), StringId = "Label_IOType_19")]
        IOType_JS,
        [LocalizedDescription(ResourceType = typeof(Resources.Resources), StringId = "Label_IOType_20")]
        IOType_JT,
        /// <summary>
        /// It has no label attribute; at 21 it is one past the last real type, so it can serve as a
        /// count or a loop bound.
        /// </summary>
        IOType_MAX
    }
}
