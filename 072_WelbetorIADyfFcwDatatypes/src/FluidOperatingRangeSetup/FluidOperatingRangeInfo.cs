using Welbetor.IA.Dyf.Fcw.Datatypes.Data;
using Welbetor.IA.Dyf.Fcw.Datatypes.Units;
using System.Runtime.Serialization;

namespace Welbetor.IA.Dyf.Fcw.Datatypes.FluidOperatingRangeSetup
{
    /// <summary>
    /// The Container class for FluidOperatingrange Information
    /// </summary>
    [DataContract]
    public class FluidOperatingRangeInfo
    {
        /// <summary>
        /// Gets or sets Fluid Category
        /// </summary>
        [DataMember]
        public int FluidCat { get; set; }

        /// <summary>
        /// Gets or sets Fluid Name
        /// </summary>
        [DataMember]
        public string FluidName { get; set; }

        /// <summary>
        /// Gets or sets ChemID
        /// </summary>
        [DataMember]
        public string ChemID { get; set; }
        
        /// <summary>
        ///  Gets or sets Name Method Code
        /// </summary>
        [DataMember]
        public int FluidNameMethodCode { get; set; }

        /// <summary>
        /// Gets or sets Minimum Pressure
        /// </summary>
        [DataMember]
        public double MinimumPressure { get; set; }

        /// <summary>
        /// Gets or sets Pressure value and Units
        /// </summary>
        [DataMember]
        public FluidStaticPressureDataValue Pressure { get; set; }

        /// <summary>
        /// Gets or sets Atmospheric Pressure value and Units
        /// </summary>
        [DataMember]
        public AtmosphericPressureDataValue AtmosphericPressure { get; set; }

        /// <summary>
        /// Gets or sets Minimum Temperature
        /// </summary>
        [DataMember]
        public double MinimumTemperature { get; set; }

        /// <summary>
        /// Gets or sets Temperature value and Units
        /// </summary>
        [DataMember]
        public TemperatureDataValue Temperature { get; set; }

        /// <summary>
        /// Gets or sets Reference Pressure value and Units
        /// </summary>
        [DataMember]
        public AtmosphericPressureDataValue ReferencePressure { get; set; }

        /// <summary>
        /// Gets or sets Reference Temperature value and Units
        /// </summary>
        [DataMember]
        public TemperatureDataValue ReferenceTemperature { get; set; }

        /// <summary>
        /// Gets or sets Dippr Information
        /// </summary>
        [DataMember]
        public DipprInfo DipprInfo { get; set; }
    }
}
