namespace Welbetor.IA.Rcct4.Dtm.Ui.Verification2.Model

{
    /// <summary>

    /// the item of verification

    /// </summary>

    public class VerificationItemNew

    {
        /// <summary>

        /// Initializes a new instance of the <see cref="VerificationItemNew"/> class.

        /// </summary>

        /// <param name="name">Item name</param>

        /// <param name="value">item value</param>

        public VerificationItemNew(string name, string value)

        {
            // Name and value are stored as given. Null and empty strings are kept without checks.
            this.Name = name;

            this.Value = value;
        }

        #region private fields

        private string name;

        private string value;

        #endregion


        #region public fields

        /// <summary>

        /// Gets or sets the item value.

        /// </summary>

        /// <value>The item value.</value>

        public string Value
        {
            // In a getter "value" is the field. The setter needs this.value because there "value"
            // is the incoming argument.
            get { return value; }

            set { this.value = value; }

        }

        /// <summary>

        /// Gets or sets the item name.

        /// </summary>

        /// <value>The name of the item.</value>

        public string Name

        {

            get { return name; }

            set { name = value; }

        }

        #endregion

    }

}
