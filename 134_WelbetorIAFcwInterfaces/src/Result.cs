namespace Welbetor.IA.Fcw.Interfaces
{
    /// <summary>
    /// Class containing the result of the sequence completion
    /// </summary>
    public class Result
    {
        #region - Constructors -
        /// <summary>
        /// Creates a new instance of Result without errors
        /// </summary>
        public Result()
        {
            // A new Result means success until HasError is set; Message stays null unless set.
            this.HasError = false;
        }
        #endregion

        #region - Properties -
        /// <summary>
        /// Flag set to true if errors occurred during the operation
        /// </summary>
        public bool HasError { get; set; }

        /// <summary>
        /// Returns the error message of cause that occurred during the operation
        /// </summary>
        public string Message { get; set; }
        #endregion
    }
}
