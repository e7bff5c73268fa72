using Welbetor.IA.Dyf.Fcw.Datatypes.Data;
using Welbetor.IA.Dyf.Fcw.Datatypes.FluidTypeSetup;
using Welbetor.IA.Dyf.Fcw.Datatypes.Units;
using System.Runtime.Serialization;

namespace Welbetor.IA.Dyf.Fcw.Datatypes.FluidPhysicalPropertySetup
{
    /// <summary>
    /// The container class for Fluid Density Init Information
    /// </summary>
    [DataContract]
    [KnownType(typeof(FluidDensityInfoCollection))]
    public class FluidDensityInitInfo
    {
        /// <summary>
        /// Gets or sets FluidSetupCategory
        /// </summary>
        [DataMember]
        public CategoryType FluidSetupCategory { get; set; }

        /// <summary>
        /// Gets or sets MethodName
        /// </summary>
        [DataMember]
        public string MethodName { get; set; }

        /// <summary>
        /// Gets or sets DisplayDensityUnit
        /// </summary>
        [DataMember]
        public DensityUnits DisplayDensityUnit { get; set; }

        /// <summary>
        /// Gets or sets DisplayTemperatureUnit
        /// </summary>
        [DataMember]
        public TemperatureUnits DisplayTemperatureUnit { get; set; }

        /// <summary>
        /// Gets or sets DisplayFluidStaticPressureUnit
        /// </summary>
        [DataMember]
        public FluidStaticPressureUnits DisplayFluidStaticPressureUnit { get; set; }

        /// <summary>
        /// Gets or sets StandardAtmosphericPressure
        /// </summary>
        [DataMember]
        public AtmosphericPressureDataValue StandardAtmosphericPressure { get; set; }

        /// <summary>
        /// Gets or sets ReferenceDensity
        /// </summary>
        [DataMember]
        public DensityDataValue ReferenceDensity { get; set; }

        /// <summary>
        /// Gets FluidDensityInfoCollection
        /// </summary>
        [DataMember]
        public FluidDensityInfoCollection FluidDensityInfoCollection
        {
            get
            {
                // The getter alone carries DataMember, so populating this during deserialization
                // depends on the serializer's handling of a getter-only member. In code it is set
                // only through SetFluidDensityInfoCollection and is null until that call.
                return this.fluidDensityInfoCollection;
            }
        }

        /// <summary>
        /// Gets or sets Total number of density in the Density Collection
        /// </summary>
        [DataMember]
        public int TotalDensity { get; set; }

        /// <summary>
        /// Sets fluidDensityInfoCollection
        /// </summary>
        /// <param name="densityInfoCollection"></param>
        public void SetFluidDensityInfoCollection(FluidDensityInfoCollection densityInfoCollection)
        {
            // The reference is kept, not copied, and is not checked against TotalDensity or
            // against the display units above.
            this.fluidDensityInfoCollection = densityInfoCollection;
        }

        /// <summary>
        /// Variable for Fluid Density Info Collection
        /// </summary>
        private FluidDensityInfoCollection fluidDensityInfoCollection;
    }
}
