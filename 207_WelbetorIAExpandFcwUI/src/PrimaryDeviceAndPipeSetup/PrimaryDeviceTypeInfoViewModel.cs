using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Collections.ObjectModel;
using Welbetor.IA.ExpandFcw.Datatypes.PrimaryDeviceAndPipeSetup;
using Welbetor.IA.Fcw.Common.Utility;
using Welbetor.IA.Fcw.Datatypes;
using Welbetor.IA.Fcw.UI.Common.Attributes;
using Welbetor.IA.Fcw.UI.Common.Utility;
using Resource = Welbetor.IA.Fcw.Resource;

namespace Welbetor.IA.ExpandFcw.UI.PrimaryDeviceAndPipeSetup
{
    #region Primary Device Type ViewModel
    
    /// <summary>
    ///     Expand View Model for Primary Device Type Information
    /// </summary>
    public class PrimaryDeviceTypeInfoViewModel : ViewModelBase, IDataErrorInfo
    {
        #region Private Variable

        /// <summary>
        ///     The Selected device type code
        /// </summary>
        private PrimaryDeviceTypeCode selectedDeviceTypeCode;

        /// <summary>
        ///     The Selected sensor type code
        /// </summary>
        private SensorTypeCode selectedSensorTypeCode;

        /// <summary>
        ///     Primary device type configuration
        /// </summary>
        private PrimaryDeviceTypeInfoConfiguration primaryDeviceTypeInfoConfiguration;

        /// <summary>
        ///     The Primary Device Type Info Item Collection
        /// </summary>
        private ReadOnlyCollection<PrimaryDeviceTypeInfoConfigItem> primaryDeviceTypeInfoCollection;

        /// <summary>
        ///     Selected Primary Device Type Info 
        /// </summary>
        private PrimaryDeviceTypeInfoConfigItem selectedPrimaryDeviceTypeInfo;

        /// <summary>
        ///     Device Type Model containing Primary Device Type Type Information
        /// </summary>
        private PrimaryDeviceTypeInfo primaryDeviceTypeInfo;

        /// <summary>
        ///     Discharge coefficient Text box value
        /// </summary>
        private string dischargeCoefficientValue;

        /// <summary>
        ///     Expansion factor Text box value 
        /// </summary>
        private string gasExpansionFactorValue;

        /// <summary>
        ///     Check value for Option
        /// </summary>
        private bool detailedDischargeCoefficient;

        /// <summary>
        ///     Check value for Option.
        /// </summary>
        private bool detailedGasExpansion;

        /// <summary>
        ///     Check value for Option.
        /// </summary>
        private bool valueDischargeCoefficient;

        /// <summary>
        ///     Check value for Option.
        /// </summary>
        private bool valueGasExpansion;

        /// <summary>
        ///     Check value
        /// </summary>
        private bool isCoefficientTextBoxEnable;

        /// <summary>
        ///     Check value
        /// </summary>
        private bool isGasExpansionTextBoxEnable;

        /// <summary>
        ///     Check value
        /// </summary>
        private bool disChargeValueIsEnabled;

        /// <summary>
        ///     Check value
        /// </summary>
        private bool disChargeConfigurationIsEnabled;

        /// <summary>
        ///     Check value
        /// </summary>
        private bool gasExpansionValueIsEnabled;

        /// <summary>
        ///     Check value
        /// </summary>
        private bool gasExpansionConfigurationIsEnabled;

        /// <summary>
        /// Coefficient label
        /// </summary>
        private string coefficientLabel;
        #endregion

        #region Properties

        /// <summary>
        /// Gets a value indicating whether the inputs are valid
        /// </summary>
        public bool IsValid
        {
            get
            {
                // Validation goes through the indexer, so a disabled box never reports an error.
                return DataErrorInfoValidationUtil.Validate(this).IsValid;
            }
        }
        
        /// <summary>
        ///     Change the Device Image based on primary device.
        /// </summary>
        /// <param name="imageSource">image source</param>
        public delegate void DeviceTypeUpdate(string imageSource);

        /// <summary>
        ///     Device image  Update handler 
        /// </summary>
        public event DeviceTypeUpdate DeviceTypeUpdated;

