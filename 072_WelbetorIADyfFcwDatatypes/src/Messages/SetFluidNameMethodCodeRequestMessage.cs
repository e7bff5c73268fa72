/*
 * Sends a fluid name so the service can produce the integer method code used by
 * GetDipprChemPositionRequestMessage.
 */
using System.Runtime.Serialization;

namespace Welbetor.IA.Dyf.Fcw.Datatypes.Messages
{
    [DataContract]
    public class SetFluidNameMethodCodeRequestMessage : FcwRequestMessage
    {
        public SetFluidNameMethodCodeRequestMessage(string fluidName)
        {
            FluidName = fluidName;
        }

        /// <summary>
        /// Required on the wire, although a null value can still be sent.
        /// </summary>
        [DataMember(IsRequired = true)]
        public string FluidName { get; set; }
    }
}
