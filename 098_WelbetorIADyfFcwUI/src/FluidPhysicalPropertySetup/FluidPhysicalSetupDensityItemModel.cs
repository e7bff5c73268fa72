using System.Runtime.Serialization;
using Welbetor.IA.Dyf.Fcw.Datatypes;
using Welbetor.IA.Dyf.Fcw.Datatypes.Data;

namespace Welbetor.IA.Dyf.Fcw.UI.FluidPhysicalPropertySetup
{
    /// <summary>
    /// Class fluid physical setup model
    /// </summary>
    [DataContract]
    public class FluidPhysicalSetupDensityItemModel : ViewModelBase
    {
        /// <summary>
        /// Fluid static pressure
        /// </summary>
        [DataMember]
        private FluidStaticPressureDataValue pressure;

        /// <summary>
        /// Temperature
        /// </summary>
        [DataMember]
        private TemperatureDataValue temperature;

        /// <summary>
        /// Density
        /// </summary>
        [DataMember]
        private DensityDataValue density;

        /// <summary>
        /// Density Temperature
        /// </summary>
        [DataMember]
        private double densityTemp;

        /// <summary>
        /// Standard Temperature
        /// </summary>
        [DataMember]
        private double standardTemperature;

        /// <summary>
        /// Standard temperature
        /// </summary>
        public double StandardTemperature
        {
            get
            {
                return standardTemperature;
            }

            set
            {
                standardTemperature = value;
                // The change notification fires on every set, even when the value is the same.
                this.OnPropertyChanged("StandardTemperature");
            }
        }

        /// <summary>
        ///     Gets or sets the pressure.
        ///     This is the dependency object which holds the static pressure value of each fluid.
        /// </summary>
        public FluidStaticPressureDataValue Pressure
        {
            get
            {
                return pressure;
            }

            set
            {
                pressure = value;
                this.OnPropertyChanged("Pressure");
            }
        }

        /// <summary>
        ///     Gets or sets the temperature.
        ///     This is the dependency object which holds the temperature value of each fluid.
        /// </summary>
        public TemperatureDataValue Temperature
        {
            get
            {
                return temperature;
            }

            set
            {
                temperature = value;
                this.OnPropertyChanged("Temperature");
            }
        }

        /// <summary>
        ///     Gets or sets the specific density.
        ///     This is the dependency object which holds the specific density value of each fluid.
        /// </summary>
        public DensityDataValue Density
        {
            get
            {
                return density;
            }

            set
            {
                density = value;
                this.OnPropertyChanged("Density");
            }
        }

        /// <summary>
        /// Temperature of density
        /// </summary>
        public double DensityTemp
        {
            get
            {
                return densityTemp;
            }

            set
            {
                densityTemp = value;
                this.OnPropertyChanged("DensityTemp");
            }
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="FluidPhysicalSetupDensityItemModel" /> class.
        /// </summary>
        internal FluidPhysicalSetupDensityItemModel()
        {
        }

        /// <summary>
        /// Refresh Temperature Value
        /// </summary>
        internal void RefreshTemperatureValue()
        {
            // Notifies bindings when the inner value of Temperature changed but the object stayed
            // the same.
            this.OnPropertyChanged("Temperature");
        }

        /// <summary>
        /// Refresh Pressure Value
        /// </summary>
        internal void RefreshPressureValue()
        {
            this.OnPropertyChanged("Pressure");
        }

        /// <summary>
        /// Refresh Density Value
        /// </summary>
        internal void RefreshDensityValue()
        {
            this.OnPropertyChanged("Density");
        }

        /// <summary>
        /// Refresh
        /// </summary>
        internal void Refresh()
        {
            // Raises all three notifications together; the indexer of the collection model calls
            // this on every read.
            this.OnPropertyChanged("Temperature");
            this.OnPropertyChanged("Pressure");
            this.OnPropertyChanged("Density");
        }
    }
}
