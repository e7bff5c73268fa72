namespace Welbetor.IA.Dyf.Fcw.UI.Common.Configuration.Datatypes
{
    /// <summary>
    /// The identifier information class for assay instrument.
    /// Ex: file_name= "C:\AGA7.txt"
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute]
    public class IdentifierInfo
    {
        /// <summary>
        /// Parameter and Value are kept as plain strings, with no parsing or checking done here.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute]
        private string parameter;

        [System.Runtime.Serialization.DataMemberAttribute]
        private string value;

        /// <summary>
        /// Initializes a new instance of the <see cref="IdentifierInfo" /> class.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        /// <param name="value">The value.</param>
        public IdentifierInfo(string parameter, string value)
        {
            this.parameter = parameter;
            // Both values may be null; nothing here rejects them.
            this.value = value;
        }

        /// <summary>
        /// Gets the parameter.
        /// </summary>
        public string Parameter
        {
            get
            {
                return this.parameter;
            }
        }

        /// <summary>
        /// Gets the value.
        /// </summary>
        public string Value
        {
            get
            {
                return this.value;
            }
        }
    }
}
