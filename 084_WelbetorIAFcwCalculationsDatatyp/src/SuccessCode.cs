namespace Welbetor.IA.Fcw.Calculations.Datatypes
{
    /// <summary>
    /// Return values of the calculation DLL carried in ResultInfo.ReturnValue.
    /// </summary>
    public static class SuccessCode
    {
        /// <summary>
        /// The call succeeded; any other return value is an error code.
        /// </summary>
        public const int FCW_SUCCESS = 0;
    }
}
