/*
 * Holds the viscosity part of the physical property page: the fluid type, the viscosity rows with
 * their display units, the molecular weight and the isentropic exponent. Each of those two numbers
 * is kept twice, as a double and as text for binding. Setting the double formats the text, and
 * IsValid parses the text back into the double once every check passes. Validation runs through
 * the IDataErrorInfo indexer, which maps a property name to an error message or an empty string.
 * The display units are stored on the row collection, so the unit properties read and write
 * through it.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using Welbetor.IA.Dyf.Fcw.Datatypes;
using Welbetor.IA.Dyf.Fcw.Datatypes.Data;
using Welbetor.IA.Dyf.Fcw.Datatypes.FluidTypeSetup;
using Welbetor.IA.Dyf.Fcw.Datatypes.Units;
using Welbetor.IA.Dyf.Fcw.Resource.Properties;
using Welbetor.IA.Dyf.Fcw.UI.Common.Attributes;
using Welbetor.IA.Dyf.Fcw.UI.Common.Utility;
using Welbetor.IA.Dyf.Fcw.UI.Models.Units;

namespace Welbetor.IA.Dyf.Fcw.UI.FluidPhysicalPropertySetup
{
	public class FluidPhysicalPropertyViscosityViewModel : ViewModelBase, IDataErrorInfo
	{
		#region #Variables
		private FluidType fluidType;
		private ViscosityItemCollectionModel viscosityItemCollection;
		private double molecularweight;
		private double isentropicExponent;
        readonly private TemperatureUnitModel temperatureUnitModel;
        readonly private ViscosityUnitModel viscosityUnitModel;
        private string molecularWeightValue;
        private string isentropicExponentValue;
		#endregion

		#region #Public Properties
		public bool IsGasSetup
		{
			get
			{
				return this.fluidType == FluidType.Gas;
			}
		}

        [Validate("MolecularWeightValue")]
        public string MolecularWeightValue
        {
            get
            {
                return this.molecularWeightValue;
            }
            set
            {
                // Raises a change only when the text differs, so setting the same text again
                // raises no notification.
                if (value != this.molecularWeightValue)
                {
                    this.molecularWeightValue = value;
                    this.OnPropertyChanged("MolecularWeightValue");
                }
            }
        }

		public double Molecularweight
		{
			get
			{
				return this.molecularweight;
			}
			set
			{
				this.molecularweight = value;
                // Formats with up to eight decimals in the current culture and drops trailing
                // zeros. For example, 28.0134 becomes "28.0134", 2.0 becomes "2", and 1.123456789
                // becomes "1.12345679".
                this.MolecularWeightValue = value.ToString("0.########", CultureInfo.CurrentCulture);
			}
		}

        [Validate("IsentropicExponentValue")]
        public string IsentropicExponentValue
        {
            get
            {
                return this.isentropicExponentValue;
            }
            set
            {
                if (value != this.isentropicExponentValue)
                {
                    this.isentropicExponentValue = value;
                    this.OnPropertyChanged("IsentropicExponentValue");
                }
            }
        }

		public double IsentropicExponent
		{
			get
			{
				return this.isentropicExponent;
			}
			set
			{
				this.isentropicExponent = value;
                // Uses the same eight-decimal formatting as the molecular weight, so 1.4 becomes
                // "1.4".
                this.IsentropicExponentValue = value.ToString("0.########", CultureInfo.CurrentCulture);
			}
		}

        public UnitModel ViscosityUnitModel
        {
            get
            {
                return this.viscosityUnitModel;
            }
        }

        public UnitModel TemperatureUnitModel
        {
            get
            {
                return this.temperatureUnitModel;
            }
        }

        

		public ViscosityItemCollectionModel ViscosityItemCollection
		{
			get
			{
				return this.viscosityItemCollection;
			}
		}

        /// <summary>
        /// Reads and writes the unit stored on the row collection. The extra
        /// ViscosityItemCollection notification lets bindings on the rows pick up the new unit.
        /// </summary>
        [Validate("ViscosityDisplayUnit")]
		public ViscosityUnits ViscosityDisplayUnit
		{
			get
			{
				return this.viscosityItemCollection.ViscosityUnit;
			}
			set
			{
				this.viscosityItemCollection.ViscosityUnit = value;
                this.OnPropertyChanged("ViscosityDisplayUnit");
				this.OnPropertyChanged("ViscosityItemCollection");
			}
		}

		/// <summary>
		/// Also delegates to the row collection. It has no Validate attribute and no validation
		/// case.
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

		#region #Constructor
		/// <summary>
		/// The unit models are created here and cannot be replaced, because their fields are
		/// readonly. The row collection is taken as given, and both display unit properties
		/// dereference it.
		/// </summary>
		internal FluidPhysicalPropertyViscosityViewModel(FluidType fluidType, ViscosityItemCollectionModel viscosityItems)
		{
			this.fluidType = fluidType;

            this.temperatureUnitModel = new TemperatureUnitModel();
            this.viscosityUnitModel = new ViscosityUnitModel();
			this.viscosityItemCollection = viscosityItems;
			this.OnPropertyChanged("IsGasSetup");
		}
		#endregion

		#region #Public Methods
		/// <summary>
		/// Swaps in a new row collection. Both display units come from the collection, so their
		/// notifications are raised as well.
		/// </summary>
		public void SetViscosityItemCollectionModel(ViscosityItemCollectionModel itemCollection)
		{
			this.viscosityItemCollection = itemCollection;
			this.OnPropertyChanged("ViscosityItemCollection");
			this.OnPropertyChanged("ViscosityDisplayUnit");
			this.OnPropertyChanged("TemperatureDisplayUnit");
		}

		#endregion

        #region #IDataErrorInfo

        /// <summary>
        /// Reports no object-level error; each property is checked through the indexer instead.
        /// </summary>
        public string Error
        {
            get
            {
                return null;
            }
        }

        public string this[string propertyName] 
        {
            get
            { 
                return this.PerformValidation(propertyName);
            }
        }

        /// <summary>
        /// Returns an empty string when the property is valid and for any property name without a
        /// case. Text is parsed with NumberStyles.Float in the current culture, which accepts a
        /// sign, a decimal point and an exponent but no group separators. In a culture where the
        /// comma is the group separator, "1,000" fails while "1e3" passes. Empty text and
        /// unparsable text give different messages.
        /// </summary>
        private string PerformValidation(string propertyName)
        {
            string validationErrorMessage = string.Empty;

            switch(propertyName)
            {
                case "MolecularWeightValue":
                    if(string.IsNullOrEmpty(this.molecularWeightValue))
                    {
                        validationErrorMessage = Errors.MolecularWeightInvalidValueErrorMessage180;
                    }
                    else
                    {
                        double temp;
                        if(!double.TryParse(this.molecularWeightValue, System.Globalization.NumberStyles.Float, CultureInfo.CurrentCulture, out temp))
                        {
                            validationErrorMessage = Errors.MolecularWeightInvalidValueErrorMessage190;
                        }
                    }
                    break;

                case "IsentropicExponentValue":
                    if(string.IsNullOrEmpty(this.isentropicExponentValue))
                    {
                        validationErrorMessage = Errors.IsentropicExponentInvalidValueErrorMessage133;
                    }
                    else
                    {
                        double temp;
                        if(!double.TryParse(this.isentropicExponentValue, System.Globalization.NumberStyles.Float, CultureInfo.CurrentCulture, out temp))
                        {
                            validationErrorMessage = Errors.IsentropicExponentInvalidValueErrorMessage135;
                        }
                    }
                    break;

                case "ViscosityDisplayUnit":
                    if (this.ViscosityDisplayUnit == ViscosityUnits.None)
                    {
                        validationErrorMessage = Errors.ViscosityInvalidUnitErrorMessage207;
                    }
                    break;
            }

            return validationErrorMessage;
        }

        /// <summary>
        /// Asks DataErrorInfoValidationUtil to validate this object, and only when it passes
        /// converts both texts into the double fields. Reading this property therefore changes
        /// Molecularweight and IsentropicExponent, and FluidPhysicalPropertyViewModel reads those
        /// values right after calling it.
        /// </summary>
        public bool IsValid
        {
            get 
            {
                if (DataErrorInfoValidationUtil.Validate(this).IsValid)
                {
                    this.molecularweight = Convert.ToDouble(this.molecularWeightValue, CultureInfo.CurrentCulture);
                    this.isentropicExponent = Convert.ToDouble(this.isentropicExponentValue, CultureInfo.CurrentCulture);

                    return true;
                }

                return false;
            }
        }
        #endregion
    }
}
