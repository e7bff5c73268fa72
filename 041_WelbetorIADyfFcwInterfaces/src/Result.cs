namespace Welbetor.IA.Dyf.Fcw.Interfaces
{
    /// <summary>
    /// Represents save result class.
    /// </summary>
    public class Result
    {
        /// <summary>
        /// Gets or sets a value indicating whether has error.
        /// </summary>
        public bool HasError { get; set; }

        /// <summary>
        /// Gets or sets the message.
        /// </summary>
        public string Message { get; set; }
    }
}
