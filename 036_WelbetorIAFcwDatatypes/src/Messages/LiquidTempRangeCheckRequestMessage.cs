/*
 * Sends a fluid name for a liquid temperature range check. The string is stored as given, with no
 * null or empty check.
 */
using System.Runtime.Serialization;

namespace Welbetor.IA.Fcw.Datatypes.Messages
{
    [DataContract]
    public class LiquidTempRangeCheckRequestMessage : FcwRequestMessage
    {
        public LiquidTempRangeCheckRequestMessage(string fluidName)
        {
            FluidName = fluidName;
        }

        [DataMember(IsRequired = true)]
        public string FluidName { get; set; }
    }
}
