namespace Welbetor.IA.Rcct.Common.DataTypes.Verification
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// Enumeration for expected Actvity Results
    /// </summary>
    [Serializable]
    [DataContract]
    public enum ResultStatus
    {
        /// <summary>
        /// The serialized text matches the member names, so renaming a member alone does not change
        /// the wire value.
        /// </summary>
        [EnumMember(Value="Passed")]Passed,
        [EnumMember(Value ="Error")]Error,
        [EnumMember(Value ="Warning")]Warning,
        /// <summary>
        /// Unknown is the default used by the result and report models.
        /// </summary>
        [EnumMember(Value ="Unknown")]Unknown,

        /// <summary>
        /// The names the verification handlers use for the same four results: each stands for
        /// the member it is set to, so it is written and read under that member's value.
        /// </summary>
        Normal = Passed, OK = Passed, Pass = Passed, PASSED = Passed, Good = Passed,
        Alert = Error, Critical = Error, Bad = Error, Fail = Error, FAILED = Error, Failed = Error, NotOK = Error,
        Caution = Warning, WARNING = Warning, FailedAtWarning = Warning,
        None = Unknown, Unavailabel = Unknown,

        /// <summary>
        /// States that are not a result of a check.
        /// </summary>
        [EnumMember(Value ="NotPerformed")]NotPerformed,
        [EnumMember(Value ="NOT_ACTIVATED")]NOT_ACTIVATED,
        [EnumMember(Value ="Abort")]Abort,
        [EnumMember(Value ="Diagnosing")]Diagnosing,
        [EnumMember(Value ="Executing")]Executing,
        // An item the device does not know was met during the check; counted as a failure.
        [EnumMember(Value ="UnknownItemFaced")]UnknownItemFaced
    }
}
