/*
 * Holds one verification result row as three strings: a name, a description and a result. Each one
 * is read and written through a plain property, with no validation and no change notification.
 */
namespace Welbetor.IA.Rcct4.Dtm.Ui.Verification2.Model
{
    public class VerificationResultItemNew
    {
        #region property definition

        private string name;
        private string description;
        private string result;

        public string Description
        {
            get
            {
                return description;
            }
            set
            {
                description = value;
            }
        }

        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
            }
        }

        public string Result
        {
            get
            {
                return result;
            }
            set
            {
                result = value;
            }
        }
        #endregion

        /// <summary>
        /// Assigns through the property setters, so null or empty strings are stored exactly as
        /// given and nothing is checked.
        /// </summary>
        public VerificationResultItemNew(string name, string description, string result)
        {
            Name = name;
            Description = description;
            Result = result;
        }
    }
}