        /// <summary>
        /// Pipe diameter event
        /// </summary>
        public event UpdatePipeDiameterStatus updatePipeDiameterStatus;

        /// <summary>
        ///     Primary Diameter And Temperature Status 
        /// </summary>
        public event UpdatePrimaryDiameterAndTempStatus updatePrimaryDiameterAndTempStatus;

        /// <summary>
        ///     Primary Diameter And Material Status 
        /// </summary>
        public event UpdatePrimaryDiameterMaterial updatePrimaryDiameterMaterial;

        /// <summary>       
        /// Get and Set Coefficient Label
        /// </summary>
        public string CoefficientLabel
        {
            get
            {
                return this.coefficientLabel;
            }

            set
            {
                this.coefficientLabel = value;
                this.OnPropertyChanged(nameof(CoefficientLabel));
            }
        }

        /// <summary>
        /// Gets a value indicating whether is Fluid
        /// </summary>
        public bool IsFluid { get; set; }

        /// <summary>
        ///     Gets Discharge Coefficient Option
        /// </summary> 
        public uint UI_DisCoeffOption
        {
            get
            {
                // The value option comes first: 1 is value, 2 is detailed, and 0 means neither,
                // even if both flags are set.
                if (this.ValueDischargeCoefficient)
                {
                    return 1;
                }

                if (this.DetailedDischargeCoefficient)
                {
                    return 2;
                }

                return 0;
            }
        }

        /// <summary>
        ///     Gets Gas Expansion Option
        /// </summary> 
        public uint UI_GasExpFacOption
        {
            get
            {
                // The gas expansion option uses the same codes: 1 is value, 2 is detailed, 0 is
                // none.
                if (this.ValueGasExpansion)
                {
                    return 1;
                }

                if (this.DetailedGasExpansion)
                {
                    return 2;
                }

                return 0;
            }
        }

        /// <summary>
        ///     Gets or Sets Detailed Discharge Coefficient option
        /// </summary>
        public bool DetailedDischargeCoefficient
        {
            get
            {
                return this.detailedDischargeCoefficient;
            }

            set
            {
                this.detailedDischargeCoefficient = value;
                this.OnPropertyChanged(nameof(DetailedDischargeCoefficient));
            }
        }

        /// <summary>
        ///     Gets or Sets Detailed Gas Expansion option
        /// </summary>
        public bool DetailedGasExpansion
        {
            get
            {
                return this.detailedGasExpansion;
            }

            set
            {
                // When IsFluid is set, the detailed gas option can never be turned on.
                this.detailedGasExpansion = !this.IsFluid && value;
                this.OnPropertyChanged(nameof(DetailedGasExpansion));
            }
        }

        /// <summary>
        ///     Gets or Sets Value Discharge Coefficient option
        /// </summary>
        public bool ValueDischargeCoefficient
        {
            get
            {
                return this.valueDischargeCoefficient;
            }

            set
            {
                this.valueDischargeCoefficient = value;
                this.OnPropertyChanged(nameof(ValueDischargeCoefficient));
                // Turning the option on or off enables or disables the text box, and that setter
                // resets the text to "0" or to empty.
                this.IsCoefficientTextBoxEnable = value;
            }
        }

        /// <summary>
        ///     Gets or Sets Value Gas Expansion option
        /// </summary>
        public bool ValueGasExpansion
        {
            get
            {
                return this.valueGasExpansion;
            }

            set
            {
                // IsFluid forces false here as well, and the text box follows the stored value
                // rather than the requested one, so it stays disabled for fluids.
                this.valueGasExpansion = !this.IsFluid && value;
                this.OnPropertyChanged(nameof(ValueGasExpansion));
                this.IsGasExpansionTextBoxEnable = this.valueGasExpansion;
            }
        }

        /// <summary>
        ///     Gets or Sets a value indicating whether the Discharge Coefficient value option is enabled
        /// </summary>
        public bool DisChargeValueIsEnabled
        {
            get
            {
                return this.disChargeValueIsEnabled;
            }

            set
            {
                this.disChargeValueIsEnabled = value;
                this.OnPropertyChanged(nameof(DisChargeValueIsEnabled));
                // Any change to this flag clears the value option, even when it is enabled.
                // Callers that want the value option on must set it afterwards, as
                // UpdateDischargeStatus does.
                this.ValueDischargeCoefficient = false;
            }
        }

