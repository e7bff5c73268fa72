/*
 * Reply to the physical-property setup request; its only member is an optional FcwResultInfo.
 */
using System.Runtime.Serialization;

namespace Welbetor.IA.Dyf.Fcw.Datatypes.Messages
{
    [DataContract]
    public class SetPhysicalPropertySetupInfoResponseMessage : FcwResponseMessage
    {
        public SetPhysicalPropertySetupInfoResponseMessage()
            : base()
        {
        }

        /// <summary>
        /// Not required and never set by the constructor, so it stays null unless assigned or
        /// present in the payload.
        /// </summary>
        [DataMember]
        public FcwResultInfo ResultInfo { get; set; }
    }
}
