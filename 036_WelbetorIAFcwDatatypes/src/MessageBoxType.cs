namespace Welbetor.IA.Fcw.Datatypes
{
    /// <summary>
    /// Each member combines a button set with an icon. The name ends with the icon kind, and the
    /// doc comments list only the buttons.
    /// </summary>
    public enum MessageBoxType
    {
        /// <summary>
        /// Displays one push button: OK.
        /// </summary>
        OKError,
        /// <summary>
        /// Displays one push button: OK.
        /// </summary>
        OKWarning,
        /// <summary>
        /// Displays one push button: OK.
        /// </summary>
        OKInformation,
        /// <summary>
        /// Displays two push buttons: OK and Cancel.
        /// </summary>
        OKCancelError,
        /// <summary>
        /// Displays two push buttons: OK and Cancel.
        /// </summary>
        OKCancelWarning,
        /// <summary>
        /// Displays two push buttons: OK and Cancel.
        /// </summary>
        OKCancelInformation,
        /// <summary>
        /// Displays two push buttons: Yes and No.
        /// </summary>
        YesNoError,
        /// <summary>
        /// Displays two push buttons: Yes and No.
        /// </summary>
        YesNoQuestion,
        /// <summary>
        /// Displays two push buttons: Yes and No.
        /// </summary>
        YesNoWarning,
        /// <summary>
        /// Displays three push buttons: Yes, No, and Cancel.
        /// </summary>
        YesNoCancelError,
        /// <summary>
        /// Displays three push buttons: Yes, No, and Cancel.
        /// </summary>
        YesNoCancelQuestion,
        /// <summary>
        /// Displays three push buttons: Yes, No, and Cancel.
        /// </summary>
        YesNoCancelWarning
    }
}
