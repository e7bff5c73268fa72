namespace Welbetor.IA.Dyf.Fcw.UI.Common.Attributes
{
    using Welbetor.IA.Dyf.Fcw.Datatypes;

    /// <summary>
    /// Marks a property as enabled for the specified arithmetic type.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute]
    [System.AttributeUsage(System.AttributeTargets.Property, AllowMultiple = true)]
    public class EnableAttribute : System.Attribute
    {
        /// <summary>
        /// AllowMultiple is true, so one property can carry several of these, one for each
        /// arithmetic type it is enabled for.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute]
        public ArithmeticType ArithmeticType { get; private set; }

        /// <summary>
        /// initialize the instance of EnableAttribute objext.
        /// </summary>
        /// <param name="arithmeticType">The arithmetic type.</param>
        public EnableAttribute(ArithmeticType arithmeticType)
        {
            // The setter is private, so the type is fixed once the attribute is constructed.
            this.ArithmeticType = arithmeticType;
        }
    }
}
