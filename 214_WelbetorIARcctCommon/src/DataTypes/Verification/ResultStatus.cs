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
        [EnumMember(Value ="Unknown")]Unknown
    }
}
