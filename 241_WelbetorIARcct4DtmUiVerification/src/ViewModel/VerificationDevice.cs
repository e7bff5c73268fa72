namespace Welbetor.IA.Rcct4.Dtm.Ui.Verification2.ViewModel
{
    /// <summary>
    /// Values of ReportViewModel.VerificationDeviceType: how the converter of the verified device is
    /// mounted.
    /// </summary>
    public static class VerificationDevice
    {
        /// <summary>
        /// Integral (local) converter.
        /// </summary>
        public const int Local = 0;

        /// <summary>
        /// Remote converter.
        /// </summary>
        public const int Remote = 1;
    }
}
