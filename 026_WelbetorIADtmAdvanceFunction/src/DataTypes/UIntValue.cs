using System.Runtime.Serialization;

namespace Welbetor.IA.Dtm.AdvanceFunction.DataTypes
{
    [DataContract]
    public class UIntValue : DataValue<uint>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="UIntValue"/> class.
        /// </summary>
        public UIntValue() :
            base(Datatype.UInt)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UIntValue"/> class.
        /// </summary>
        /// <param name="value">The value.</param>
        public UIntValue(uint value) :
            base(Datatype.UInt)
        {
            // The parameterless constructor leaves Value at 0; the Datatype tag is fixed by the
            // base call.
            this.Value = value;
        }
    }
}
