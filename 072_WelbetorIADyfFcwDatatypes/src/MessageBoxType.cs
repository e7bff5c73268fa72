namespace Welbetor.IA.Dyf.Fcw.Datatypes
{
    /// <summary>
    ///  Defines the MessageBoxType.
    /// </summary>
    public enum MessageBoxType
    {
        /// <summary>
        /// OKError 
        /// </summary>
        OKError,
        /// <summary>
        /// OKWarning 
        /// </summary>
        OKWarning,
        /// <summary>
        /// OKInformation 
        /// </summary>
        OKInformation,
        /// <summary>
        /// OKCancelError 
        /// </summary>
        OKCancelError,
        /// <summary>
        /// OKCancelWarning 
        /// </summary>
        OKCancelWarning,
        /// <summary>
        /// OKCancelInformation 
        /// </summary>
        OKCancelInformation,
        /// <summary>
        /// YesNoError 
        /// </summary>
        YesNoError,
        /// <summary>
        /// YesNoQuestion 
        /// </summary>
        YesNoQuestion,
        /// <summary>
        /// YesNoWarning 
        /// </summary>
        YesNoWarning,
        /// <summary>
        /// YesNoCancelError 
        /// </summary>
        YesNoCancelError,
        /// <summary>
        /// YesNoCancelQuestion 
        /// </summary>
        YesNoCancelQuestion,
        /// <summary>
        /// YesNoCancelWarning 
        /// </summary>
        YesNoCancelWarning
    }
}
