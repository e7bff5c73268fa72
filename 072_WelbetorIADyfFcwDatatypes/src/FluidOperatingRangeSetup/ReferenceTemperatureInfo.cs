using Welbetor.IA.Dyf.Fcw.Datatypes.Data;
using System.Runtime.Serialization;

namespace Welbetor.IA.Dyf.Fcw.Datatypes.FluidOperatingRangeSetup
{
    /// <summary>
    /// Container Class for Reference Temperature Information
    /// </summary>
    [DataContract]
    public class ReferenceTemperatureInfo
    {
        /// <summary>
        /// Gets or sets Reference Temperature in Reference Temperature Info
        /// </summary>
        [DataMember]
        public TemperatureDataValue ReferenceTemperature { get; set; }
    }
}
