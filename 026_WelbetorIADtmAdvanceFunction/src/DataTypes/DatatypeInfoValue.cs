/*
 * Carries an Fdt DatatypeInfo as a DataValue tagged Datatype.DatatypeInfo. The KnownType attribute
 * lets the serializer handle that type inside the generic Value member.
 */
using System.Runtime.Serialization;
using Fdt.Datatypes;

namespace Welbetor.IA.Dtm.AdvanceFunction.DataTypes
{
    [DataContract]
    [KnownType(typeof(DatatypeInfo))]
    public class DatatypeInfoValue : DataValue<DatatypeInfo>
    {    
        public DatatypeInfoValue() : base(Datatype.DatatypeInfo)
        {
            
        }

        public DatatypeInfoValue(DatatypeInfo value) : base(Datatype.DatatypeInfo)
        {
            Value = value;
        }
    }
}
