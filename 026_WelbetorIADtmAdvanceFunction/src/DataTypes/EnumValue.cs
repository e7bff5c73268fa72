/*
 * Carries an Fdt EnumEntry as a DataValue tagged Datatype.Enumerator. EnumEntry is registered as a
 * known type for the generic Value member.
 */
using System.Runtime.Serialization;
using Fdt.Datatypes;

namespace Welbetor.IA.Dtm.AdvanceFunction.DataTypes
{
    [DataContract]
    [KnownType(typeof(EnumEntry))]
    public class EnumValue : DataValue<EnumEntry>
    {
        public EnumValue() : base(Datatype.Enumerator)
        {
            
        }

        public EnumValue(EnumEntry value) : base(Datatype.Enumerator)
        {
            Value = value;
        }
    }
}
