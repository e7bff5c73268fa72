namespace Welbetor.IA.Rcct.Common.DataTypes.Download
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Standard coefficient download argument.
    /// </summary>
    [DataContract]
    public sealed class StandardCoefficientArgs
    {
        /// <summary>
        /// Standard coefficient information of product.
        /// </summary>
        [DataMember]
        public StandardCoefficientInfo Product
        {
            // Only the constructor assigns this, so a deserialized instance gets its value from
            // the data contract rather than from a setter call.
            get;
            private set;
        }

        /// <summary>
        /// Standard coefficient information of carrier.
        /// </summary>
        [DataMember]
        public StandardCoefficientInfo Carrier
        {
            get;
            private set;
        }

        /// <summary>
        /// Constructor. Initializes a new instance of the class.
        /// </summary>
        /// <param name="carrier">Carrier result.</param>
        /// <param name="product">Product result information.</param>
        public StandardCoefficientArgs(StandardCoefficientInfo carrier, StandardCoefficientInfo product)
        {
            // Note the parameter order: carrier comes first, product second, which is the reverse
            // of the property order in the class.
            Carrier = carrier;
            Product = product;
        }
    }
}
