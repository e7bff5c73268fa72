namespace Welbetor.IA.Fcw.Datatypes.FluidOperatingRangeSetup
{
    using System.Runtime.Serialization;
    using Welbetor.IA.Fcw.Datatypes.Data;

    /// <summary>
    /// Fluid Operating Range Information of an fluid
    /// </summary>
    [DataContract]
    public class FluidOperatingRangeInfo
    {
        /// <summary>
        /// Fluid Operating category type
        /// </summary>
        [DataMember]
        public int FluidCat { get; set; }

        /// <summary>
        /// Fluid Operating Category Name
        /// </summary>
        [DataMember]
        public string FluidName { get; set; }

        /// <summary>
        /// ChemID value
        /// </summary>
        [DataMember]
        public string ChemID { get; set; }

        /// <summary>
        /// Fluid name method code
        /// </summary>
        [DataMember]
        public int FluidNameMethodCode { get; set; }
        /// <summary>
        /// Fluid Pressure Lower Limit
        /// </summary>
        [DataMember]
        public double MinimumPressure { get; set; }

        /// <summary>
        /// Fluid pressure data
        /// </summary>
        [DataMember]
        public FluidStaticPressureDataValue Pressure { get; set; }

        /// <summary>
        /// Atmospheric pressure data
        /// </summary>
        [DataMember]
        public AtmosphericPressureDataValue AtmosphericPressure { get; set; }

        /// <summary>
        /// Fluid Temperature Lower Limit
        /// </summary>
        [DataMember]
        public double MinimumTemperature { get; set; }

        /// <summary>
        /// Temperature Data
        /// </summary>
        [DataMember]
        public TemperatureDataValue Temperature { get; set; }

        /// <summary>
        /// Reference Pressure
        /// </summary>
        [DataMember]
        public AtmosphericPressureDataValue ReferencePressure { get; set; }

        /// <summary>
        /// Reference Temperature
        /// </summary>
        [DataMember]
        public TemperatureDataValue ReferenceTemperature { get; set; }

        /// <summary>
        /// Dippr information for a fluid
        /// </summary>
        [DataMember]
        public DipprInfo DipprInfo { get; set; }
    }

    /// <summary>
    /// Carries the same pressure members as FluidOperatingRangeInfo under the same names, so the
    /// pressure part can be passed on its own. MinimumPressure is a bare double and carries no unit
    /// of its own, unlike Pressure.
    /// </summary>
    [DataContract]
    public class RangePressureInfo
    {
        /// <summary>
        /// Fluid Pressure Lower Limit
        /// </summary>
        [DataMember]
        public double MinimumPressure { get; set; }

        /// <summary>
        /// Fluid pressure data
        /// </summary>
        [DataMember]
        public FluidStaticPressureDataValue Pressure { get; set; }

        /// <summary>
        /// Atmospheric pressure data
        /// </summary>
        [DataMember]
        public AtmosphericPressureDataValue AtmosphericPressure { get; set; }
    }

    /// <summary>
    /// Temperature counterpart of RangePressureInfo. It mirrors the two temperature range members
    /// of FluidOperatingRangeInfo.
    /// </summary>
    [DataContract]
    public class RangeTemperatureInfo
    {
        /// <summary>
        /// Fluid Temperature Lower Limit
        /// </summary>
        [DataMember]
        public double MinimumTemperature { get; set; }

        /// <summary>
        /// Temperature Data
        /// </summary>
        [DataMember]
        public TemperatureDataValue Temperature { get; set; }
    }

    /// <summary>
    /// Reference pressure uses the atmospheric pressure type, so a newly constructed value starts
    /// in kPa absolute rather than in a fluid static pressure unit.
    /// </summary>
    [DataContract]
    public class ReferencePressureInfo
    {
        /// <summary>
        /// Reference Pressure
        /// </summary>
        [DataMember]
        public AtmosphericPressureDataValue ReferencePressure { get; set; }
    }
    /// <summary>
    /// Mirrors FluidOperatingRangeInfo.ReferenceTemperature on its own.
    /// </summary>
    [DataContract]
    public class ReferenceTemperatureInfo
    {
        /// <summary>
        /// Reference Temperature
        /// </summary>
        [DataMember]
        public TemperatureDataValue ReferenceTemperature { get; set; }
    }
    
}
