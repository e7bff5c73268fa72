/*
 * Holds serializable ParameterInfo entries and returns the Parameter of the first whose Parameter,
 * as RcctParameter, carries the requested RcctParameterId.
 */
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace Welbetor.IA.Rcct4.Dtm.Parameters
{
    /// <summary>
    /// KnownType lets the serializer accept RcctParameter objects held where Parameter is declared.
    /// </summary>
    [DataContract]
    [KnownType(typeof(Parameter))]
    [KnownType(typeof(ParameterInfo))]
    [KnownType(typeof(RcctParameter))]
    public class RcctParameterConfiguration
    {
        [DataMember]
        public IEnumerable<ParameterInfo> Parameters { get; set; }

        public Parameter GetSpecificParameter(int id)
        {
            return Parameters.ToList().Where(p => (p.Parameter as RcctParameter).RcctParameterId == id).FirstOrDefault().Parameter;
                   
        }
    }
}
