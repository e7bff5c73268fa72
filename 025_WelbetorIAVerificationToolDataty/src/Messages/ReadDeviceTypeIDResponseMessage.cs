/*
 * Response that reports the device type, ID and revision as strings, together with a success flag.
 * All four are data members. The strings stay null unless the sender sets them.
 */
using Fdt.Dtm.DataAccess;
using System.Runtime.Serialization;
using Welbetor.IA.VerificationTool.Datatypes.Parameters;

namespace Welbetor.IA.VerificationTool.Datatypes.Messages
{
    [DataContract]
    public class ReadDeviceTypeIDResponseMessage : VerificationToolResponseMessage
    {
        [DataMember]
        public bool IsSucceed
        {
            set;
            get;
        }

        [DataMember]
        public string DeviceType
        {
            set;
            get;
        }

        [DataMember]
        public string DeviceID
        {
            set;
            get;
        }

        [DataMember]
        public string DeviceRev
        {
            set;
            get;
        }

    }
}
