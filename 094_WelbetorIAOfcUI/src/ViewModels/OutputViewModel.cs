/*
 * Holds the computed flow results and their unit labels for display, raising a change notification
 * whenever a value is set. Viscosity is kept twice: `viscosityStandard` holds the value in
 * pascal-seconds, and `Viscosity` holds what is shown in the unit chosen through `ViscosityUnit`.
 * Changing that unit calls `ViscosityUnitChanged`, which rebuilds `Viscosity` from the stored
 * value, so the stored value must be set before a unit change can take effect. `Reset` clears
 * every result and puts the stored viscosity back to the sentinel.
 */
using System;
using System.Windows.Threading;
using Welbetor.IA.Ofc.Datatypes;
using Welbetor.IA.Ofc.Datatypes.Data;
using Welbetor.IA.Ofc.Datatypes.Units;
using Welbetor.IA.Ofc.UI.Common.Conversion;
using Welbetor.IA.Ofc.UI.Data;

namespace Welbetor.IA.Ofc.UI.ViewModels
{
    /// <summary>
    /// OutputPartViewModel.
    /// </summary>
    public class OutputViewModel : ViewModelBase
    {
        /// <summary>
        /// Sentinel meaning "no pascal-second viscosity stored yet". It is compared with `==`,
        /// which works because the field is only ever assigned this exact constant.
        /// </summary>
        private const double InitialValue = -999999d;
        private ViscosityViewModel viscosityData;
        private double differentialPressure;
        private double staticPressure;
        private double externalTemperature;
        private double flowRate;
        private double density;
        private double gasExpansionFactor;
        private double dischargeCofficient;
        private double reynoldsNumber;
        private double viscosity;
        /// <summary>
        /// Starts at the sentinel, so a unit change made before any result arrives leaves
        /// `Viscosity` untouched.
        /// </summary>
        private double viscosityStandard = InitialValue;
        private string differentialPressureUnit;
        private string staticPressureUnit;
        private string externalTemperatureUnit;
        private string flowRateUnit;
        private string densityUnit;
        private Dispatcher dispatcher;
        /// <summary>
        /// Set to true only when the shown viscosity has been converted to pound per foot-second,
        /// and to false for pascal-seconds.
        /// </summary>
        private bool isFormatRequired;

        /// <summary>
        /// Initializes a new instance of the <see cref="OutputViewModel"/> class.
        /// </summary>
        /// <param name="dispatcher">The dispatcher.</param>
        public OutputViewModel(Dispatcher dispatcher = null)
        {
            // The dispatcher may be null here and can be supplied later through the `Dispatcher`
            // property.
            this.dispatcher = dispatcher;
        }

        #region Properties
        public Dispatcher Dispatcher
        {
            get { return this.dispatcher; }
            set { this.dispatcher = value; }
        }

        public ViscosityViewModel ViscosityData
        {
            get
            {
                // Created on first read, so `ViscosityUnit` always has an object to read from.
                if (this.viscosityData == null)
                {
                    this.viscosityData = new ViscosityViewModel();
                }

                return this.viscosityData;
            }

            set { this.viscosityData = value; }
        }

        public ViscosityUnits ViscosityUnit
        {
            // Throws `InvalidCastException` if `DataValue` is not a `DataValue<ViscosityUnits>`;
            // the setter uses the same cast.
            get { return ((DataValue<ViscosityUnits>)ViscosityData.DataValue).Unit; }
            set
            {
                var dataValue = (DataValue<ViscosityUnits>)ViscosityData.DataValue;
                // Setting the same unit again is ignored, so no conversion runs and no
                // notification is raised.
                if (dataValue.Unit != value)
                {
                    dataValue.Unit = value;
                    // The new unit is stored first because `ViscosityUnitChanged` reads it back
                    // through the getter to choose the conversion.
                    ViscosityUnitChanged();
                    OnPropertyChanged("ViscosityUnit");
                }
            }
        }

        public double DifferentialPressure
        {
            get { return this.differentialPressure; }
            set
            {
                this.differentialPressure = value;
                OnPropertyChanged("DifferentialPressure");
            }
        }

        public double StaticPressure
        {
            get { return this.staticPressure; }
            set
            {
                this.staticPressure = value;
                OnPropertyChanged("StaticPressure");
            }
        }

        public double ExternalTemperature
        {
            get { return this.externalTemperature; }
            set
            {
                this.externalTemperature = value;
                OnPropertyChanged("ExternalTemperature");
            }
        }

        public double FlowRate
        {
            get { return this.flowRate; }
            set
            {
                this.flowRate = value;
                OnPropertyChanged("FlowRate");
            }
        }

        public double Density
        {
            get { return this.density; }
            set
            {
                this.density = value;
                OnPropertyChanged("Density");
            }
        }

        public double GasExpansionFactor
        {
            get { return this.gasExpansionFactor; }
            set
            {
                this.gasExpansionFactor = value;
                OnPropertyChanged("GasExpansionFactor");
            }
        }

