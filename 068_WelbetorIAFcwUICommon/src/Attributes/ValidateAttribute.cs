using System;
using System.Runtime.Serialization;

namespace Welbetor.IA.Fcw.UI.Common.Attributes
{
    /// <summary>
    /// Defines an attribute on a member for a <see cref="System.ComponentModel.DataAnnotations.ValidationAttribute"/>
    /// </summary>
    [DataContract]
    public sealed class ValidateAttribute : Attribute
    {
        /// <summary>
        ///     Initializes a new instance of the 
        ///     <see cref="ValidateAttribute"/> class.
        /// </summary>
        /// <param name="name">The name.</param>
        public ValidateAttribute(string name)
        {
            // The name is the column key passed to the IDataErrorInfo indexer by
            // DataErrorInfoValidationUtil.Validate, so it must match a column the indexer
            // recognises.
            this.Name = name;
        }

        /// <summary>
        ///     Gets the key for this message action property.
        /// </summary>
        [DataMember]
        public string Name { get; private set; }
    }
}
