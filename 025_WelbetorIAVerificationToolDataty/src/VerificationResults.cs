using Welbetor.IA.VerificationTool.Resources;
using Welbetor.IA.WPF.Toolkit.MVVM.Attributes;

namespace Welbetor.IA.VerificationTool.Datatypes
{
    /// <summary>
    /// Verification Result Type
    /// </summary>
    [System.Serializable]
    public enum VerificationResults : int
    {
        /// <summary>
        /// Blank
        /// </summary>
        [LocalizedDescription(ResourceType = typeof(Resources.Resources), StringId = "Label_Result_Blank")]
        Blank = 0,

        /// <summary>
        /// NA
        /// </summary>
        [LocalizedDescription(ResourceType = typeof(Resources.Resources), StringId = "Label_Result_NA")]
        NA = 1,

        /// <summary>
        /// Unknown
        /// </summary>
        [LocalizedDescription(ResourceType = typeof(Resources.Resources), StringId = "Label_Result_Unknown")]
        Unknown = 2,

        /// <summary>
        /// Failed
        /// </summary>
        [LocalizedDescription(ResourceType = typeof(Resources.Resources), StringId = "Label_Result_Failed")]
        Failed = 3,

        /// <summary>
        /// Passed
        /// </summary>
        [LocalizedDescription(ResourceType = typeof(Resources.Resources), StringId = "Label_Result_Passed")]
        Passed = 4,

        /// <summary>
        /// States the verification UI records beside the five above.
        /// </summary>
        Unexecuted = 5,
        NG = 6,
        Skip = 7,
        NotVerify = 8,
        NotTested = 9,
        Preserved = 10,
        NotTestable = 11,
        OpenLoop = 12,
        Other = 13,

        /// <summary>
        /// Second names the verification UI uses for the states above.
        /// </summary>
        Pass = Passed,
        Ok = Passed,
        OK = Passed,
        Fail = Failed,
        X = Failed,
        Nopass = Failed,
        Ng = NG,
        NotExecuted = Unexecuted,
        NotVerified = NotVerify,
        NotTest = NotTested,
        NoTest = NotTested,
        Empty = Blank,
        None = Blank,
        Off = NA,
        N = NA,
        NotAvailable = NA,
        Untested = NotTested,
        Unverified = NotVerify
    }
}
