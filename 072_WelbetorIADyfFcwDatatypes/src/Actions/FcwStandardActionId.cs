namespace Welbetor.IA.Dyf.Fcw.Datatypes.Actions
{
    /// <summary>
    /// Defines the FcwStandardActionId.
    /// </summary>
    public enum FcwStandardActionId
    {
        /// <summary>
        /// Apply
        /// </summary>
        Apply,
        /// <summary>
        /// Close
        /// </summary>
        Close,
        /// <summary>
        /// Help
        /// </summary>
        Help
    }
}
