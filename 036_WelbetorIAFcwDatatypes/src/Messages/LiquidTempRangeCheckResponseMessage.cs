/*
 * Returns the minimum and maximum temperature for a liquid range check. It has the same shape as
 * the gas variant. Both values are stored as given, and nothing enforces MinTemp at most MaxTemp.
 */
using System.Runtime.Serialization;

namespace Welbetor.IA.Fcw.Datatypes.Messages
{
    [DataContract]
    public class LiquidTempRangeCheckResponseMessage : FcwResponseMessage
    {
        public LiquidTempRangeCheckResponseMessage(double minTemp, double maxTemp)
        {
            MinTemp = minTemp;
            MaxTemp = maxTemp;
        }

        [DataMember(IsRequired = true)]
        public double MinTemp { get; set; }

        [DataMember(IsRequired = true)]
        public double MaxTemp { get; set; }
    }
}
