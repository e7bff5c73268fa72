namespace Welbetor.IA.SELVATRA.Verification.UI.Model
{
    /// <summary>
    /// sequence result status 
    /// </summary>
    public enum SequenceResultType
    {
        /// <summary>
        ///  True
        /// </summary>
        True,
        /// <summary>
        /// False
        /// </summary>
        False,
        /// <summary>
        /// Cancel
        /// </summary>
        Cancel
    }
}