        /// <summary>
        ///     Gets or Sets a value indicating whether the Discharge Coefficient detailed option is enabled
        /// </summary>
        public bool DisChargeConfigurationIsEnabled
        {
            get
            {
                return this.disChargeConfigurationIsEnabled;
            }

            set
            {
                this.disChargeConfigurationIsEnabled = value;
                this.OnPropertyChanged(nameof(DisChargeConfigurationIsEnabled));
                // This clears the detailed option on every set, so the detailed choice never
                // survives a device code change.
                this.DetailedDischargeCoefficient = false;
            }
        }

        /// <summary>
        ///     Gets or Sets a value indicating whether the Gas Expansion value option is enabled
        /// </summary>
        public bool GasExpansionValueIsEnabled
        {
            get
            {
                return this.gasExpansionValueIsEnabled;
            }

            set
            {
                this.gasExpansionValueIsEnabled = !this.IsFluid && value;
                this.OnPropertyChanged(nameof(GasExpansionValueIsEnabled));
                // The value gas option is cleared on every set, which also empties the gas
                // expansion text box.
                this.ValueGasExpansion = false;
            }
        }

        /// <summary>
        ///     Gets or Sets a value indicating whether the Gas Expansion detailed option is enabled
        /// </summary>
        public bool GasExpansionConfigurationIsEnabled
        {
            get
            {
                return this.gasExpansionConfigurationIsEnabled;
            }

            set
            {
                this.gasExpansionConfigurationIsEnabled = !this.IsFluid && value;
                this.OnPropertyChanged(nameof(GasExpansionConfigurationIsEnabled));
                // The detailed gas option is cleared on every set, whatever value is given.
                this.DetailedGasExpansion = false;
            }
        }

        /// <summary>
        ///     Gets or Sets a value indicating whether the Discharge Coefficient text box is enabled
        /// </summary>
        public bool IsCoefficientTextBoxEnable
        {
            get
            {
                return this.isCoefficientTextBoxEnable;
            }

            set
            {
                this.isCoefficientTextBoxEnable = value;

                // A disabled box is emptied so that validation and DischargeCoefficient ignore it.
                // Enabling the box always resets it to "0", which discards any earlier entry.
                if (!this.isCoefficientTextBoxEnable)
                {
                    this.DischargeCoefficientValue = string.Empty;
                }
                else
                {
                    // The text is set while the flag is already true; otherwise the
                    // DischargeCoefficientValue setter would blank it again.
                    this.DischargeCoefficientValue = 0.ToString(CultureInfo.CurrentCulture);
                }

                this.OnPropertyChanged(nameof(IsCoefficientTextBoxEnable));
            }
        }

        /// <summary>
        ///     Gets or Sets a value indicating whether the Gas Expansion text box is enabled
        /// </summary>
        public bool IsGasExpansionTextBoxEnable
        {
            get
            {
                return this.isGasExpansionTextBoxEnable;
            }

            set
            {
                this.isGasExpansionTextBoxEnable = value;

                // Enabling the gas box resets its text to "0" and disabling it empties the text.
                if (!this.isGasExpansionTextBoxEnable)
                {
                    this.GasExpansionFactorValue = string.Empty;
                }
                else
                {
                    this.GasExpansionFactorValue = 0.ToString(CultureInfo.CurrentCulture);
                }

                this.OnPropertyChanged(nameof(IsGasExpansionTextBoxEnable));
            }
        }
        
        /// <summary>
        ///     Gets or Sets Selected Type of the primary device
        /// </summary>
        public PrimaryDeviceTypeInfoConfigItem SelectedPrimaryDeviceType
        {
            get
            {
                return this.selectedPrimaryDeviceTypeInfo;
            }

            set
            {
                this.selectedPrimaryDeviceTypeInfo = value;
                if (this.IsUserDefinedMode())
                {
                    // In user-defined mode the first code is taken and its description cleared;
                    // SetPrimaryDeviceType fills it in again from the saved data afterwards.
                    this.SelectedDeviceTypeCode = this.SelectedPrimaryDeviceType.PrimaryDeviceTypeCode.FirstOrDefault();
                    this.SelectedDeviceTypeCode.Description = string.Empty;
                }

                // PrimaryDeviceTypeChanged runs even when the value is null; it checks for a
                // null selection before reading IsFlowCoefficient.
                this.PrimaryDeviceTypeChanged();
            }
        }

