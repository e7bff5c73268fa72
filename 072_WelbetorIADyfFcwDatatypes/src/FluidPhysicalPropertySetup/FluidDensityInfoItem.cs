using System;
using Welbetor.IA.Dyf.Fcw.Datatypes.Data;
using System.Runtime.Serialization;

namespace Welbetor.IA.Dyf.Fcw.Datatypes.FluidPhysicalPropertySetup
{
    /// <summary>
    /// Pair class for Standard Temperature, Standard Fluid Static Pressure
    /// and Standard Density values.
    /// </summary>
    [DataContract]
    public class FluidDensityInfoItem
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FluidDensityInfoItem" /> class
        /// </summary>
        public FluidDensityInfoItem()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FluidDensityInfoItem" /> class
        /// with standard fluid static pressure, standard density and standard temperature
        /// values.
        /// </summary>        
        /// <param name="standardFluidStaticPressure"> 
        /// The standard pressure measurement converted to MPa Absolute.
        /// </param>        
        /// <param name="standardDensity">  
        /// The standard density measurement converted to kg/m3  
        /// (Equivalent to the previous version’s DENS_BASE).
        /// </param>
        /// <param name="standardTemperature"> 
        /// The standard temperature measurement converted to Deg K 
        /// (equivalent to old version’s TEMP_BASE).
        /// </param>
        public FluidDensityInfoItem(
            FluidStaticPressureDataValue standardFluidStaticPressure,
            DensityDataValue standardDensity,
            TemperatureDataValue standardTemperature)
        {
            // These checks run before any assignment, so a null argument leaves no partially built
            // item. The parameterless constructor bypasses them, leaving all three properties
            // null.
            if (standardFluidStaticPressure == null)
            {
                throw new ArgumentNullException("standardFluidStaticPressure");
            }

            if (standardDensity == null)
            {
                throw new ArgumentNullException("standardDensity");
            }

            if (standardTemperature == null)
            {
                throw new ArgumentNullException("standardTemperature");
            }

            // The setters stay public, so the non-null guarantee holds only at construction; the
            // collection validates again when the item is added.
            this.Temperature = standardTemperature;
            this.FluidStaticPressure = standardFluidStaticPressure;
            this.Density = standardDensity;
        }   
        
        /// <summary>
        /// Gets the standard fluid static pressure. The standard pressure measurement converted to MPa Absolute.
        /// (equivalent to old version’s PRES_BASE).
        /// </summary>
        [DataMember]
        public FluidStaticPressureDataValue FluidStaticPressure { get; set; }

        /// <summary>
        /// Gets the standard density. The standard density measurement converted to kg/m3 
        /// (Equivalent to the previous version’s DENS_BASE).
        /// </summary>
        [DataMember]
        public DensityDataValue Density { get; set; }

        /// <summary>
        /// Gets the standard temperature. The standard temperature measurement converted to Deg K 
        /// (equivalent to old version’s TEMP_BASE).
        /// </summary>
        [DataMember]
        public TemperatureDataValue Temperature { get; set; }         
    }
}
