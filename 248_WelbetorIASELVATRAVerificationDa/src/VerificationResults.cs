namespace Welbetor.IA.SELVATRA.Verification.Datatypes
{
    using System; 
    using Welbetor.IA.WPF.Toolkit.MVVM.Attributes;
    using EimRes = Welbetor.IA.SELVATRA.Verification.Resources.Resources;



    /// <summary>
    /// VerificationResults
    /// </summary>
    [Serializable]
    public enum VerificationResults
    {
        /// <summary>
        /// Blank states
        /// </summary>
        [LocalizedDescription(ResourceType = typeof(EimRes), StringId = "Label_Result_Blank")]
        Blank = 0,

        /// <summary>
        /// N/A states
        /// </summary>
        [LocalizedDescription(ResourceType = typeof(EimRes), StringId = "Label_Result_NA")]
        NA = 1,

        /// <summary>
        /// Unknown states
        /// </summary>
        [LocalizedDescription(ResourceType = typeof(EimRes), StringId = "Label_Result_Unknown")]
        Unknown = 2,

        /// <summary>
        /// Failed states
        /// </summary>
        [LocalizedDescription(ResourceType = typeof(EimRes), StringId = "Label_Result_Failed")]
        Failed = 3,

        /// <summary>
        /// Passed states
        /// </summary>
        [LocalizedDescription(ResourceType = typeof(EimRes), StringId = "Label_Result_Passed")]
        Passed = 4
    }
}