        public bool IsUserDefinedMode()
        {
            // Null-safe: with no selection this returns false.
            return (this.SelectedPrimaryDeviceType?.Type is PrimaryDeviceType.UserDefinedMode1
                || this.SelectedPrimaryDeviceType?.Type is PrimaryDeviceType.UserDefinedMode2
                || this.SelectedPrimaryDeviceType?.Type is PrimaryDeviceType.UserDefinedMode3);
        }

        /// <summary>
        ///     Gets or Sets Selected Device Type Code
        /// </summary>
        public PrimaryDeviceTypeCode SelectedDeviceTypeCode
        {
            get
            {
                return this.selectedDeviceTypeCode;
            }

            set
            {
                this.selectedDeviceTypeCode = value;
                this.SelectedDeviceTypeCodeChanged();
            }
        }

        /// <summary>
        ///    Gets or Sets Selected Sensor Type Code
        /// </summary>
        public SensorTypeCode SelectedSensorTypeCode
        {
            get
            {
                return this.selectedSensorTypeCode;
            }

            set
            {
                this.selectedSensorTypeCode = value;
                this.OnPropertyChanged(nameof(SelectedSensorTypeCode));
            }
        }

        /// <summary>
        ///     Gets a value indicating whether has Sensor Type
        /// </summary>
        public bool HasSensorType
        {
            get
            {
                // Dereferences SelectedDeviceTypeCode, so it needs a device code to have been
                // selected.
                return this.SelectedDeviceTypeCode.SensorTypeCollection != null;
            }
        }

        /// <summary>
        ///     Gets the Primary Device Type Info collection
        /// </summary> 
        public ReadOnlyCollection<PrimaryDeviceTypeInfoConfigItem> PrimaryDeviceTypeInfoCollection
        {
            get
            {
                // The configuration is loaded on first read, and that load also applies any saved
                // device type.
                if (this.primaryDeviceTypeInfoConfiguration == null)
                {
                    this.InitializePrimaryDeviceTypeInfoModel();
                }

                return this.primaryDeviceTypeInfoCollection;
            }
        }

        /// <summary>
        ///     Gets or Sets Discharge Coefficient Text box value
        /// </summary>
        [ValidateAttribute(nameof(DischargeCoefficientValue))]
        public string DischargeCoefficientValue
        {
            get
            {
                return this.dischargeCoefficientValue;
            }

            set
            {
                this.dischargeCoefficientValue = value;

                // Text written while the box is disabled is thrown away, so any value loaded here
                // has to come after the text box is enabled.
                if (!this.IsCoefficientTextBoxEnable)
                {
                    this.dischargeCoefficientValue = string.Empty;
                }

                this.OnPropertyChanged(nameof(DischargeCoefficientValue));
            }
        }

        /// <summary>
        ///     Gets or Sets Discharge Coefficient
        /// </summary>
        public double DischargeCoefficient
        {
            get
            {
                // A disabled box reads as 0 no matter what text it holds.
                if (!this.IsCoefficientTextBoxEnable)
                {
                    return 0;
                }

                return Convert.ToDouble(this.DischargeCoefficientValue, CultureInfo.CurrentCulture);
            }

            set
            {
                this.DischargeCoefficientValue = value.ToString(CultureInfo.CurrentCulture);
            }
        }

        /// <summary>
        ///     Gets or Sets Expansion factor Text box value
        /// </summary>
        [ValidateAttribute(nameof(GasExpansionFactorValue))]
        public string GasExpansionFactorValue
        {
            get
            {
                return this.gasExpansionFactorValue;
            }

            set
            {
                this.gasExpansionFactorValue = value;

                // While the gas box is disabled, anything written here is replaced by empty text.
                if (!this.IsGasExpansionTextBoxEnable)
                {
                    this.gasExpansionFactorValue = string.Empty;
                }

                this.OnPropertyChanged(nameof(GasExpansionFactorValue));
            }
        }

