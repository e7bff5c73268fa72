/*
 * Sends a NaturalGasSetupInfo to the service for the FillXAgaArrayGross1 operation, the first of
 * two Gross variants.
 */
using Welbetor.IA.Dyf.Fcw.Datatypes.NaturalGasSetup;

using System.Runtime.Serialization;

namespace Welbetor.IA.Dyf.Fcw.Datatypes.Messages
{
    [DataContract]
    public class FillXAgaArrayGross1RequestMessage : FcwRequestMessage
    {
        public FillXAgaArrayGross1RequestMessage(NaturalGasSetupInfo naturalGasSetupInfo)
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
