/*
 * Event message that copies nine named process-variable strings out of a string-to-string map into
 * serializable properties: PV through QV, the loop current and four units.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace DeviceDtm.Dtm.Messages
{
    [DataContract]
    public sealed class ReadDynamicVariablesEventMessage : Fdt.Dtm.DtmEventMessage
    {
        /// <summary>
        /// Every key must be present, because the indexer throws KeyNotFoundException for a missing
        /// one, and a null map throws on the first lookup. The loop current is read from the key
        /// LOOPCURRENT, without an underscore, although its property is named LOOP_CURRENT.
        /// </summary>
        public ReadDynamicVariablesEventMessage(Dictionary<string, string> dv)
        {
            this.PV = dv["PV"];
            this.SV = dv["SV"];
            this.TV = dv["TV"];
            this.QV = dv["QV"];
            this.LOOP_CURRENT = dv["LOOPCURRENT"];
            this.PV_UNIT = dv["PV_UNIT"];
            this.SV_UNIT = dv["SV_UNIT"];
            this.TV_UNIT = dv["TV_UNIT"];
            this.QV_UNIT = dv["QV_UNIT"];
        }
        /// <summary>
        /// Every value and unit carries DataMember, so under DataContract serialization all of
        /// them are transferred.
        /// </summary>
        [DataMember]
        public string PV { get; private set; }

        [DataMember]
        public string SV { get; private set; }

        [DataMember]
        public string TV { get; private set; }

        [DataMember]
        public string QV { get; private set; }

        [DataMember]
        public string LOOP_CURRENT { get; private set; }

        [DataMember]
        public string PV_UNIT { get; private set; }

        [DataMember]
        public string SV_UNIT { get; private set; }

        [DataMember]
        public string TV_UNIT { get; private set; }

        [DataMember]
        public string QV_UNIT { get; private set; }
    }
}