        /// <summary>
        ///     Gets or Sets expansion factor
        /// </summary>
        public double GasExpansionFactor
        {
            get
            {
                // A disabled gas box reads as 0 and is not parsed.
                if (!this.IsGasExpansionTextBoxEnable)
                {
                    return 0;
                }

                // This throws FormatException on text that does not parse; check IsValid before
                // reading it.
                return Convert.ToDouble(this.GasExpansionFactorValue, CultureInfo.CurrentCulture);
            }

            set
            {
                this.GasExpansionFactorValue = value.ToString(CultureInfo.CurrentCulture);
            }
        }

        /// <summary>
        /// Gets or sets culture Id for resource
        /// </summary>
        public int CultureId { get; private set; }

        #endregion

        #region Public Method

        /// <summary>
        ///     Initialize the Primary Device Type Model 
        /// </summary>
        /// <param name="primaryDeviceTypeInformation">Primary Device Type Model</param>
        /// <param name="cultureId">Current culture</param>
        internal void Initialize(PrimaryDeviceTypeInfo primaryDeviceTypeInformation, int cultureId)
        {
            if (primaryDeviceTypeInformation == null)
            {
                throw new ArgumentNullException(nameof(primaryDeviceTypeInformation));
            }

            this.CultureId = cultureId;
            this.primaryDeviceTypeInfo = primaryDeviceTypeInformation;
            // The saved device is applied only if the collection is already loaded; otherwise the
            // first read of PrimaryDeviceTypeInfoCollection applies it.
            this.SetPrimaryDeviceType();
            this.OnPropertyChanged(nameof(PrimaryDeviceTypeInfoCollection));
        }
#endregion

        #region Private Method
        /// <summary>
        ///     Set Primary device type based on device type linked with device type.
        /// </summary>
        private void SetPrimaryDeviceType()
        {
            if (this.primaryDeviceTypeInfoCollection == null)
            {
                return;
            }

            // The first entry is selected before the saved type is checked, so a missing or
            // undefined saved type still leaves a valid selection.
            this.SelectedPrimaryDeviceType = this.primaryDeviceTypeInfoCollection.FirstOrDefault();

            if (this.primaryDeviceTypeInfo == null
                || !Enum.IsDefined(typeof(PrimaryDeviceType), this.primaryDeviceTypeInfo.Type))
            {
                return;
            }

            // When the saved type has no entry in the collection this yields null, and then the
            // IsUserDefinedMode check below is false, so the saved description is not copied.
            this.SelectedPrimaryDeviceType =
                this.primaryDeviceTypeInfoCollection.Where(
                    x => x.Type == this.primaryDeviceTypeInfo.Type).FirstOrDefault();

            if (this.IsUserDefinedMode())
            {
                // The setter of SelectedPrimaryDeviceType has just blanked this description in
                // user-defined mode, so the saved text is put back only after the selection is
                // made.
                this.SelectedDeviceTypeCode.Description = primaryDeviceTypeInfo.PrimaryDeviceTypeCode.Description;
            }
        }

        /// <summary>
        ///     Primary Device Type Change Event
        /// </summary>
        private void PrimaryDeviceTypeChanged()
        {
            this.CoefficientLabel = this.SelectedPrimaryDeviceType != null && this.IsFlowCoefficient ? Resource.Properties.Resources.FlowCoe : Resource.Properties.Resources.DischargeCoefficient;

            if (this.SelectedPrimaryDeviceType?.PrimaryDeviceTypeCode == null)
            {
                return;
            }

            // setting selected device type first index
            this.SelectedDeviceTypeCode = this.SelectedPrimaryDeviceType.PrimaryDeviceTypeCode.FirstOrDefault();

            if (this.primaryDeviceTypeInfo?.PrimaryDeviceTypeCode != null)
            {
                var expandDevice = this.SelectedPrimaryDeviceType.PrimaryDeviceTypeCode.FirstOrDefault(
                x => x.ID == this.primaryDeviceTypeInfo.PrimaryDeviceTypeCode.ID);

                if (expandDevice != null)
                {
                    // Every assignment to SelectedDeviceTypeCode runs
                    // SelectedDeviceTypeCodeChanged, so the option, sensor and image updates run
                    // once for the default and again for the match.
                    this.SelectedDeviceTypeCode = expandDevice;
                }
            }

            this.OnPropertyChanged(nameof(SelectedPrimaryDeviceType));
            this.OnPropertyChanged(nameof(SelectedDeviceTypeCode));

            this.UpdateImageSource();
       }

