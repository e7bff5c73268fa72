/*
 * Sends a NaturalGasSetupInfo to the service for the FillXAgaArrayIso operation, the same payload
 * as the two Gross requests.
 */
using Welbetor.IA.Dyf.Fcw.Datatypes.NaturalGasSetup;

using System.Runtime.Serialization;

namespace Welbetor.IA.Dyf.Fcw.Datatypes.Messages
{
    [DataContract]
    public class FillXAgaArrayIsoRequestMessage : FcwRequestMessage
    {
        public FillXAgaArrayIsoRequestMessage(NaturalGasSetupInfo naturalGasSetupInfo)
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
