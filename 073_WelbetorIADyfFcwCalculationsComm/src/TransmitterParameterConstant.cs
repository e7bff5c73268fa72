namespace Welbetor.IA.Dyf.Fcw.Calculations.Commons
{
    /// <summary>
    /// Constants of the transmitter parameter calculation (GetXmtrParam).
    /// </summary>
    public static class TransmitterParameterConstant
    {
        /// <summary>
        /// Sub codes GetXmtrParam reports in Gbl_ErrorSubCode.
        /// </summary>
        public static class ErrorCode
        {
            /// <summary>
            /// Argument 31 (the pressure or temperature range of the density table) is too small
            /// to fit the transmitter parameters.
            /// </summary>
            public const int gTMTR_R_ARG31_RANGE_TOO_SMALL = 31;
        }
    }
}
