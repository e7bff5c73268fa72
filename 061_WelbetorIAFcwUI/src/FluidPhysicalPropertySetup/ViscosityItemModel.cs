namespace Welbetor.IA.Fcw.UI.FluidPhysicalPropertySetup
{
    using Welbetor.IA.Fcw.Datatypes;
    using Welbetor.IA.Fcw.Datatypes.Data;

    /// <summary>
    /// To expose the properties which will be useful in table or grid.
    /// </summary>
    public class ViscosityItemModel : ViewModelBase
    {
        #region "Variable"

        /// <summary>
        /// Viscosity value.
        /// </summary>
        private ViscosityDataValue viscosity;

        /// <summary>
        /// temperature value.
        /// </summary>
        private TemperatureDataValue temperature;

        /// <summary>
        /// value in double will be useful for display purpose 
        /// as consumers are not interested about unit property in this case.
        /// </summary>
        private double viscosityTemp;

        /// <summary>
        /// to be used to store standard value and it must be used to convert and other mathematical
        /// purpose.
        /// </summary>
        private double standardTemperature;

        #endregion

        #region "Temperature"

        /// <summary>
        /// Gets or sets Temperature .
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
        /// Gets or sets the standard temperature.
        /// </summary>
        public double StandardTemperature
        {
            get
            {
                return this.standardTemperature;
            }

            set
            {
                this.standardTemperature = value;
                this.OnPropertyChanged("StandardTemperature");
            }
        }
        #endregion

        #region "Viscosity"

        /// <summary>
        /// Gets or sets the viscosity data value.
        /// </summary>
        public ViscosityDataValue ViscosityUnit
        {
            get
            {
                return this.viscosity;
            }

            set
            {
                // Unlike the other setters, this raises no change notification, so a new data
                // value is not shown until something else refreshes the row.
                this.viscosity = value;
            }
        }

        /// <summary>
        /// Gets or sets the viscosity temperature.
        /// </summary>
        public double ViscosityTemp
        {
            get
            {
                return this.viscosityTemp;
            }

            set
            {
                // Despite the name, this holds the viscosity number in the display unit; it is
                // written back into ViscosityUnit.Value on save.
                this.viscosityTemp = value;
                this.OnPropertyChanged("ViscosityTemp");
            }
        }
        #endregion

        /// <summary>
        /// Initializes a new instance of the ViscosityItemModel class.
        /// </summary>
        public ViscosityItemModel()
        {
            // This is raised from the constructor before anyone can subscribe, and there is no
            // property named Viscosity here.
            this.OnPropertyChanged("Viscosity");
        }

        /// <summary>
        /// Refresh this instance.
        /// </summary>
        internal void Refresh()
        {
            this.OnPropertyChanged("Temperature");
            // "Viscosity" names no property of this class, so bindings to ViscosityUnit or
            // ViscosityTemp are not refreshed by it.
            this.OnPropertyChanged("Viscosity");
        }
    }
}
