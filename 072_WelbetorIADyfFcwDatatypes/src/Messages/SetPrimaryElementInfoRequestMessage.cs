/*
 * Wraps one primary element setup in a serializable request message; the constructor stores it as
 * given, and deserialization fails when the stream lacks it.
 */
using System.Runtime.Serialization;
using Welbetor.IA.Dyf.Fcw.Calculations.Datatypes;

namespace Welbetor.IA.Dyf.Fcw.Datatypes.Messages
{
    [DataContract]
    public class SetPrimaryElementInfoRequestMessage : FcwRequestMessage
    {
        [DataMember(IsRequired = true)]
        public PrimaryElementSetupInformation PrimaryElementInfo { get; set; }

        public SetPrimaryElementInfoRequestMessage(PrimaryElementSetupInformation primaryElementInfo)
        {
            PrimaryElementInfo = primaryElementInfo;
        }
    }
}
