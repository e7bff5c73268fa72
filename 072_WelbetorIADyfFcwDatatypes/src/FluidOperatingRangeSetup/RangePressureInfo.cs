using System;
using Welbetor.IA.Dyf.Fcw.Datatypes.Data;
using Welbetor.IA.Dyf.Fcw.Datatypes.Units;
using System.Runtime.Serialization;

namespace Welbetor.IA.Dyf.Fcw.Datatypes.FluidOperatingRangeSetup
{
    /// <summary>
    /// Container Class for Range Pressure Information
    /// </summary>
    [DataContract]
    public class RangePressureInfo
    {
        /// <summary>
        /// Gets or sets Minimum Pressure in Range Pressure Info
        /// </summary>
        [DataMember]
        public double MinimumPressure { get; set; }

        /// <summary>
        /// Gets or sets Pressure Data Value in Range Pressure Info
        /// </summary>
        [DataMember]
        public FluidStaticPressureDataValue Pressure { get; set; }

        /// <summary>
        /// Gets or sets Atmospheric Pressure Data Value in Range Pressure Info
        /// </summary>
        [DataMember]
        public AtmosphericPressureDataValue AtmosphericPressure { get; set; }
    }
}
