/*
 * Returns the gas temperature bounds for the fluid named in GasTempRangeCheckRequestMessage as two
 * doubles.
 */
using System.Runtime.Serialization;

namespace Welbetor.IA.Dyf.Fcw.Datatypes.Messages
{
    [DataContract]
    public class GasTempRangeCheckResponseMessage : FcwResponseMessage
    {
        /// <summary>
        /// The constructor does not check the order of the bounds, so minTemp greater than maxTemp
        /// is stored as given.
        /// </summary>
        public GasTempRangeCheckResponseMessage(double minTemp, double maxTemp)
        {
            MinTemp = minTemp;
            MaxTemp = maxTemp;
        }

        /// <summary>
        /// Both bounds are required, so a reply missing either one fails to deserialize.
        /// </summary>
        [DataMember(IsRequired = true)]
        public double MinTemp { get; set; }
        [DataMember(IsRequired = true)]
        public double MaxTemp { get; set; }
    }
}
