/*
 * Asks for the gas temperature limits of one fluid, which is identified only by its name string.
 */
using System.Runtime.Serialization;

namespace Welbetor.IA.Dyf.Fcw.Datatypes.Messages
{
    [DataContract]
    public class GasTempRangeCheckRequestMessage : FcwRequestMessage
    {
        public GasTempRangeCheckRequestMessage(string fluidName)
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
