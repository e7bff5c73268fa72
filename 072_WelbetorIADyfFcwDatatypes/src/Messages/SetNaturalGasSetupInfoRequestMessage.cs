/*
 * Sends a full NaturalGasSetupInfo back to the service, the same type that
 * GetNaturalGasSetupInfoResponseMessage returns.
 */
using Welbetor.IA.Dyf.Fcw.Datatypes.NaturalGasSetup;

using System.Runtime.Serialization;

namespace Welbetor.IA.Dyf.Fcw.Datatypes.Messages
{
    [DataContract]
    public class SetNaturalGasSetupInfoRequestMessage : FcwRequestMessage
    {
        public SetNaturalGasSetupInfoRequestMessage(NaturalGasSetupInfo naturalGasSetupInfo)
        {
            NaturalGasSetupInfo = naturalGasSetupInfo;
        }

        /// <summary>
        /// Required: a payload without this member fails to deserialize.
        /// </summary>
        [DataMember(IsRequired = true)]
        public NaturalGasSetupInfo NaturalGasSetupInfo { get; set; }
    }
}
