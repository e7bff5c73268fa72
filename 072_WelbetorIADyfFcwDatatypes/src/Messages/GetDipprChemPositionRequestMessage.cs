/*
 * Asks for a chemical position and identifies the fluid by the integer code that
 * SetFluidNameMethodCodeResponseMessage returns.
 */
using System.Runtime.Serialization;

namespace Welbetor.IA.Dyf.Fcw.Datatypes.Messages
{
    [DataContract]
    public class GetDipprChemPositionRequestMessage : FcwRequestMessage
    {
        public GetDipprChemPositionRequestMessage(int fluidNameMethodCode)
        {
            FluidNameMethodCode = fluidNameMethodCode;
        }

        /// <summary>
        /// Required integer; zero is still written and read as a value.
        /// </summary>
        [DataMember(IsRequired = true)]
        public int FluidNameMethodCode { get; set; }
    }
}
