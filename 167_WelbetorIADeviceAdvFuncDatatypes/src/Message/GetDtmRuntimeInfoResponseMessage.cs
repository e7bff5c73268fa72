/*
 * Response contract returning one DeviceDtmRuntimeInformation object through the shared response
 * base.
 */
using System.Runtime.Serialization;

using Welbetor.IA.Device.AdvFunc.Datatypes.Model;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;

namespace Welbetor.IA.Device.AdvFunc.Datatypes.Message
{
    [DataContract]
    [KnownType(typeof(DeviceDtmRuntimeInformation))]
    public class GetDtmRuntimeInfoResponseMessage : AdvFuncResponseMessage
    {
        /// <summary>
        /// Null until set; the KnownType attribute on the class registers this type for the data
        /// contract serializer.
        /// </summary>
        [DataMember]
        public DeviceDtmRuntimeInformation DtmInfo { get; set;  }

    }
}
