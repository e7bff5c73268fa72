/*
 * Represents one editable viscosity row. Temperature and ViscosityUnit hold the data values, and
 * ViscosityTemp holds the viscosity number being edited. FluidPhysicalPropertyViewModel fills
 * ViscosityTemp from the loaded value and writes it back into ViscosityUnit.Value on save.
 */
using Welbetor.IA.Dyf.Fcw.Datatypes;
using Welbetor.IA.Dyf.Fcw.Datatypes.Data;
namespace Welbetor.IA.Dyf.Fcw.UI.FluidPhysicalPropertySetup
{
	public class ViscosityItemModel : ViewModelBase
	{
		private ViscosityDataValue viscosity;
		private TemperatureDataValue temperature;
        private double viscosityTemp;
        private double standardTemperature;

        public double StandardTemperature
        {
            get
            {
                return standardTemperature;
            }
            set
            {
                standardTemperature = value;
                this.OnPropertyChanged("StandardTemperature");
            }
        }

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
		/// Its setter raises no change notification, unlike the other properties.
		/// </summary>
		public ViscosityDataValue ViscosityUnit
		{
			get
			{
				return viscosity;
			}
			set
			{
                viscosity = value;
			}
		}

        public double ViscosityTemp
        {
            get
            {
                return viscosityTemp;
            }
            set
            {
                viscosityTemp = value;
                this.OnPropertyChanged("ViscosityTemp");
            }
        }

		public ViscosityItemModel()
		{
			this.OnPropertyChanged("Viscosity");
		}

		/// <summary>
		/// Raises notifications for Temperature and for the name Viscosity so that bound cells read
		/// their values again.
		/// </summary>
		internal void Refresh()
		{
			this.OnPropertyChanged("Temperature");
			this.OnPropertyChanged("Viscosity");
		}
	}
}
