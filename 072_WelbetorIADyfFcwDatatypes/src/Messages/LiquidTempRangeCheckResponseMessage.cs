/*
 * Returns the liquid temperature bounds for the fluid named in LiquidTempRangeCheckRequestMessage
 * as two doubles.
 */
using System.Runtime.Serialization;

namespace Welbetor.IA.Dyf.Fcw.Datatypes.Messages
{
    [DataContract]
    public class LiquidTempRangeCheckResponseMessage : FcwResponseMessage
    {
        /// <summary>
        /// The constructor does not check the order of the bounds, so minTemp greater than maxTemp
        /// is stored as given.
        /// </summary>
        public LiquidTempRangeCheckResponseMessage(double minTemp, double maxTemp)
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
