using System.Runtime.Serialization;

namespace Welbetor.IA.Dtm.AdvanceFunction.DataTypes
{
    [DataContract]
    public class ULongValue : DataValue<ulong>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ULongValue"/> class.
        /// </summary>
        public ULongValue() :
            base(Datatype.ULong)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ULongValue"/> class.
        /// </summary>
        /// <param name="value">The value.</param>
        public ULongValue(ulong value) :
            base(Datatype.ULong)
        {
            // The parameterless constructor leaves Value at 0; the full ulong range is kept as
            // given.
            this.Value = value;
        }
    }
}
