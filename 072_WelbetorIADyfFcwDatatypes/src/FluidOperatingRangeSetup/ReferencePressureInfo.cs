using Welbetor.IA.Dyf.Fcw.Datatypes.Data;
using System.Runtime.Serialization;

namespace Welbetor.IA.Dyf.Fcw.Datatypes.FluidOperatingRangeSetup
{
    /// <summary>
    /// Container Class for Reference Pressure Information
    /// </summary>
    [DataContract]
    public class ReferencePressureInfo
    {
        /// <summary>
        /// Gets or sets Reference Pressure in Reference Pressure Info
        /// </summary>
        [DataMember]
        public AtmosphericPressureDataValue ReferencePressure { get; set; }
    }
}
