using Welbetor.IA.Dyf.Fcw.Datatypes.Data;
using Welbetor.IA.Dyf.Fcw.Datatypes.Units;
using System.Runtime.Serialization;

namespace Welbetor.IA.Dyf.Fcw.Datatypes.FluidPhysicalPropertySetup
{
    /// <summary>
    /// The container class for Fluid Viscosity init Information
    /// </summary>
    [DataContract]
    public class FluidViscosityInitInfo
    {
        /// <summary>
        /// Variable for Standard Viscosity Item Collection
        /// </summary>
        [DataMember]
        private ViscosityItemCollection standardViscosityItemCollection;
        
        /// <summary>
        /// Variable for displaying viscosity unit
        /// </summary>
        [DataMember]
        private ViscosityUnits viscosityDisplayUnit;
        
        /// <summary>
        /// Variable for displaying temperature unit
        /// </summary>
        [DataMember]
        private TemperatureUnits temperatureDisplayUnit;

        /// <summary>
        /// Gets or sets temperature display unit
        /// </summary>
        public TemperatureUnits TemperatureDisplayUnit 
        {
            get
            {
                // Serialization goes through the private fields, which carry DataMember, so
                // renaming a field changes the contract.
                return this.temperatureDisplayUnit;
            }
            
            set 
            {
                this.temperatureDisplayUnit = value;
            }
        }

        /// <summary>
        /// Gets or sets viscosity display unit
        /// </summary>
        public ViscosityUnits ViscosityDisplayUnit 
        {
            get
            {
                return this.viscosityDisplayUnit;
            }
            
            set 
            {
                this.viscosityDisplayUnit = value;
            }
        }

        /// <summary>
        /// Gets Standard Viscosity Item Collection
        /// </summary>
        public ViscosityItemCollection ViscosityItemCollection
        {
            get
            {
                // This is null until SetViscosityItemCollection is called, and no public setter
                // exists.
                return this.standardViscosityItemCollection;
            }
        }

        /// <summary>
        /// Sets Viscosity Item Collection
        /// </summary>
        /// <param name="viscosityItemCollection">Standard Viscosity Item Collection</param>
        public void SetViscosityItemCollection(ViscosityItemCollection viscosityItemCollection)
        {
            // The reference is stored uncopied, and a null value is accepted.
            this.standardViscosityItemCollection = viscosityItemCollection;
        }        
    }
}
