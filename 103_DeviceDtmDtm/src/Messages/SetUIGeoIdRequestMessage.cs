/*
 * Request carrying a function id, a geographic id and a CultureInfo, all set by the constructor
 * behind private setters.
 */
using System.Runtime.Serialization;
using System.Globalization;
using Fdt.Dtm;

namespace DeviceDtm.Dtm.Messages
{
    /// <summary>
    /// Registers GregorianCalendar as a known type, so a calendar of that type inside the
    /// serialized CultureInfo can be written and read back.
    /// </summary>
    [KnownType(typeof(GregorianCalendar))]
    [DataContract]
    public class SetUIGeoIdRequestMessage : DtmRequestMessage
    {
        public SetUIGeoIdRequestMessage(int functionId, int geoId, CultureInfo cultureInfo)
        {
            FunctionId = functionId;
            ClientGeoId = geoId;
            ClientCulture = cultureInfo;
        }

        [DataMember]
        public int FunctionId
        {
            get;
            private set;
        }

        [DataMember]
        public int ClientGeoId
        {
            get;
            private set;
        }

        [DataMember]
        public CultureInfo ClientCulture
        {
            get;
            private set;
        }
    }
}
