/*
 * Three contracts: an empty request for fluid physical-property setup data, a response returning
 * one FluidPhysicalPropertySetupInitInfo, and ErrorResponseMessage, which holds an error string
 * and can travel anywhere an FcwResponseMessage is declared.
 */
using System.Runtime.Serialization;
using Welbetor.IA.Fcw.Datatypes.FluidPhysicalPropertySetup;


namespace Welbetor.IA.Fcw.Datatypes.Messages
{
    [DataContract]
    public class GetFluidPhysicalPropertyInitInfoRequestMessage : FcwRequestMessage
    {

    }

    [DataContract]
    [KnownType(typeof(FluidPhysicalPropertySetupInitInfo))]
    public class GetFluidPhysicalPropertyInitInfoResponseMessage : FcwResponseMessage
    {
        [DataMember(IsRequired = true)]
        public FluidPhysicalPropertySetupInitInfo FluidPhysicalPropertySetupInitInfo { get; set; }

        /// <summary>
        /// Leaves the info null; the member is still required when a payload is read.
        /// </summary>
        public GetFluidPhysicalPropertyInitInfoResponseMessage() { }

        public GetFluidPhysicalPropertyInitInfoResponseMessage(FluidPhysicalPropertySetupInitInfo fluidPhysicalPropertySetupInitInfo)
        {
            FluidPhysicalPropertySetupInitInfo = fluidPhysicalPropertySetupInitInfo;
        }
    }

    [DataContract]
    public class ErrorResponseMessage : FcwResponseMessage
    {
        [DataMember(IsRequired = true)]
        public string Error { get; private set; }
        /// <summary>
        /// The private setter keeps Error fixed after construction in code, while
        /// DataContractSerializer can still assign it when reading a message.
        /// </summary>
        public ErrorResponseMessage(string error) => Error = error;
    }
}
