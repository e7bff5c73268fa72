/*
 * Defines the viscosity setup record and the single-point items used by density and viscosity
 * setup. FluidViscosityInitInfo keeps its display units and its item collection in private
 * serialized fields. The units are read and written through properties. The collection is assigned
 * only through SetViscosityItemCollection and stays null until then. FluidDensityInfoItem is the
 * item that FluidDensityInfoCollection.Add validates, and FluidViscosityInfoItem pairs a viscosity
 * with its temperature.
 */
namespace Welbetor.IA.Fcw.Datatypes.FluidPhysicalPropertySetup
{
    using System;
    using System.Runtime.Serialization;

    using Data;
    using Units;


    [DataContract]
    [KnownType(typeof(ViscosityUnits))]
    [KnownType(typeof(TemperatureUnits))]
    [KnownType(typeof(ViscosityItemCollection))]
    public class FluidViscosityInitInfo
    {
        /// <summary>
        /// The data member is the field, so the serialized name comes from the field and not from
        /// the ViscosityItemCollection property.
        /// </summary>
        [DataMember]
        private ViscosityItemCollection standardViscosityItemCollection;

        [DataMember]
        private ViscosityUnits viscosityDisplayUnit;

        [DataMember]
        private TemperatureUnits temperatureDisplayUnit;

        public TemperatureUnits TemperatureDisplayUnit
        {
            get { return this.temperatureDisplayUnit; }
            set { this.temperatureDisplayUnit = value; }
        }

        public ViscosityUnits ViscosityDisplayUnit
        {
            get { return this.viscosityDisplayUnit; }
            set { this.viscosityDisplayUnit = value; }
        }

        public ViscosityItemCollection ViscosityItemCollection
        {
            get
            {
                return this.standardViscosityItemCollection;
            }
        }

        public void SetViscosityItemCollection(ViscosityItemCollection viscosityItemCollection)
        {
            this.standardViscosityItemCollection = viscosityItemCollection;
        }
    }

    [DataContract]
    [KnownType(typeof(FluidStaticPressureDataValue))]
    [KnownType(typeof(DensityDataValue))]
    [KnownType(typeof(TemperatureDataValue))]
    public class FluidDensityInfoItem
    {
        [DataMember]
        public FluidStaticPressureDataValue FluidStaticPressure { get; set; }

        [DataMember]
        public DensityDataValue Density { get; set; }

        [DataMember]
        public TemperatureDataValue Temperature { get; set; }

        /// <summary>
        /// Leaves all three values null. Such an item is rejected by FluidDensityInfoCollection.Add
        /// until FluidStaticPressure, Density and Temperature are all set.
        /// </summary>
        public FluidDensityInfoItem()
        {
        }

        /// <summary>
        /// Initializes with its standard fluid static pressure, density, and temperature.
        /// </summary>
        /// <param name="standardFluidStaticPressure"></param>
        /// <param name="standardDensity"></param>
        /// <param name="standardTemperature"></param>
        public FluidDensityInfoItem(FluidStaticPressureDataValue standardFluidStaticPressure, DensityDataValue standardDensity, TemperatureDataValue standardTemperature)
        {
            // The arguments are checked in the order pressure, density, temperature, and the first
            // null one is reported. The property setters have no such check, so any of the values
            // can be set to null later.
            if (standardFluidStaticPressure == null)
                throw new ArgumentNullException("standardFluidStaticPressure");
            if (standardDensity == null)
                throw new ArgumentNullException("standardDensity");
            if (standardTemperature == null)
                throw new ArgumentNullException("standardTemperature");

            this.Temperature = standardTemperature;
            this.FluidStaticPressure = standardFluidStaticPressure;
            this.Density = standardDensity;
        }
    }

    [DataContract]
    [KnownType(typeof(TemperatureDataValue))]
    [KnownType(typeof(ViscosityDataValue))]
    public class FluidViscosityInfoItem
    {

        /// <summary>
        /// Serialized by field, so viscosity and temperature are written under the field names. The
        /// properties add no checks, so either value may be null.
        /// </summary>
        [DataMember]
        private ViscosityDataValue viscosity;

        [DataMember]
        private TemperatureDataValue temperature;

        public TemperatureDataValue Temperature
        {
            get { return this.temperature; }
            set { this.temperature = value; }
        }

        public ViscosityDataValue Viscosity
        {
            get { return this.viscosity; }
            set { this.viscosity = value; }
        }
    }
}
