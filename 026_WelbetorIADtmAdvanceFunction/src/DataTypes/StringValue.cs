using System.Runtime.Serialization;

namespace Welbetor.IA.Dtm.AdvanceFunction.DataTypes
{
    [DataContract]    
    public class StringValue : DataValue<string>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="StringValue"/> class.
        /// </summary>
        public StringValue() :
            base(Datatype.String)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="StringValue"/> class.
        /// </summary>
        /// <param name="value">The value.</param>
        public StringValue(string value) :
            base(Datatype.String)
        {
            // Value may be null; the parameterless constructor leaves it at the default for
            // string.
            this.Value = value;
        }
    }
}
