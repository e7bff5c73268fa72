/*
 * Returns the full NaturalGasSetupInfo, the same type that the fill and set natural-gas requests
 * send.
 */
using Welbetor.IA.Dyf.Fcw.Datatypes.NaturalGasSetup;

using System.Runtime.Serialization;

namespace Welbetor.IA.Dyf.Fcw.Datatypes.Messages
{
    [DataContract]
    public class GetNaturalGasSetupInfoResponseMessage : FcwResponseMessage
    {
        public GetNaturalGasSetupInfoResponseMessage(NaturalGasSetupInfo naturalGasSetupInfo)
        {
            NaturalGasSetupInfo = naturalGasSetupInfo;
        }

        /// <summary>
        /// Required member; it may still hold null.
        /// </summary>
        [DataMember(IsRequired = true)]
        public NaturalGasSetupInfo NaturalGasSetupInfo { get; set; }
    }
}
