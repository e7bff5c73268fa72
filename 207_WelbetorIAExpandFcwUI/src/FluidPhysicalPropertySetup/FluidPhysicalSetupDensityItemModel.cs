namespace Welbetor.IA.ExpandFcw.UI.FluidPhysicalPropertySetup
{
    using System.Runtime.Serialization;
    using Fcw.Datatypes;
    using Fcw.Datatypes.Data;

    /// <summary>
    /// DensityItemModel class is used to 
    /// maintain the density value and it's temperature and presure values.
    /// </summary>
    [DataContract]
    public class FluidPhysicalSetupDensityItemModel : ViewModelBase
    {
        /// <summary>
        /// All fields are DataMembers, so the deep clones and serialized state carry every value,
        /// including StandardTemperature.
        /// </summary>
        [DataMember]
        private FluidStaticPressureDataValue pressure;
        [DataMember]
        private TemperatureDataValue temperature;
        [DataMember]
        private DensityDataValue density;
        [DataMember]
        private double densityTemp;
        [DataMember]
        private double standardTemperature;


        /// <summary>
        /// Internal, so only code in this assembly or a deserializer can create items.
        /// </summary>
        internal FluidPhysicalSetupDensityItemModel()
        {
        }

        /// <summary>
        /// To refresh temperature value.
        /// </summary>
        internal void RefreshTemperatureValue()
        {
            this.OnPropertyChanged("Temperature");
        }

        /// <summary>
        /// To refresh Pressure value.
        /// </summary>
        internal void RefreshPressureValue()
        {
            this.OnPropertyChanged("Pressure");
        }

        /// <summary>
        /// To refresh Density value.
        /// </summary>
        internal void RefreshDensityValue()
        {
            this.OnPropertyChanged("Density");
        }

        /// <summary>
        /// To refresh temperature, pressure and density values.
        /// </summary>
        internal void Refresh()
        {
            // Used by the collection's indexer to make bound grids redraw after nested values such
            // as Temperature.Value are changed, which bypass these setters.
            this.OnPropertyChanged("Temperature");
            this.OnPropertyChanged("Pressure");
            this.OnPropertyChanged("Density");
        }

        /// <summary>
        /// Gets or sets pressure.
        /// </summary>
        public FluidStaticPressureDataValue Pressure
        {
            get
            {
                return this.pressure;
            }

            set
            {
                this.pressure = value;
                this.OnPropertyChanged("Pressure");
            }
        }

        /// <summary>
        /// Gets or sets temperature.
        /// </summary>
        public TemperatureDataValue Temperature
        {
            get
            {
                return this.temperature;
            }

            set
            {
                this.temperature = value;
                this.OnPropertyChanged("Temperature");
            }
        }

        /// <summary>
        /// Gets or sets density.
        /// </summary>
        public DensityDataValue Density
        {
            get
            {
                return this.density;
            }

            set
            {
                // Replacing the whole object notifies "Density". Changing Density.Unit on the
                // existing object does not notify.
                this.density = value;
                this.OnPropertyChanged("Density");
            }
        }

        /// <summary>
        /// Gets or sets density value.
        /// </summary>
        public double DensityTemp
        {
            get
            {
                return this.densityTemp;
            }

            set
            {
                // DensityTemp holds the number in whatever unit Density.Unit currently shows.
                this.densityTemp = value;
                this.OnPropertyChanged("DensityTemp");
            }
        }

        /// <summary>
        /// Gets or sets standard Temperature.
        /// </summary>
        public double StandardTemperature
        {
            get
            {
                return this.standardTemperature;
            }

            set
            {
                // Stored in Kelvin and used as the fixed source for every temperature display
                // conversion.
                this.standardTemperature = value;
                this.OnPropertyChanged("StandardTemperature");
            }
        }
    }
}
