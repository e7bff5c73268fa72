/*
 * Holds a serializable list of event parameter entries and selects one by AlarmID or all of one
 * event type.
 */
using System.Collections.Generic;
using System.Linq;
using Welbetor.IA.Rcct.Common.DataTypes;
using System.Runtime.Serialization;

namespace Welbetor.IA.Rcct4.Dtm.Parameters
{
    [KnownType(typeof(RCCTEventParametersInfo))]
    [DataContract]

    public class RcctEventParametersConfiguration
    {
        [DataMember]
        public IEnumerable<RCCTEventParametersInfo> Parameters { get; set; }

        public RCCTEventParametersInfo GetSpecificParameter(int id)
        {
            return Parameters.ToList().Where(p => p.AlarmID == id).FirstOrDefault();
        }

        public List<RCCTEventParametersInfo> GetSpecificEventTypeList(EventType eventType)
        {
            // AlarmType is compared with the enum's numeric value; when nothing matches, an empty
            // list comes back.
            IEnumerable<RCCTEventParametersInfo> list = Parameters.ToList().Where(a => a.AlarmType == (int)eventType);
            return list.ToList();

        }
    }
}