        /// <summary>
        ///     Update device Image abased on Device type
        /// </summary>
        private void UpdateImageSource()
        {
            string imageSource = string.Empty;

            // Types with no case here send an empty image name to the handler.
            switch (this.SelectedPrimaryDeviceType.Type)
            {
                case PrimaryDeviceType.Orifice:
                case PrimaryDeviceType.UserDefinedMode1:
                    imageSource = "Orifice.png";
                    break;
                case PrimaryDeviceType.Nozzle:
                    imageSource = "Nozzle.png";
                    break;
                case PrimaryDeviceType.Venturi:
                    imageSource = "Venturi.png";
                    break;
                case PrimaryDeviceType.PitotTube:
                case PrimaryDeviceType.UserDefinedMode2:
                    // Verabar devices and any other description use the Verabar picture; only the
                    // two Accelabar descriptions use the Accelabar one.
                    if (this.SelectedDeviceTypeCode.Description != "Accelabar®"
                        && this.SelectedDeviceTypeCode.Description != "Calibrated Accelabar®")
                    {
                        imageSource = "MultiportAveragingPitotVerabar.png";
                    }
                    else
                    {
                        imageSource = "MultiportAveragingPitotAccelabar.png";
                    }

                    break;
                case PrimaryDeviceType.ConeMeter:
                case PrimaryDeviceType.UserDefinedMode3:
                    imageSource = "ConeMeters.png";
                    break;
            }

            if (this.DeviceTypeUpdated != null)
            {
                this.DeviceTypeUpdated(imageSource);
            }
        }

