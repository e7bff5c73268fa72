using System.Runtime.Serialization;

namespace Welbetor.IA.Fcw.UI.Common.Utility
{
    /// <summary>
    /// result of DataErrorInfo validation
    /// </summary>
    [DataContract]
    public class DataErrorInfoValidationResult
    {
        /// <summary>
        ///     Gets a value indicating whether the validation passed.
        /// </summary>
        [DataMember]
        public bool IsValid { get; private set; }

        /// <summary>
        ///     Gets the error message.
        /// </summary>
        [DataMember]
        public string Error { get; private set; }

        /// <summary>
        ///     Initializes a new instance of the 
        ///     <see cref="DataErrorInfoValidationResult"/> class.
        /// </summary>
        /// <param name="isValid">if set to <c>true</c> the validation passed.</param>
        /// <param name="error">The error message.</param>
        public DataErrorInfoValidationResult(bool isValid, string error = null)
        {
            // Error is expected to be null when IsValid is true.
            this.IsValid = isValid;
            this.Error = error;
        }
    }
}
