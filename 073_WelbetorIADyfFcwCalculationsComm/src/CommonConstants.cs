namespace Welbetor.IA.Dyf.Fcw.Calculations.Commons.CommonInterface
{
    /// <summary>
    /// Error codes the DYF calculations report in Gbl_ErrorCode and Gbl_ErrorSubCode.
    /// </summary>
    public static class CommonConstants
    {
        /// <summary>
        /// Error code 890: a value of the operating range lies outside the range the physical
        /// property data of the fluid covers.
        /// </summary>
        public const int FCW_ERR_CODE_890 = 890;

        /// <summary>
        /// Sub code 5 of error 890: the operating range is only partly covered; the calculation
        /// went on and the message is passed back as a warning.
        /// </summary>
        public const int FCW_ERR_SUB_CODE_5 = 5;
    }
}
