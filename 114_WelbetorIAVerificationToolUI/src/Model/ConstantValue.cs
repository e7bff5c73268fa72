namespace Welbetor.IA.VerificationTool.UI.Model
{
    /// <summary>
    /// Shared constants of the verification sequences.
    /// </summary>
    public static class ConstantValue
    {
        /// <summary>
        /// Number of tries for a read that is retried (the ReadParameter retry count).
        /// </summary>
        public const int NumberOfTry3 = 3;
    }
}
