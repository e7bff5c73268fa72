using System.Runtime.Serialization;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Generic;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;

namespace Welbetor.IA.Ofc.Datatypes.Request
{
    /// <summary>
    /// The Parameter Configuration class.
    /// </summary>
    [DataContract]
    [KnownType(typeof(ParameterInfo))]
    public class ParameterConfiguration
    {
        /// <summary>
        /// Gets or sets the Parameters.
        /// </summary>
        [DataMember]
        public IEnumerable<ParameterInfo> Parameters
        {
            get;
            set;
        }
    }
}
