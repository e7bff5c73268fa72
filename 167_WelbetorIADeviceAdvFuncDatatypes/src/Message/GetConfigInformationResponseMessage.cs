/*
 * Response contract that hands a device's configuration folder information back through the shared
 * advanced-function response base class.
 */
using System.Runtime.Serialization;

using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Device.AdvFunc.Datatypes.Message;

namespace Welbetor.IA.Device.AdvFunc.Datatypes.Message
{
    [DataContract]
    [KnownType(typeof(DeviceInfo))]
    [KnownType(typeof(ConfigFolderInfo))]
    public class GetConfigInformationResponseMessage : AdvFuncResponseMessage
    {
        /// <summary>
        /// Null until the responder assigns it.
        /// </summary>
        [DataMember]
        public ConfigFolderInfo  Config { get; set; }

    }    
}
