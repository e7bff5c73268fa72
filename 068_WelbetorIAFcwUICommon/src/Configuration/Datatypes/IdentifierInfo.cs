using System;
using System.Runtime.Serialization;

namespace Welbetor.IA.Fcw.UI.Common.Configuration.Datatypes
{
    /// <summary>
    /// Defines an identifier information
    /// </summary>
    [DataContract]
    public class IdentifierInfo
    {
        [DataMember]
        private string parameter;

        [DataMember]
        private string value;

        /// <summary>
        /// Initializes a new instance of the IdentifierInfo
        /// </summary>
        /// <param name="parameter">Parameter</param>
        /// <param name="value">Value</param>
        public IdentifierInfo(string parameter, string value)
        {
            // Both strings are required, but an empty string passes.
            if (parameter == null)
            {
                throw new ArgumentNullException("parameter");
            }

            if (value == null)
            {
                throw new ArgumentNullException("value");
            }

            // The pair is immutable after construction; there are no setters.
            this.parameter = parameter;
            this.value = value;
        }

        /// <summary>
        /// gets the identifier parameter
        /// </summary>
        public string Parameter
        {
            get { return this.parameter; }
        }

        /// <summary>
        /// gets the value
        /// </summary>
        public string Value
        {
            get { return this.value; }
        }
    }
}
