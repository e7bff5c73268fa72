/*
 * Carries serializable sensor and user parameter lists and finds an entry in either by ItemId;
 * both lookups work the same way.
 */
using Welbetor.IA.Rcct.Common.DataTypes;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace Welbetor.IA.Rcct4.Dtm.Parameters
{
    [DataContract]
    [KnownType(typeof(RcctConfigParametersInfo))]
    public class RcctConfigParametersConfiguration
    {
        [DataMember]
        public IEnumerable<RcctConfigParametersInfo> SensorParameters { get; set; }

        [DataMember]
        public IEnumerable<RcctConfigParametersInfo> UserParameters { get; set; }

        /// <summary>
        /// With duplicate ids the first entry in list order wins; with no match the result is the
        /// type's default.
        /// </summary>
        public RcctConfigParametersInfo GetSpecificSensorParameter(int id)
        {
            return
            SensorParameters.ToList().Where(p => p.ItemId == id).FirstOrDefault();


        }

        public RcctConfigParametersInfo GetSpecificUserParameter(int id)
        {
            return
            UserParameters.ToList().Where(p => p.ItemId == id).FirstOrDefault();


        }
    }
}
