/*
 * Sends a fluid name for a gas temperature range check. The string is stored as given, with no
 * trimming, empty check or null check.
 */
using System.Runtime.Serialization;

namespace Welbetor.IA.Fcw.Datatypes.Messages
{
    [DataContract]
    public class GasTempRangeCheckRequestMessage : FcwRequestMessage
    {
        public GasTempRangeCheckRequestMessage(string fluidName)
        {
            FluidName = fluidName;
        }

        [DataMember(IsRequired = true)]
        public string FluidName { get; set; }
    }
}
