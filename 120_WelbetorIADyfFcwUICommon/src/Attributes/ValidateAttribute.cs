namespace Welbetor.IA.Dyf.Fcw.UI.Common.Attributes
{
    /// <summary>
    /// Marks a property to be validated by the specified name.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute]
    public class ValidateAttribute : System.Attribute
    {
        /// <summary>
        /// This name is the key looked up through the IDataErrorInfo indexer during validation, so
        /// it must match a column name the indexer answers.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute]
        public string Name { get; private set; }

        /// <summary>
        /// initialize the instance of ValidateAttribute object.
        /// </summary>
        /// <param name="name">The name used for validation.</param>
        public ValidateAttribute(string name)
        {
            // AllowMultiple is not set, so a property carries at most one of these.
            this.Name = name;
        }
    }
}
