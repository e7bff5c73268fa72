namespace Welbetor.IA.Rcct4.Dtm.Ui.Verification3.Model

{
    /// <summary>

    /// The test item definition contains item name and test result.

    /// </summary>

    public class VerificationResultItemNew

    {
        /// <summary>

        /// Initializes a new instance of the <see cref="VerificationResultItemNew"/> class.

        /// </summary>

        /// <param name="name">item name</param>

        /// <param name="description">description of this item</param>

        /// <param name="result">item test result</param>

        public VerificationResultItemNew(string name, string description, string result)

        {
            // All three strings are stored unchecked. Result is free text, and nothing ties it to
            // the report's Passed or Failed labels.
            this.Name = name;

            this.Description = description;

            this.Result = result;
        }

        #region private fields

        private string name;

        private string description;

        private string result;

        #endregion


        #region public fields

        /// <summary>

        /// Gets or sets the item description.

        /// </summary>

        /// <value>The description.</value>

        public string Description
        {
            get { return description; }
            // The setters accept null, so display code must handle a missing description or
            // result.
            set { description = value; }
        }

        /// <summary>

        /// Gets or sets the name of the item.

        /// </summary>

        /// <value>The name.</value>

        public string Name

        {

            get { return name; }

            set { name = value; }

        }

        /// <summary>

        /// Gets or sets the result of the item.

        /// </summary>

        /// <value>The result.</value>

        public string Result

        {

            get { return result; }

            set { result = value; }

        }

        #endregion

    }

}
