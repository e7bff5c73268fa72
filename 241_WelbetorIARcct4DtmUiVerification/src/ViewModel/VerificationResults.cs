namespace Welbetor.IA.Rcct4.Dtm.Ui.Verification2.ViewModel
{
    using Welbetor.IA.WPF.Toolkit.MVVM.Attributes;
    using Properties = Welbetor.IA.Rcct4.Dtm.Ui.Verification3.Properties;

    /// <summary>
    /// Define result of item
    /// </summary>
    [System.Serializable]
    public enum VerificationResults
    {
        /// <summary>
        /// Blank
        /// </summary>
        [LocalizedDescription(ResourceType = typeof(Properties.Resources), StringId = "Label_Result_Blank")]
        Blank = 0x0,

        /// <summary>
        /// Not Available
        /// </summary>
        [LocalizedDescription(ResourceType = typeof(Properties.Resources), StringId = "Label_Result_NA")]
        NA = 0x1,

        /// <summary>
        /// Unknown
        /// </summary>
        [LocalizedDescription(ResourceType = typeof(Properties.Resources), StringId = "Label_Result_Unknown")]
        Unknown = 0x2,

        /// <summary>
        /// Failed
        /// </summary>
        [LocalizedDescription(ResourceType = typeof(Properties.Resources), StringId = "Label_Result_Failed")]
        Failed = 0x3,

        /// <summary>
        /// Passed
        /// </summary>
        [LocalizedDescription(ResourceType = typeof(Properties.Resources), StringId = "Label_Result_Passed")]
        Passed = 0x4
    }
}
