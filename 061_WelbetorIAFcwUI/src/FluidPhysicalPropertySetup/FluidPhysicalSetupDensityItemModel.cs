using Welbetor.IA.Fcw.Datatypes;
using Welbetor.IA.Fcw.Datatypes.Data;
using Welbetor.IA.Fcw.Datatypes.Units;
using System.Runtime.Serialization;

namespace Welbetor.IA.Fcw.UI.FluidPhysicalPropertySetup
{
    /// <summary>
    /// One row of the chart: pressure, temperature and density, plus DensityTemp and
    /// StandardTemperature. The collection model converts from these two plain numbers rather than
    /// from the displayed data values.
    /// </summary>
    [DataContract]
    public class FluidPhysicalSetupDensityItemModel : ViewModelBase
    {
#pragma warning disable 1591
        #region Properties

        /// <summary>
        /// This property sets and gets the Pressure
        /// </summary>
        [DataMember]
        private FluidStaticPressureDataValue pressure;

        /// <summary>
        /// This property sets and gets the Temperature
        /// </summary>
        [DataMember]
        private TemperatureDataValue temperature;

        /// <summary>
        /// This property sets and gets the Density
        /// </summary>
        [DataMember]
        private DensityDataValue density;

        /// <summary>
        /// This property sets and gets the Density Temp
        /// </summary>
        [DataMember]
        private double densityTemp;

        /// <summary>
        /// This property sets and gets the Standard Temperature
        /// </summary>
        [DataMember]
        private double standardTemperature;

        /// <summary>
        /// This property sets and gets the Pressure
        /// </summary>
        public FluidStaticPressureDataValue Pressure
        {
            get { return this.pressure; }
            set
            {
                this.pressure = value;
                this.OnPropertyChanged("Pressure");
            }
        }

        /// <summary>
        /// This property sets and gets the Temperature
        /// </summary>
        public TemperatureDataValue Temperature
        {
            get { return this.temperature; }
            set
            {
                this.temperature = value;
                this.OnPropertyChanged("Temperature");
            }
        }

        /// <summary>
        /// This property sets and gets the Density
        /// </summary>
        public DensityDataValue Density
        {
            get { return this.density; }
            set
            {
                this.density = value;
                this.OnPropertyChanged("Density");
            }
        }

        /// <summary>
        /// This property sets and gets the Density Temp
        /// </summary>
        public double DensityTemp
        {
            // Plain number that the density conversions read and write. Density.Value itself is
            // not converted.
            get { return this.densityTemp; }
            set
            {
                this.densityTemp = value;
                this.OnPropertyChanged("DensityTemp");
            }
        }

        /// <summary>
        /// This property sets and gets the Standard Temperature
        /// </summary>
        public double StandardTemperature
        {
            // Base Kelvin value that every temperature conversion starts from. It is not changed
            // when the displayed unit changes.
            get { return this.standardTemperature; }
            set
            {
                this.standardTemperature = value;
                this.OnPropertyChanged("StandardTemperature");
            }
        }

        #endregion
#pragma warning restore 1591

        #region Constructor
#pragma warning disable 1591
        internal FluidPhysicalSetupDensityItemModel()
        {
        }
#pragma warning restore 1591
        #endregion

        #region internal methods
#pragma warning disable 1591
        /// <summary>
        /// Refreshes the temperature value.
        /// </summary>
        internal void RefreshTemperatureValue()
        {
            // Raises the notification without replacing the object, so a binding re-reads the
            // value after an in-place change.
            this.OnPropertyChanged("Temperature");
        }

        /// <summary>
        /// Refreshes the pressure value.
        /// </summary>
        internal void RefreshPressureValue()
        {
            this.OnPropertyChanged("Pressure");
        }

        /// <summary>
        /// Refreshes the density value.
        /// </summary>
        internal void RefreshDensityValue()
        {
            this.OnPropertyChanged("Density");
        }

        /// <summary>
        /// Refreshes this instance.
        /// </summary>
        internal void Refresh()
        {
            // The collection indexer calls this, so all three columns of the row re-read at once.
            this.OnPropertyChanged("Temperature");
            this.OnPropertyChanged("Pressure");
            this.OnPropertyChanged("Density");
        }
#pragma warning restore 1591
        #endregion
    }
}
