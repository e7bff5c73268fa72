/*
 * Returns the integer method code for the fluid name, which is later fed to
 * GetDipprChemPositionRequestMessage.
 */
using System.Runtime.Serialization;

namespace Welbetor.IA.Dyf.Fcw.Datatypes.Messages
{
    [DataContract]
    public class SetFluidNameMethodCodeResponseMessage : FcwResponseMessage
    {
        /// <summary>
        /// Stores the code as given, with no range check.
        /// </summary>
        public SetFluidNameMethodCodeResponseMessage(int fluidNameMethodCode)
        {
            FluidNameMethodCode = fluidNameMethodCode;
        }

        /// <summary>
        /// Required integer, written even when it is zero.
        /// </summary>
        [DataMember(IsRequired = true)]
        public int FluidNameMethodCode { get; set; }
    }
}
