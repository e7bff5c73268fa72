namespace Welbetor.IA.Fcw.UI.FluidPhysicalPropertySetup
{
    using System;
    using System.ComponentModel;
    using System.Globalization;
    using Welbetor.IA.Fcw.Common.Utility;
    using Welbetor.IA.Fcw.Datatypes;
    using Welbetor.IA.Fcw.Datatypes.FluidPhysicalPropertySetup;
    using Welbetor.IA.Fcw.Datatypes.FluidTypeSetup;
    using Welbetor.IA.Fcw.Datatypes.Units;
    using Welbetor.IA.Fcw.Resource.Properties;
    using Welbetor.IA.Fcw.UI.Common.Attributes;
    using Welbetor.IA.Fcw.UI.Common.Utility;
    using Welbetor.IA.Fcw.UI.Models.Units;

    /// <summary>
    /// ViewModel class which exposes the properties which will be used by viscosity table view.
    /// </summary>
    public class FluidPhysicalPropertyViscosityViewModel : ViewModelBase, IDataErrorInfo
    {
        #region "Private variables"
        /// <summary>
        /// private variable to hold the FluidType value.
        /// </summary>
        private FluidType fluidType;

        /// <summary>
        /// private variable to hold the ViscosityItemCollection value.
        /// </summary>
        private ViscosityItemCollectionModel viscosityItemCollection;

        /// <summary>
        /// private variable to hold the Molecularweight value.
        /// </summary>
        private double molecularweight;

        /// <summary>
        /// private variable to hold the IsentropicExponent value.
        /// </summary>
        private double isentropicExponent;

        /// <summary>
        /// private variable to hold the TemperatureUnitModel value.
        /// </summary>
        private readonly TemperatureUnitModel temperatureUnitModel;

        /// <summary>
        /// private variable to hold the ViscosityUnitModel value.
        /// </summary>
        private readonly ViscosityUnitModel viscosityUnitModel;

        /// <summary>
        /// private variable to hold the MolecularWeightValue value.
        /// </summary>
        private string molecularWeightValue;

        /// <summary>
        /// private variable to hold the IsentropicExponentValue value.
        /// </summary>
        private string isentropicExponentValue;

        /// <summary>
        /// private variable to hold the CultureId value.
        /// </summary>
        private int cultureID;
        #endregion

        #region Public properties

        /// <summary>
        /// Gets a value indicating whether this instance is gas setup.
        /// </summary>
        public bool IsGasSetup
        {
            // IsGasSetup is fixed by the constructor's fluidType and never changes afterwards.
            get { return this.fluidType == FluidType.Gas; }
        }

        /// <summary>
        /// Gets or sets the molecular weight value.
        /// </summary>
        [Validate("MolecularWeightValue")]
        public string MolecularWeightValue
        {
            get 
            {
                return this.molecularWeightValue;
            }

            set
            {
                this.molecularWeightValue = value;
                this.OnPropertyChanged("MolecularWeightValue");
            }
        }

        /// <summary>
        /// Gets or sets the molecular weight.
        /// </summary>
        public double Molecularweight
        {
            get
            {
                return this.molecularweight;
            }

            set
            {
                this.molecularweight = value;
                // The double is mirrored into the validated text field; for example 28.9647 gives
                // the text "28.9647", and 1/3 is cut to "0.33333333".
                this.MolecularWeightValue = value.ToString("0.########", CultureInfo.CurrentCulture);
            }
        }

        /// <summary>
        /// Gets or sets the isentropic exponent value.
        /// </summary>
        [Validate("IsentropicExponentValue")]
        public string IsentropicExponentValue
        {
            get
            {
                return this.isentropicExponentValue;
            }

            set
            {
                this.isentropicExponentValue = value;
                this.OnPropertyChanged("IsentropicExponentValue");
            }
        }

        /// <summary>
        /// Gets or sets the isentropic exponent.
        /// </summary>
        public double IsentropicExponent
        {
            get
            {
                return this.isentropicExponent;
            }

            set
            {
                this.isentropicExponent = value;
                this.IsentropicExponentValue = value.ToString("0.########", CultureInfo.CurrentCulture);
            }
        }

        /// <summary>
        ///  Gets viscosity unit model.
        /// </summary>
        public UnitModel ViscosityUnitModel
        {
            get { return this.viscosityUnitModel; }
        }

        /// <summary>
        /// Gets temperature unit model.
        /// </summary>
        public UnitModel TemperatureUnitModel
        {
            get { return this.temperatureUnitModel; }
        }

        /// <summary>
        /// Gets viscosity item collection model.
        /// </summary>
        public ViscosityItemCollectionModel ViscosityItemCollection
        {
            get { return this.viscosityItemCollection; }
        }

        /// <summary>
        /// Gets or sets the viscosity display unit. which will decide how data will be displayed.
        /// </summary>
        [Validate("ViscosityDisplayUnit")]
        public ViscosityUnits ViscosityDisplayUnit
        {
            get
            {
                // The display unit lives on the item collection, so the getter and setter throw if
                // the collection is null.
                return this.viscosityItemCollection.ViscosityUnit;
            }

            set
            {
                this.viscosityItemCollection.ViscosityUnit = value;
                this.OnPropertyChanged("ViscosityDisplayUnit");
                // The collection is also notified, so the grid redraws its rows in the new unit.
                this.OnPropertyChanged("ViscosityItemCollection");
            }
        }

        /// <summary>
        /// Gets or sets the temperature display unit which will decide how data to be displayed.
        /// </summary>
        public TemperatureUnits TemperatureDisplayUnit
        {
            get
            {
                return this.viscosityItemCollection.TemperatureUnit;
            }

            set
            {
                this.viscosityItemCollection.TemperatureUnit = value;
                this.OnPropertyChanged("TemperatureDisplayUnit");
                this.OnPropertyChanged("ViscosityItemCollection");
            }
        }

        #endregion

        #region "Constructor"

        /// <summary>
        /// Initializes a new instance of the FluidPhysicalPropertyViscosityViewModel class.
        /// </summary>
        /// <param name="fluidType">Liquid or gas.</param>
        /// <param name="viscosityItems">Viscosity items.</param>
        /// <param name="cultureID">CultureID value. </param>
        internal FluidPhysicalPropertyViscosityViewModel(FluidType fluidType, ViscosityItemCollectionModel viscosityItems, int cultureID)
        {
            this.fluidType = fluidType;

            this.temperatureUnitModel = new TemperatureUnitModel();
            this.viscosityUnitModel = new ViscosityUnitModel();
            // The collection may be null; then reading or setting the display unit properties
            // throws.
            this.viscosityItemCollection = viscosityItems;

            this.cultureID = cultureID;

            // The constructor raises this before any handler can be attached, so the event reaches
            // no one.
            this.OnPropertyChanged("IsGasSetup");
        }
        #endregion Constructor

        #region "Public functions"

        /// <summary>
        /// Sets the viscosity item collection model.
        /// </summary>
        /// <param name="itemCollection">Collection reference.</param>
        public void SetViscosityItemCollectionModel(ViscosityItemCollectionModel itemCollection)
        {
            this.viscosityItemCollection = itemCollection;
            this.OnPropertyChanged("ViscosityItemCollection");
        }
        #endregion

        #region "IDataErrorInfo implementation"

        #region "Member Interface"

        /// <summary>
        ///  Gets an error message indicating what is wrong with this object.
        /// </summary>
        public string Error
        {
            get { return null; }
        }

        /// <summary>
        /// Gets the error message for the property with the given name. 
        /// This will be realtime .
        /// </summary>
        /// <param name="propertyName">Property name which is to be validated.</param>
        /// <returns>inlin error string.</returns>
        public string this[string propertyName]
        {
            get
            {
                // WPF calls this for each bound property on each change, so validation runs as the
                // user types.
                return this.PerformValidation(propertyName);
            }
        }

        #endregion

        /// <summary>
        ///  This is the common function to perform validation.
        /// </summary>
        /// <param name="propertyName">Property to be validated.</param>
        /// <returns>validate result</returns>
        private string PerformValidation(string propertyName)
        {
            string errorMessage = string.Empty;

            switch (propertyName)
            {
                case "MolecularWeightValue":
                    double molecularWeightNumberString;
                    // Empty text and unparsable text are separate errors with separate messages.
                    if (string.IsNullOrEmpty(this.molecularWeightValue))
                    {
                        errorMessage = ResourceUtil.GetResource(typeof(Errors), "MolecularWeightInvalidValueErrorMessage180", this.cultureID) as string;
                    }
                    else if (!double.TryParse(this.molecularWeightValue, System.Globalization.NumberStyles.Float, CultureInfo.CurrentCulture, out molecularWeightNumberString))
                    {
                        errorMessage = ResourceUtil.GetResource(typeof(Errors), "MolecularWeightInvalidValueErrorMessage181", this.cultureID) as string;
                    }

                    break;

                case "IsentropicExponentValue":
                    double isentropicExponentNumberString;
                    if (string.IsNullOrEmpty(this.isentropicExponentValue))
                    {
                        errorMessage = ResourceUtil.GetResource(typeof(Errors), "IsentropicExponentInvalidValueErrorMessage133", this.cultureID) as string;
                    }
                    else if (!double.TryParse(this.isentropicExponentValue, System.Globalization.NumberStyles.Float, CultureInfo.CurrentCulture, out isentropicExponentNumberString))
                    {
                        errorMessage = ResourceUtil.GetResource(typeof(Errors), "IsentropicExponentInvalidValueErrorMessage135", this.cultureID) as string;
                    }

                    break;

                case "ViscosityDisplayUnit":
                    // Error is the marker set during load for a unit outside SI in the Japan
                    // region.
                    if (this.ViscosityDisplayUnit == ViscosityUnits.None)
                    {
                        errorMessage = ResourceUtil.GetResource(typeof(Errors), "ViscosityInvalidUnitErrorMessage207", this.cultureID) as string;
                    }

                    break;
            }

            return errorMessage;
        }

        /// <summary>
        /// Gets a value indicating whether the details are valid.
        /// </summary>
        public bool IsValid
        {
            get
            {
                // The text values are copied back to the doubles only when every field is valid,
                // so the doubles keep their last good values otherwise.
                bool isValid = DataErrorInfoValidationUtil.Validate(this).IsValid;

                if (isValid)
                {
                    this.molecularweight = Convert.ToDouble(this.molecularWeightValue);
                    this.isentropicExponent = Convert.ToDouble(this.isentropicExponentValue);
                }

                return isValid;
            }
        }

        #endregion
    }
}