        public double DischargeCofficient
        {
            get { return this.dischargeCofficient; }
            set
            {
                this.dischargeCofficient = value;
                OnPropertyChanged("DischargeCofficient");
            }
        }

        public double ReynoldsNumber
        {
            get { return this.reynoldsNumber; }
            set
            {
                this.reynoldsNumber = value;
                OnPropertyChanged("ReynoldsNumber");
            }
        }

        public double Viscosity
        {
            get { return this.viscosity; }
            set
            {
                this.viscosity = value;
                OnPropertyChanged("Viscosity");
            }
        }

        /// <summary>
        /// Setting this only stores and notifies; `Viscosity` is recomputed from it on the next
        /// unit change, not here.
        /// </summary>
        public double ViscosityStandard
        {
            get { return this.viscosityStandard; }
            set
            {
                this.viscosityStandard = value;
                OnPropertyChanged("ViscosityStandard");
            }
        }

        public string DifferentialPressureUnit
        {
            get { return this.differentialPressureUnit; }
            set
            {
                this.differentialPressureUnit = value;
                OnPropertyChanged("DifferentialPressureUnit");
            }
        }

        public string StaticPressureUnit
        {
            get { return this.staticPressureUnit; }
            set
            {
                this.staticPressureUnit = value;
                OnPropertyChanged("StaticPressureUnit");
            }
        }

        public string ExternalTemperatureUnit
        {
            get { return this.externalTemperatureUnit; }
            set
            {
                this.externalTemperatureUnit = value;
                OnPropertyChanged("ExternalTemperatureUnit");
            }
        }

        public string FlowRateUnit
        {
            get { return this.flowRateUnit; }
            set
            {
                this.flowRateUnit = value;
                OnPropertyChanged("FlowRateUnit");
            }
        }

        public string DensityUnit
        {
            get { return this.densityUnit; }
            set
            {
                this.densityUnit = value;
                OnPropertyChanged("DensityUnit");
            }
        }

        public bool IsFormatRequired
        {
            get { return this.isFormatRequired; }
            set
            {
                this.isFormatRequired = value;
                OnPropertyChanged("IsFormatRequired");
            }
        }
        #endregion

        #region Unit Methods
        /// <summary>
        /// Resets this instance.
        /// </summary>
        public void Reset()
        {
            // Each result goes through its property setter, so every binding sees the zero.
            this.DifferentialPressure = 0;
            this.StaticPressure = 0;
            this.ExternalTemperature = 0;
            this.FlowRate = 0;
            this.Density = 0;
            this.GasExpansionFactor = 0;
            this.DischargeCofficient = 0;
            this.ReynoldsNumber = 0;
            this.Viscosity = 0;
            DifferentialPressureUnit = string.Empty;
            StaticPressureUnit = string.Empty;
            ExternalTemperatureUnit = string.Empty;
            FlowRateUnit = string.Empty;
            DensityUnit = string.Empty;
            // Written to the field, so no `ViscosityStandard` notification is raised. Afterwards
            // `ViscosityUnitChanged` returns early until a new value is stored. `ViscosityUnit`
            // itself is left as it was.
            viscosityStandard = InitialValue;
        }

        /// <summary>
        /// Reset Viscosity value SI unit
        /// </summary>
        public void ResetViscosity()
        {
            // Only triggers a recompute if the unit was not already pascal-seconds. With the
            // sentinel stored, that recompute also returns early.
            ViscosityUnit = ViscosityUnits.PascalSecond;
        }
        #endregion

        #region Methods
        /// <summary>
        /// Response event when viscosity unit changed
        /// </summary>
        public void ViscosityUnitChanged()
        {
            // Nothing to convert yet, so `Viscosity` and `IsFormatRequired` keep their current
            // values.
            if (viscosityStandard == InitialValue)
                return;

            // Any other unit value matches no case and leaves `Viscosity` and `IsFormatRequired`
            // unchanged.
            switch (ViscosityUnit)
            {
                case ViscosityUnits.PascalSecond:
                    // The stored value is already in pascal-seconds, so it is shown as is.
                    Viscosity = viscosityStandard;
                    IsFormatRequired = false;
                    break;
                case ViscosityUnits.PoundPerFeetSecond:
                    // Rounds to at most ten decimal places by formatting and parsing back before
                    // converting. For example, 0.0000181234567891 formats as "0.0000181235", and
                    // that rounded value is what `ConvertPaSecToLbFtSec` receives.
                    var viscosityTemp = Convert.ToDouble(viscosityStandard.ToString("###0.##########"));
                    double viscosityValue = ViscosityDynamicConversion.ConvertPaSecToLbFtSec(viscosityTemp);
                    Viscosity = viscosityValue;
                    // Marks the shown value as converted, as opposed to the plain pascal-second
                    // case.
                    IsFormatRequired = true;
                    break;
            }

        }
        #endregion
    }

}
