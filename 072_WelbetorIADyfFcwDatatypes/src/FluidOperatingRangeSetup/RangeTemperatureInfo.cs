using System;
using Welbetor.IA.Dyf.Fcw.Datatypes.Data;
using Welbetor.IA.Dyf.Fcw.Datatypes.Units;
using System.Runtime.Serialization;

namespace Welbetor.IA.Dyf.Fcw.Datatypes.FluidOperatingRangeSetup
{
    /// <summary>
    /// Container Class for Range Temperature Information
    /// </summary>
    [DataContract]
    public class RangeTemperatureInfo
    {
        /// <summary>
        /// Gets or sets Minimum Temperature in Range Temperature Info
        /// </summary>
        [DataMember]
        public double MinimumTemperature { get; set; }

        /// <summary>
        /// Gets or sets Temperature Data Value in Range Temperature Info
        /// </summary>
        [DataMember]
        public TemperatureDataValue Temperature { get; set; }
    }
}
