/*
 * Carries the inputs for density setup: the category, method name and code, display units, a
 * standard atmospheric pressure, a reference density, a total, and a FluidDensityInfoCollection.
 * The collection lives in a private serialized field. Callers fill it through
 * SetFluidDensityInfoCollection, and the property only reads it. It is null until that call or
 * deserialization supplies a value.
 */
namespace Welbetor.IA.Fcw.Datatypes.FluidPhysicalPropertySetup
{
    using System.Runtime.Serialization;

    using Data;
    using Units;
    using FluidTypeSetup;

    [DataContract]
    [KnownType(typeof(FluidDensityInfoCollection))]
    [KnownType(typeof(CategoryType))]
    [KnownType(typeof(AtmosphericPressureDataValue))]
    [KnownType(typeof(DensityDataValue))]
    public class FluidDensityInitInfo
    {
        [DataMember]
        private FluidDensityInfoCollection fluidDensityInfoCollection;

        [DataMember]
        public CategoryType FluidSetupCategory { get; set; }

        [DataMember]
        public string MethodName { get; set; }

        [DataMember]
        public int MethodCode { get; set; }


        /// <summary>
        /// These display units are separate from the units stored in the collection, and nothing
        /// here keeps the two sets equal.
        /// </summary>
        [DataMember]
        public DensityUnits DisplayDensityUnit { get; set; }

        [DataMember]
        public TemperatureUnits DisplayTemperatureUnit { get; set; }

        [DataMember]
        public FluidStaticPressureUnits DisplayFluidStaticPressureUnit { get; set; }

        [DataMember]
        public AtmosphericPressureDataValue StandardAtmosphericPressure { get; set; }

        [DataMember]
        public DensityDataValue ReferenceDensity { get; set; }

        public FluidDensityInfoCollection FluidDensityInfoCollection { get { return fluidDensityInfoCollection; } }

        /// <summary>
        /// Set by callers; it is not computed from the collection's Count.
        /// </summary>
        [DataMember]
        public int TotalDensity { get; set; }

        public void SetFluidDensityInfoCollection(FluidDensityInfoCollection densityInfoCollection)
        {
            this.fluidDensityInfoCollection = densityInfoCollection;
        }
    }
}