        /// <summary>
        /// Get Primary device sizing 
        /// </summary>
        /// <returns>Primary device sizing</returns>
        private bool IsPrimaryDeviceSizingAvailable()
        {
            // Averaging pitot devices have no primary device sizing, so the diameter and
            // temperature inputs get false.
            if (this.SelectedPrimaryDeviceType.Type is PrimaryDeviceType.UserDefinedMode2
                || this.SelectedPrimaryDeviceType.Type is PrimaryDeviceType.PitotTube)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        ///  Get Primary Device material 
        /// </summary>
        /// <returns>Primary device material </returns>
        private bool IsPrimaryDeviceMaterialAvaiable()
        {
            if (this.SelectedPrimaryDeviceType.Type is PrimaryDeviceType.UserDefinedMode2
                || this.SelectedPrimaryDeviceType.Type is PrimaryDeviceType.PitotTube)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        ///     Device Type Code Changed
        /// </summary>
        private void SelectedDeviceTypeCodeChanged()
        {
            if (this.SelectedDeviceTypeCode.SensorTypeCollection != null)
            {
                // Like the device code, the sensor falls back to the first entry when no entry has
                // the saved ID.
                this.SelectedSensorTypeCode
                    = this.SelectedDeviceTypeCode.SensorTypeCollection.FirstOrDefault();

                // This reads primaryDeviceTypeInfo.SensorTypeCode once Initialize has stored the
                // device info; before that the first sensor stays selected.
                var expandSensorTypeCode
                    = this.SelectedDeviceTypeCode.SensorTypeCollection.FirstOrDefault(
                    x => x.ID == this.primaryDeviceTypeInfo?.SensorTypeCode.ID);

                if (expandSensorTypeCode != null)
                {
                    this.SelectedSensorTypeCode = expandSensorTypeCode;
                }
            }

            this.OnPropertyChanged(nameof(SelectedDeviceTypeCode));
            this.OnPropertyChanged(nameof(HasSensorType));

            // The pipe diameter stays available for every device except the two Accelabar
            // descriptions; the argument is false only for those.
            this.updatePipeDiameterStatus?.Invoke(
                       this,
                       new BoolEventArg
                           (this.SelectedDeviceTypeCode.Description != "Accelabar®"
                           && this.SelectedDeviceTypeCode.Description != "Calibrated Accelabar®"));

            // Discharge options are set before gas expansion, and both are set before the sizing,
            // material and image notices are raised.
            this.UpdateDischargeStatus();

            this.UpdateGasExpansion();

            this.updatePrimaryDiameterAndTempStatus?.Invoke(this, new BoolEventArg(this.IsPrimaryDeviceSizingAvailable()));

            this.updatePrimaryDiameterMaterial?.Invoke(this, new BoolEventArg(this.IsPrimaryDeviceMaterialAvaiable()));

            this.UpdateImageSource();
        }

        /// <summary>
        ///     Update Detailed Discharge Coefficient Status 
        /// </summary>
        private void UpdateDischargeStatus()
        {
            // IDs 2 to 20 and 28 turn off both discharge options. The two setters also clear the
            // value option, so the coefficient text box ends up disabled and empty.
            if ((this.SelectedDeviceTypeCode.ID > 1 && this.SelectedDeviceTypeCode.ID <= 20)
                || this.SelectedDeviceTypeCode.ID == 28)
            {
                this.DisChargeValueIsEnabled = false;
                this.DisChargeConfigurationIsEnabled = false;
            }
            else if (this.SelectedDeviceTypeCode.ID == 1)
            {
                this.DisChargeValueIsEnabled = true;
                this.DisChargeConfigurationIsEnabled = false;

                this.ValueDischargeCoefficient = true;
            }
            else if (this.SelectedPrimaryDeviceType.Type is PrimaryDeviceType.ConeMeter)
            {
                this.DisChargeValueIsEnabled = true;
                this.DisChargeConfigurationIsEnabled = true;

                this.ValueDischargeCoefficient = true;
            }
            else
            {
                switch (this.SelectedDeviceTypeCode.Description)
                {
                    // Plain Verabar and Accelabar devices offer no discharge option. Calibrated
                    // ones offer only a direct value.
                    case "Verabar®":
                    case "Accelabar®":
                        this.DisChargeValueIsEnabled = false;
                        this.DisChargeConfigurationIsEnabled = false;
                        break;
                    case "Calibrated Verabar®":
                    case "Calibrated Accelabar®":
                        this.DisChargeValueIsEnabled = true;
                        this.DisChargeConfigurationIsEnabled = false;
                        this.ValueDischargeCoefficient = true;
                        break;
                    default:
                        this.DisChargeValueIsEnabled = true;
                        this.DisChargeConfigurationIsEnabled = true;
                        this.ValueDischargeCoefficient = true;
                        break;
                }
            }
        }

        /// <summary>
        ///     Update Detailed Gas Expansion Status 
        /// </summary>
        private void UpdateGasExpansion()
        {
            // Only ID 1 and IDs 25 and 30 allow a gas expansion factor; ID 1 allows only the
            // direct value. When IsFluid is set, each gas setter forces its value to false, so all
            // gas options stay off.
            switch (this.SelectedDeviceTypeCode.ID)
            {
                case 1:
                    this.GasExpansionValueIsEnabled = true;
                    this.GasExpansionConfigurationIsEnabled = false;
                    this.ValueGasExpansion = true;
                    break;
                case 25:
                case 30:
                    this.GasExpansionValueIsEnabled = true;
                    this.GasExpansionConfigurationIsEnabled = true;
                    this.ValueGasExpansion = true;
                    break;
                default:
                    this.GasExpansionValueIsEnabled = false;
                    this.GasExpansionConfigurationIsEnabled = false;
                    break;
            }
        }

        /// <summary>
        ///     Load the Primary Device Type configuration items from resources
        /// </summary>
        private void InitializePrimaryDeviceTypeInfoModel()
        {
            var xmlString =
           ResourceUtil.GetResource(typeof(Resource.Properties.Resources), "ExpandPrimaryDeviceTypeInfoConfiguration", false) as string;
            this.primaryDeviceTypeInfoConfiguration =
                SerializationHelper.DeserializeDataContract<PrimaryDeviceTypeInfoConfiguration>(xmlString);

            if (this.primaryDeviceTypeInfoConfiguration?.PrimaryDeviceConfigurationTypeInfo == null)
            {
                return;
            }

            this.primaryDeviceTypeInfoCollection =
                new ReadOnlyCollection<PrimaryDeviceTypeInfoConfigItem>(
                this.primaryDeviceTypeInfoConfiguration.PrimaryDeviceConfigurationTypeInfo);

            // Runs the selection again because Initialize may have stored the saved device before
            // the collection was first read; this way the saved choice is applied whichever
            // happens first.
            this.SetPrimaryDeviceType();
        }
        #endregion
        #region Private Declaration

        /// <summary>
        /// Gets a value indicating whether IsFlowCoefficient
        /// </summary>
        private bool IsFlowCoefficient
        {
            get
            {
                // Averaging pitot devices show a flow coefficient label and messages in place of
                // discharge coefficient ones. This needs a selected device type.
                return this.SelectedPrimaryDeviceType.Type is PrimaryDeviceType.PitotTube ||
                  this.SelectedPrimaryDeviceType.Type is PrimaryDeviceType.UserDefinedMode2;
            }
        }
        #endregion

        #region  using IDataErrorInfo
        /// <summary>
        /// Gets Error
        /// </summary>
        public string Error { get; private set; }

        /// <summary>
        /// Gets Error at particular property
        /// </summary>
        /// <param name="propertyName">Property Name to validate</param>
        /// <returns>Informs if this property has any error</returns>
        public string this[string propertyName]
        {
            get
            {
                return this.PerformValidation(propertyName);
            }
        }

        /// <summary>
        /// Performs validation for each UI field
        /// </summary>
        /// <param name="propertyName">Property Name</param>
        /// <returns>Returns error if validation failed</returns>
        private string PerformValidation(string propertyName)
        {
            string data = string.Empty;
            switch (propertyName)
            {
                case nameof(GasExpansionFactorValue):
                    {
                        // An empty entry gets its own message, and the break skips the parse
                        // check, so only one error is shown.
                        if (this.IsGasExpansionTextBoxEnable && string.IsNullOrEmpty(this.GasExpansionFactorValue))
                        {
                            data = ResourceUtil.GetResource(typeof(Resource.Properties.Errors), "GasExpansionFactorInvalidValueErrorMessage26", this.CultureId) as string;
                            break;
                        }

                        float number;
                        // The parse uses the current culture, the same as the GasExpansionFactor
                        // getter, so text that passes here also converts there.
                        if (this.IsGasExpansionTextBoxEnable && !float.TryParse(this.GasExpansionFactorValue, NumberStyles.Float, CultureInfo.CurrentCulture, out number))
                        {
                            data = ResourceUtil.GetResource(typeof(Resource.Properties.Errors), "GasExpansionFactorInvalidValueErrorMessage156", this.CultureId) as string;
                        }

                        break;
                    }

                case nameof(DischargeCoefficientValue):
                    {
                        if (this.IsCoefficientTextBoxEnable && string.IsNullOrEmpty(this.DischargeCoefficientValue))
                        {
                            data = ResourceUtil.GetResource(typeof(Resource.Properties.Errors), this.IsFlowCoefficient ? "FlowCoefficientEmptyValueErrorMessage" : "DischargeCoefficientInvalidValueErrorMessage25", this.CultureId) as string;
                            break;
                        }

                        float number;
                        // float is used only to check the format; the value itself is read as
                        // double in DischargeCoefficient.
                        if (this.IsCoefficientTextBoxEnable && !float.TryParse(this.DischargeCoefficientValue, NumberStyles.Float, CultureInfo.CurrentCulture, out number))
                        {
                            data = ResourceUtil.GetResource(typeof(Resource.Properties.Errors), this.IsFlowCoefficient ? "FlowCoefficientInvalidRangeErrorMessage" : "DischargeCoefficientInvalidValueErrorMessage155", this.CultureId) as string;
                        }

                        break;
                    }
            }

            return data;
        }

        #endregion
    }

    /// <summary>
    /// Data Base for the event argument.
    /// </summary>
    public class BoolEventArg : EventArgs
    {
        /// <summary>
        /// Gets or sets a value Bool
        /// </summary>
        public bool BoolValue
        {
            get; set;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BoolEventArg"/> class.
        /// </summary>
        /// <param name="value"> Value </param>
        public BoolEventArg(bool value)
        {
            this.BoolValue = value;
        }
    }
    #endregion
}
