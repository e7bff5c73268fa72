/*
 * Pairs a parameter's data before and after a change. Either side may be null, since both are
 * plain settable members.
 */
using System.Runtime.Serialization;

namespace Welbetor.IA.Dtm.AdvanceFunction.DataTypes
{
    [DataContract]
    [KnownType(typeof(ParameterData))]
    public class DataValueChangedItem
    {
        [DataMember]
        public ParameterData OldValue { get; set; }

        [DataMember]
        public ParameterData NewValue { get; set; }
    }
}
