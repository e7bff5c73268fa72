/*
 * Sensor construction: Electrodetype is zero and so the default, and Capacitytype is one.
 */
using System.Runtime.Serialization;

namespace Welbetor.IA.VerificationTool.Datatypes
{
    [DataContract]
    public enum SensorTypeType
    {
        [EnumMember]
        Electrodetype,
        [EnumMember]
        Capacitytype
    }
}
