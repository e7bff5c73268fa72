namespace Welbetor.IA.Dyf.Fcw.UI.Common.Utility
{
    /// <summary>
    /// The validation result of an IDataErrorInfo instance.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute]
    public class DataErrorInfoValidationResult
    {
        /// <summary>
        /// Initializes a new instance of the DataErrorInfoValidationResult class.
        /// </summary>
        /// <param name="isValid">Indicate whether IDataErrorInfo instance is valid.</param>
        /// <param name="error">The error message.</param>
        public DataErrorInfoValidationResult(bool isValid, string error = null)
        {
            // Error defaults to null; for a valid result it may still carry an informational
            // message.
            this.IsValid = isValid;
            this.Error = error;
        }

        /// <summary>
        /// Gets indicate whether IDataErrorInfo instance is valid.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute]
        public bool IsValid { get; private set; }

        /// <summary>
        /// Gets the error message.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute]
        public string Error { get; private set; }
    }
}
