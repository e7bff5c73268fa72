using Welbetor.IA.Dyf.Fcw.Datatypes.Data;
using System.Runtime.Serialization;

namespace Welbetor.IA.Dyf.Fcw.Datatypes.FluidPhysicalPropertySetup
{
    /// <summary>
    /// Pair class for Temperature and Viscosity values.
    /// </summary>
    [DataContract]
    public class FluidViscosityInfoItem
    {
        /// <summary>
        /// Variable for temperature
        /// </summary>
        [DataMember]
        private TemperatureDataValue temperature;

        /// <summary>
        /// Variable for Viscosity
        /// </summary>
        [DataMember]
        private ViscosityDataValue viscosity;

        /// <summary>
        /// Gets or sets Termperature
        /// The  standard temperature.
        /// </summary>
        public TemperatureDataValue Temperature
        {
            get
            {
                // Private fields carry DataMember, so both values travel over the contract;
                // neither is null-checked.
                return this.temperature;
            }
            
            set 
            {
                this.temperature = value;
            }
        }

        /// <summary>
        /// Gets or sets Viscosity value
        /// The standard viscosity value.
        /// </summary>
        public ViscosityDataValue Viscosity
        {
            get
            {
                return this.viscosity;
            }
            
            set 
            {
                this.viscosity = value;
            }
        }
    }
}
