namespace Welbetor.IA.Dyf.Fcw.Datatypes
{
    /// <summary>
    /// Defines the FcwResult.
    /// </summary>
    public enum FcwResult
    {
        /// <summary>
        /// Succeed
        /// </summary>
        Succeed = 1,

        /// <summary>
        /// Fail
        /// </summary>
        Fail = 0,

        /// <summary>
        /// Same as Succeed.
        /// </summary>
        Success = Succeed,

        /// <summary>
        /// Same as Fail.
        /// </summary>
        Error = Fail,

        /// <summary>
        /// Same as Fail.
        /// </summary>
        Failure = Fail
    }
}
