/*
 * Wraps one setup mode record in a serializable request; the constructor stores it as given, and
 * deserialization fails when it is absent.
 */
using System.Runtime.Serialization;
using Welbetor.IA.Dyf.Fcw.Calculations.Datatypes;

namespace Welbetor.IA.Dyf.Fcw.Datatypes.Messages
{
    [DataContract]
    public class SetSetupModeInfoRequestMessage : FcwRequestMessage
    {
        [DataMember(IsRequired = true)]
        public SetupModeInformation SetupModeInfo { get; set; }

        public SetSetupModeInfoRequestMessage(SetupModeInformation setupModeInfo)
        {
            SetupModeInfo = setupModeInfo;
        }
    }
}
