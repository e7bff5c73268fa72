/*
 * Response contract carrying one DeviceInfo object built from what the device reports.
 */
using System.Runtime.Serialization;

using Welbetor.IA.Device.AdvFunc.Datatypes.Parameters;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;

namespace Welbetor.IA.Device.AdvFunc.Datatypes.Message
{
    [DataContract]
    [KnownType(typeof(DeviceInfo))]
    public class GetDeviceInfoFromDeviceResponseMessage : AdvFuncResponseMessage
    {
        /// <summary>
        /// Null until assigned; the KnownType attribute registers DeviceInfo with the serializer.
        /// </summary>
        [DataMember]
        public DeviceInfo DeviceInfo { get; set; }

    }
}
