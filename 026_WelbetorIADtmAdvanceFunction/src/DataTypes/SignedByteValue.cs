using System.Runtime.Serialization;

namespace Welbetor.IA.Dtm.AdvanceFunction.DataTypes
{
    [DataContract]
    [KnownType(typeof(sbyte))]
    public class SignedByteValue : DataValue<sbyte>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SignedByteValue"/> class.
        /// </summary>
        public SignedByteValue() :
            base(Datatype.SByte)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SignedByteValue"/> class.
        /// </summary>
        /// <param name="value">The value.</param>
        public SignedByteValue(sbyte value) :
            base(Datatype.SByte)
        {
            // The parameterless constructor leaves Value at 0; this one sets it after the base
            // records Datatype.SByte.
            this.Value = value;
        }
    }
}
