/*
 * Pairs a parameter with its current DataValue. The KnownType lists here and on DataValue let any
 * concrete value class travel through the abstract Value member.
 */
using System.Runtime.Serialization;

namespace Welbetor.IA.Dtm.AdvanceFunction.DataTypes
{
    [DataContract]
    [KnownType(typeof(Parameter))]
    [KnownType(typeof(DataValue))]
    public class ParameterData
    {
        [DataMember]
        private Parameter parameter;

        [DataMember]
        private DataValue value;

        public Parameter Parameter
        {
            get { return this.parameter; }
            set { this.parameter = value; }
        }

        public DataValue Value
        {
            get { return this.value; }
            set { this.value = value; }
        }
    }
}
