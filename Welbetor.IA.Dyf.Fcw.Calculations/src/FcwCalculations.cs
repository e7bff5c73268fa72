/*
 * Keeps a single FcwCalculationsState that the wizard pages read and write through paired Get and
 * Set methods, and maps it to and from the arithmetic block parameters of the device.
 * InitializeUnits and InitializeFcwCalculations load unit lists and current values from a
 * parameter dictionary, and GetParameters builds the list to read or write back. The fluid and
 * operating range setters feed FillPhysicalPropertyTables, which builds density and viscosity
 * tables in kelvin, pascal and kg/m3. GetXmtrParam fits those tables back into the deviation
 * factor or temperature coefficients held in the fluid setup. Errors go through SetError into both
 * the operating range and the physical property records, and the whole state can be saved as CSV
 * text or a binary file and loaded again.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using Welbetor.IA.Dyf.Fcw.Calculations.Commons;
using Welbetor.IA.Dyf.Fcw.Calculations.Commons.CommonInterface;
using Welbetor.IA.Dyf.Fcw.Calculations.Commons.Conversion;
using Welbetor.IA.Dyf.Fcw.Calculations.Datatypes;
using Welbetor.IA.Dyf.Fcw.Calculations.Datatypes.Parameter;
using Welbetor.IA.Dyf.Fcw.Calculations.Interfaces;
using static Welbetor.IA.Dyf.Fcw.Calculations.CalculationHelper;

namespace Welbetor.IA.Dyf.Fcw.Calculations
{
    /// <summary>
    /// The DYF flow configuration calculations: holds what the wizard pages set up, reads and
    /// writes the arithmetic block parameters, works out the physical property tables of the
    /// fluid over its operating range and from them the transmitter parameters (deviation factor
    /// of a gas, temperature coefficients of a liquid).
    /// </summary>
    public class FcwCalculations : IFcwCalculations
    {
        /// <summary>
        /// Value of a property that is not known.
        /// </summary>
        public const double NoValue = -999999;

        /// <summary>
        /// Molar gas constant, J/(mol K).
        /// </summary>
        public const double GasConstant = 8.314462618;

        /// <summary>
        /// Point counts passed to Steps when the tables are built; the Mgt_ division fields then
        /// record the lengths Steps actually returned, and GetXmtrParam reads those.
        /// </summary>
        public const int GasDensityPressureDivisions = 2;
        public const int GasDensityTemperatureDivisions = 3;
        public const int LiquidDensityTemperatureDivisions = 3;
        public const int ViscosityTemperatureDivisions = 3;

        /// <summary>
        /// Error code GetXmtrParam reports when the transmitter parameters cannot be worked out.
        /// </summary>
        public const int XmtrParamErrorCode = 1;

        /// <summary>
        /// Prefix shared by every block parameter name below, so each name addresses a member of
        /// the same block.
        /// </summary>
        private const string Block = "__ARITHMETIC.0.";
        public const string ArithTypeParameter = Block + "ARITH_TYPE";
        public const string VolumeFlowUnitParameter = Block + "AR_VOLUME_FLOW_UNIT";
        public const string OutRangeUnitParameter = Block + "OUT_RANGE.UNITS_INDEX";
        public const string TemperatureUnitParameter = Block + "AR_TEMP_UNIT";
        public const string PressureUnitParameter = Block + "AR_PRESSURE_UNIT";
        public const string DensityUnitParameter = Block + "AR_DENSITY_UNIT";
        public const string BaseTemperatureParameter = Block + "AR_BASE_TEMP";
        public const string BasePressureParameter = Block + "AR_BASE_PRESSURE_ABS";
        public const string DeviationParameter = Block + "AR_DEVIATION";
        public const string FirstTempCoefParameter = Block + "AR_FIRST_TEMP_COEF";
        public const string SecondTempCoefParameter = Block + "AR_SECOND_TEMP_COEF";
        public const string BaseDensityParameter = Block + "AR_BASE_DENSITY";
        public const string ConfigSoftRevParameter = Block + "AR_CONFIG_SOFT_REV";
        public const string ConfigDateParameter = Block + "AR_CONFIG_DATE";
        public const string ConfigWhoParameter = Block + "AR_CONFIG_WHO";

        /// <summary>
        /// All the page data lives here; many getters hand out this object's members themselves, so
        /// edits made by a caller change this state directly.
        /// </summary>
        private FcwCalculationsState state;
        /// <summary>
        /// Kept apart from the state: it comes from InitializeUnits, is copied into SetupMode on
        /// each GetSetupModeInfo and is not restored by OpenBinaryFile.
        /// </summary>
        private string busID;
        private int cultureID;
        private int userLevel;

        /// <summary>
        /// Starts from the default state, so every getter has objects to return before any page or
        /// device data is loaded.
        /// </summary>
        public FcwCalculations()
        {
            this.Initialize();
        }

        /// <summary>
        /// Gets the state the pages set up.
        /// </summary>
        public FcwCalculationsState State
        {
            get { return this.state; }
        }

        /// <summary>
        /// Replaces the whole state with defaults; busID, cultureID and userLevel are separate
        /// fields and are not reset.
        /// </summary>
        public void Initialize()
        {
            this.state = FcwCalculationsState.CreateDefault();
        }

        #region Device parameters

        /// <summary>
        /// With isRead true, each of the 15 parameters has a null value and the list only names
        /// what to read; with false, it carries the values to write.
        /// </summary>
        public IList<Parameter> GetParameters(bool isRead)
        {
            FluidSetupInformation fluid = this.state.FluidSetup;
            ModeSelectionInformation mode = this.state.ModeSelection;
            List<Parameter> parameters = new List<Parameter>();

            parameters.Add(new Parameter(ArithTypeParameter, isRead ? null : new IntValue(mode.DYF_ArithType)));
            // EnumOf looks the stored unit index up in the unit list loaded by InitializeUnits and
            // falls back to an entry with empty text when the index is not in it.
            parameters.Add(new Parameter(VolumeFlowUnitParameter, isRead ? null : EnumOf(mode.FlowUnits, mode.DYF_VolumetricFlowUnit)));
            parameters.Add(new Parameter(OutRangeUnitParameter, isRead ? null : EnumOf(mode.OutputRangeUnits, mode.DYF_OutRangeUnit)));
            parameters.Add(new Parameter(TemperatureUnitParameter, isRead ? null : EnumOf(fluid.BaseTemperatureUnits, fluid.DYF_BaseTemperatureUnit)));
            parameters.Add(new Parameter(PressureUnitParameter, isRead ? null : EnumOf(fluid.BasePressureUnits, fluid.DYF_BasePressureUnit)));
            parameters.Add(new Parameter(DensityUnitParameter, isRead ? null : EnumOf(fluid.BaseDensityUnits, fluid.DYF_BaseDensityUnit)));
            // The double values are narrowed to float for the device, so a value such as a small
            // temperature coefficient is sent with single precision only.
            parameters.Add(new Parameter(BaseTemperatureParameter, isRead ? null : new FloatValue((float)fluid.DYF_BaseTemperature)));
            parameters.Add(new Parameter(BasePressureParameter, isRead ? null : new FloatValue((float)fluid.DYF_BasePressureAbs)));
            parameters.Add(new Parameter(DeviationParameter, isRead ? null : new FloatValue((float)fluid.DYF_Deviation)));
            parameters.Add(new Parameter(FirstTempCoefParameter, isRead ? null : new FloatValue((float)fluid.DYF_FirstTempCoef)));
            parameters.Add(new Parameter(SecondTempCoefParameter, isRead ? null : new FloatValue((float)fluid.DYF_SecondTempCoef)));
            parameters.Add(new Parameter(BaseDensityParameter, isRead ? null : new FloatValue((float)fluid.DYF_BaseDensity)));
            parameters.Add(new Parameter(ConfigSoftRevParameter, isRead ? null : new StringValue(this.state.ConfigSoftRev ?? string.Empty)));
            // The date written is the current local time in invariant yyyy/MM/dd HH:mm form, not
            // the ConfigDate held in the state.
            parameters.Add(new Parameter(ConfigDateParameter, isRead ? null : new StringValue(DateTime.Now.ToString("yyyy/MM/dd HH:mm", CultureInfo.InvariantCulture))));
            parameters.Add(new Parameter(ConfigWhoParameter, isRead ? null : new StringValue(this.state.ConfigWho ?? string.Empty)));

            return parameters;
        }

        /// <summary>
        /// Must run before GetParameters writes enum values, since EnumOf looks units up in the
        /// lists stored here; a missing parameter gives an empty list, never null.
        /// </summary>
        public void InitializeUnits(Dictionary<string, ParameterDataValue> parameters, string busID, int cultureID)
        {
            this.busID = busID;
            this.cultureID = cultureID;

            List<FcwEnumEntry> pressureUnits = EntriesOf(parameters, PressureUnitParameter);
            // The same list instance goes to the base pressure units and, below, to the output
            // range units, so a change to one list shows in both.
            this.state.FluidSetup.BasePressureUnits = pressureUnits;
            this.state.FluidSetup.BaseTemperatureUnits = EntriesOf(parameters, TemperatureUnitParameter);
            this.state.FluidSetup.BaseDensityUnits = EntriesOf(parameters, DensityUnitParameter);
            this.state.ModeSelection.FlowUnits = EntriesOf(parameters, VolumeFlowUnitParameter);
            // The output range of the block takes the same units as its pressure.
            this.state.ModeSelection.OutputRangeUnits = pressureUnits;

            ParameterDataValue value;
            // The tag is kept for the first line of SaveReport; a value that is not a string sets
            // Tag to null.
            if (parameters != null && parameters.TryGetValue("PD_TAG", out value) && value != null)
            {
                this.state.Tag = value.Value as string;
            }

            if (parameters != null && parameters.TryGetValue("DDC__FDTUserLevel", out value) && value != null && value.Value != null)
            {
                // Convert.ToInt32 throws when the value cannot be read as a number, so a malformed
                // level stops the rest of this method.
                this.userLevel = Convert.ToInt32(value.Value, CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// Loads the current device values into the state; NumberOf and TextOf return the value
        /// already held when a parameter is missing or null, so a partial dictionary updates only
        /// what it contains.
        /// </summary>
        public ModeSelectionInformation InitializeFcwCalculations(Dictionary<string, ParameterDataValue> parameters)
        {
            FluidSetupInformation fluid = this.state.FluidSetup;
            ModeSelectionInformation mode = this.state.ModeSelection;

            // NumberOf gives the Index of an enum entry or the converted number; the cast to int
            // drops any fraction.
            mode.DYF_ArithType = (int)NumberOf(parameters, ArithTypeParameter, mode.DYF_ArithType);
            mode.DYF_VolumetricFlowUnit = (int)NumberOf(parameters, VolumeFlowUnitParameter, mode.DYF_VolumetricFlowUnit);
            mode.DYF_OutRangeUnit = (int)NumberOf(parameters, OutRangeUnitParameter, mode.DYF_OutRangeUnit);
            fluid.DYF_BaseTemperatureUnit = (int)NumberOf(parameters, TemperatureUnitParameter, fluid.DYF_BaseTemperatureUnit);
            fluid.DYF_BasePressureUnit = (int)NumberOf(parameters, PressureUnitParameter, fluid.DYF_BasePressureUnit);
            fluid.DYF_BaseDensityUnit = (int)NumberOf(parameters, DensityUnitParameter, fluid.DYF_BaseDensityUnit);
            fluid.DYF_BaseTemperature = NumberOf(parameters, BaseTemperatureParameter, fluid.DYF_BaseTemperature);
            fluid.DYF_BasePressureAbs = NumberOf(parameters, BasePressureParameter, fluid.DYF_BasePressureAbs);
            fluid.DYF_Deviation = NumberOf(parameters, DeviationParameter, fluid.DYF_Deviation);
            fluid.DYF_FirstTempCoef = NumberOf(parameters, FirstTempCoefParameter, fluid.DYF_FirstTempCoef);
            fluid.DYF_SecondTempCoef = NumberOf(parameters, SecondTempCoefParameter, fluid.DYF_SecondTempCoef);
            fluid.DYF_BaseDensity = NumberOf(parameters, BaseDensityParameter, fluid.DYF_BaseDensity);
            this.state.ConfigSoftRev = TextOf(parameters, ConfigSoftRevParameter, this.state.ConfigSoftRev);
            this.state.ConfigDate = TextOf(parameters, ConfigDateParameter, this.state.ConfigDate);
            this.state.ConfigWho = TextOf(parameters, ConfigWhoParameter, this.state.ConfigWho);

            return this.GetModeSelectionInfo();
        }

        #endregion

        #region Mode selection, setup mode, primary element

        /// <summary>
        /// Returns a new object, so editing its numbers does not change the state; the two unit
        /// lists are the same instances the state holds.
        /// </summary>
        public ModeSelectionInformation GetModeSelectionInfo()
        {
            ModeSelectionInformation mode = this.state.ModeSelection;
            return new ModeSelectionInformation()
            {
                DYF_ArithType = mode.DYF_ArithType,
                DYF_VolumetricFlowUnit = mode.DYF_VolumetricFlowUnit,
                DYF_OutRangeUnit = mode.DYF_OutRangeUnit,
                FlowUnits = mode.FlowUnits,
                OutputRangeUnits = mode.OutputRangeUnits
            };
        }

        public void SetModeSelectionInfo(ModeSelectionInformation modeSelectionInfo)
        {
            ModeSelectionInformation mode = this.state.ModeSelection;
            // The arithmetic type is always taken, even when it is 0, unlike the two units below.
            mode.DYF_ArithType = modeSelectionInfo.DYF_ArithType;
            // A unit of 0 means none was selected: the unit set before stays.
            if (modeSelectionInfo.DYF_VolumetricFlowUnit != 0)
            {
                mode.DYF_VolumetricFlowUnit = modeSelectionInfo.DYF_VolumetricFlowUnit;
            }

            if (modeSelectionInfo.DYF_OutRangeUnit != 0)
            {
                mode.DYF_OutRangeUnit = modeSelectionInfo.DYF_OutRangeUnit;
            }
        }

        /// <summary>
        /// Refreshes the bus ID and the configuration strings in SetupMode and returns the stored
        /// object itself, not a copy.
        /// </summary>
        public SetupModeInformation GetSetupModeInfo()
        {
            this.state.SetupMode.BusID = this.busID;
            this.state.SetupMode.Xmtr_CONFIG_SOFT_REV = this.state.ConfigSoftRev;
            this.state.SetupMode.Xmtr_CONFIG_DATE = this.state.ConfigDate;
            this.state.SetupMode.Xmtr_CONFIG_WHO = this.state.ConfigWho;
            return this.state.SetupMode;
        }

        public void SetSetupModeInfo(SetupModeInformation setupModeInfo)
        {
            // The page's object becomes the state's SetupMode; a null CONFIG_WHO keeps the one
            // held before, so a later GetParameters still writes a name.
            this.state.SetupMode = setupModeInfo;
            this.state.ConfigWho = setupModeInfo.Xmtr_CONFIG_WHO ?? this.state.ConfigWho;
        }

        public PrimaryElementSetupInformation GetPrimaryElementSetupInfo()
        {
            // Returns the stored object itself; GetPrimaryDeviceCode compares names against it.
            return this.state.PrimaryElement;
        }

        public void SetPrimaryElementInfo(PrimaryElementSetupInformation primaryElementInfo)
        {
            this.state.PrimaryElement = primaryElementInfo;
        }

        /// <summary>
        /// A vortex flowmeter has no primary element table: a device code is found only when the
        /// name is the one of the primary element already set up, else deviceCode is -1.
        /// </summary>
        public PrimaryElementSetupInformation GetPrimaryDeviceCode(PrimaryElementSetupInformation primaryElementInfo, string primaryDeviceName, out int deviceCode)
        {
            // Example: with the stored element named "A" and code 7, the name "A" gives deviceCode
            // 7 and copies 7 into primaryElementInfo, while "B" or a null name gives -1 and leaves
            // primaryElementInfo unchanged.
            PrimaryElementSetupInformation current = this.state.PrimaryElement;
            deviceCode = (current != null && primaryDeviceName != null && primaryDeviceName == current.UI_PEName) ? current.UI_PEPrimaryDeviceCode : -1;
            if (primaryElementInfo != null && deviceCode != -1)
            {
                primaryElementInfo.UI_PEPrimaryDeviceCode = deviceCode;
            }

            return primaryElementInfo;
        }

        #endregion

        #region Fluid setup

        /// <summary>
        /// Copies the arithmetic type and output range unit from the mode selection into the stored
        /// fluid setup, so the fluid page sees the latest mode choices, and returns that live
        /// object.
        /// </summary>
        public FluidSetupInformation GetFluidSetupInfo()
        {
            FluidSetupInformation fluid = this.state.FluidSetup;
            fluid.DYF_ArithType = this.state.ModeSelection.DYF_ArithType;
            fluid.DYF_OutRangeUnit = this.state.ModeSelection.DYF_OutRangeUnit;
            return fluid;
        }

        /// <summary>
        /// Copies field by field into the stored fluid setup rather than replacing it, so the unit
        /// lists and other fields not named here are kept.
        /// </summary>
        public void SetFluidSetupInfo(FluidSetupInformation fluidSetupInfo)
        {
            FluidSetupInformation fluid = this.state.FluidSetup;
            // Fluid type and category are copied even when 0, unlike the units below.
            fluid.UI_FluidType = fluidSetupInfo.UI_FluidType;
            fluid.UI_FluidCat = fluidSetupInfo.UI_FluidCat;
            fluid.DYF_BaseTemperature = fluidSetupInfo.DYF_BaseTemperature;
            fluid.DYF_BasePressureAbs = fluidSetupInfo.DYF_BasePressureAbs;
            fluid.DYF_Deviation = fluidSetupInfo.DYF_Deviation;
            fluid.DYF_BaseDensity = fluidSetupInfo.DYF_BaseDensity;
            fluid.DYF_FirstTempCoef = fluidSetupInfo.DYF_FirstTempCoef;
            fluid.DYF_SecondTempCoef = fluidSetupInfo.DYF_SecondTempCoef;

            // DIPPR lists not given keep the ones set before.
            fluid.GasDipprList = fluidSetupInfo.GasDipprList ?? fluid.GasDipprList;
            fluid.LiquidDipprList = fluidSetupInfo.LiquidDipprList ?? fluid.LiquidDipprList;

            // A unit of 0 means none was selected: the unit set before stays.
            if (fluidSetupInfo.DYF_BaseTemperatureUnit != 0)
            {
                fluid.DYF_BaseTemperatureUnit = fluidSetupInfo.DYF_BaseTemperatureUnit;
            }

            if (fluidSetupInfo.DYF_BasePressureUnit != 0)
            {
                fluid.DYF_BasePressureUnit = fluidSetupInfo.DYF_BasePressureUnit;
            }

            if (fluidSetupInfo.DYF_BaseDensityUnit != 0)
            {
                fluid.DYF_BaseDensityUnit = fluidSetupInfo.DYF_BaseDensityUnit;
            }

            // Names come only with custom fluids; for the others the names set before stay.
            if (fluidSetupInfo.UI_FluidName != null)
            {
                this.SetFluidNames(fluidSetupInfo);
            }
        }

        public void InitializeGasCustom(FluidSetupInformation fluidSetupInfo)
        {
            // SetFluidNames ignores a null argument, but the fluid type is set to 2 either way; 2
            // marks a gas wherever the tables are built, since any type other than 1 is treated as
            // one.
            this.SetFluidNames(fluidSetupInfo);
            this.state.FluidSetup.UI_FluidType = 2;
            this.state.PhysicalProperty.UI_FluidType = 2;
        }

        public void InitializeLiquidCustom(FluidSetupInformation fluidSetupInfo)
        {
            this.SetFluidNames(fluidSetupInfo);
            // Type 1 marks a liquid in FillPhysicalPropertyTables and GetXmtrParam.
            this.state.FluidSetup.UI_FluidType = 1;
            this.state.PhysicalProperty.UI_FluidType = 1;
        }

        /// <summary>
        /// A null argument keeps the fluid type and category the physical property record already
        /// has; the tables are rebuilt either way.
        /// </summary>
        public void InitializeDensityandViscosityForCustom(FluidSetupInformation fluidSetupInfo)
        {
            if (fluidSetupInfo != null)
            {
                this.state.PhysicalProperty.UI_FluidType = fluidSetupInfo.UI_FluidType;
                this.state.PhysicalProperty.UI_FluidCat = fluidSetupInfo.UI_FluidCat;
            }

            this.FillPhysicalPropertyTables();
        }

        /// <summary>
        /// The reference density is the base density in kg/m3; the isentropic exponent of a
        /// custom fluid is not known until the user gives it.
        /// </summary>
        public void InitializeIsentropicValAndRefDensValue(FluidSetupInformation fluidSetupInfo)
        {
            PhysicalPropertySetupInformation physical = this.state.PhysicalProperty;
            FluidSetupInformation fluid = fluidSetupInfo ?? this.state.FluidSetup;
            // NoValue marks the exponent as unknown until the physical property page sets it.
            physical.UI_IsenExpValue = NoValue;
            physical.UI_RefDensUnit = fluid.DYF_BaseDensityUnit;
            physical.UI_RefDensValue = fluid.DYF_BaseDensity;
            // Example: a base density of 10 with unit 1108 gives a standard reference density of
            // 1198.26427 kg/m3; unit codes without a case keep the value as it is.
            physical.UI_RefDensValueStandard = ToKilogramPerCubicMeter(fluid.DYF_BaseDensity, fluid.DYF_BaseDensityUnit);
        }

        /// <summary>
        /// Returns the position of the DIPPR entry with the given id in the liquid list (physical
        /// property 1) or else in the gas list (physical property 2); -1 when it is in neither.
        /// </summary>
        public int GetDipprChemPosition(int fluidNameMethodCode, out int physicalProperty)
        {
            physicalProperty = -1;
            // The liquid list is searched first, so an ID found in both lists reports its liquid
            // position with physical property 1.
            int position = IndexOf(this.state.FluidSetup.LiquidDipprList, d => d.DipprID == fluidNameMethodCode);
            if (position >= 0)
            {
                physicalProperty = 1;
                return position;
            }

            position = IndexOf(this.state.FluidSetup.GasDipprList, d => d.DipprID == fluidNameMethodCode);
            if (position >= 0)
            {
                physicalProperty = 2;
            }

            // Returns -1 with physicalProperty still -1 when the ID is in neither list or both
            // lists are null.
            return position;
        }

        /// <summary>
        /// Selects the DIPPR fluid of that name: isSuccess is 1 when it is found, else 0.
        /// </summary>
        public void SetFluidNameMethodCode(string fluidName, ref int isSuccess)
        {
            // FindDippr looks in the liquid list before the gas list and compares names exactly,
            // so case and spacing must match.
            Dippr dippr = this.FindDippr(fluidName);
            isSuccess = dippr != null ? 1 : 0;
            if (dippr != null)
            {
                this.state.FluidSetup.UI_FluidName = dippr.DipprName;
                this.state.FluidSetup.UI_FluidNameMethodCode = dippr.DipprID;
                this.state.OperatingRange.DipprInfo = dippr;
                this.state.OperatingRange.UI_FluidNameMethodCode = dippr.DipprID;
            }
        }

        #endregion

        #region Natural gas

        public NaturalGasSetupInformation GetNaturalGasSetupInfo()
        {
            return this.state.NaturalGas;
        }

        public void SetNaturalGasSetupInfo(NaturalGasSetupInformation naturalGasSetupInfo)
        {
            // Replaces the stored record with the page's object and copies its physical property
            // name into the fluid setup, which GetOperatingRangeInfo and
            // GetPhysicalPropertySetupInfo pass on.
            this.state.NaturalGas = naturalGasSetupInfo;
            this.state.FluidSetup.Gbl_PhysicalPropertyName = naturalGasSetupInfo.Gbl_PhysicalPropertyName;
        }

        public NaturalGasSetupAgaInformation GetNaturalGasSetupAga()
        {
            NaturalGasSetupAgaInformation aga = this.state.NaturalGasAga;
            // Pads the stored Y21 list with zeros up to the AGA8 component count so the page can
            // index every component; the padding stays in the state.
            while (aga.Y21.Count < Aga8.ComponentCount)
            {
                aga.Y21.Add(0);
            }

            aga.Gbl_Aga8DetailMethodName = this.state.FluidSetup.Gbl_Aga8DetailMethodName;
            return aga;
        }

        /// <summary>
        /// Stores the 21 AGA8 mole fractions. When they do not add up to 1 within 1E-8 they are
        /// normalized; a negative fraction, or none positive, sets error 890 and keeps them as
        /// given.
        /// </summary>
        public void SetNaturalGasSetupAgaInfo(NaturalGasSetupAgaInformation naturalGasSetupAgaInfo)
        {
            // Clears earlier errors first, so after this call the error fields reflect only this
            // composition.
            this.InitializeErrorCodes();
            // When Y21 is given, y is that same list, so the normalization below changes the
            // caller's list in place.
            List<double> y = naturalGasSetupAgaInfo.Y21 ?? new List<double>();
            double total = y.Sum();
            // An empty list has no positive entry and so also sets the error.
            if (y.Any(v => v < 0) || !y.Any(v => v > 0))
            {
                this.SetError(CommonConstants.FCW_ERR_CODE_890, 1, "The mole fractions must not be negative and at least one must be positive.");
            }
            else if (Math.Abs(total - 1.0) > 1E-8)
            {
                for (int i = 0; i < y.Count; i++)
                {
                    y[i] = y[i] / total;
                }

                // The named component fields are rewritten only when the list was normalized and
                // has every component; a list that already adds up to 1 keeps those fields as the
                // page gave them.
                if (y.Count >= Aga8.ComponentCount)
                {
                    SetComponentMoles(naturalGasSetupAgaInfo, y);
                }
            }

            // The composition is stored even after an error, and the total and molar mass are
            // worked out from it as given.
            this.state.NaturalGasAga = naturalGasSetupAgaInfo;
            this.state.NaturalGasAga.Y21 = y;
            this.state.NaturalGasAga.UI_DtlTotalMole = y.Sum();
            this.state.PhysicalProperty.UI_MolWeight = Aga8.MixtureMolarMass(y);
        }

        /// <summary>
        /// AGA8 gross method 1: the gas is taken as CO2, H2 and CO as given, nitrogen, and a
        /// hydrocarbon part (as methane); the nitrogen fraction is the one that gives the
        /// relative density.
        /// </summary>
        public void FillXAgaArrayGross1(NaturalGasSetupInformation naturalGasSetupInfo, double co2Mole, double h2Mole, double coMole)
        {
            this.state.NaturalGas = naturalGasSetupInfo;
            // The fractions and the mass of the given components are passed on, so the nitrogen
            // search accounts for the part of the gas that is not nitrogen or hydrocarbon.
            double known = co2Mole + h2Mole + coMole;
            double knownMass = co2Mole * Aga8.MolarMass[Aga8.CarbonDioxide] + h2Mole * Aga8.MolarMass[Aga8.Hydrogen] + coMole * Aga8.MolarMass[Aga8.CarbonMonoxide];
            double n2Mole = Aga8.NitrogenFromRelativeDensity(naturalGasSetupInfo.UI_RgRelDens, known, knownMass);
            // FillXAga rejects the result when the nitrogen found is negative or leaves no room
            // for the hydrocarbon part.
            this.FillXAga(co2Mole, h2Mole, coMole, n2Mole);
        }

        /// <summary>
        /// AGA8 gross method 2: CO2, H2, CO and nitrogen as given, the rest hydrocarbon (as
        /// methane).
        /// </summary>
        public void FillXAgaArrayGross2(NaturalGasSetupInformation naturalGasSetupInfo, double co2Mole, double h2Mole, double coMole, double n2Mole)
        {
            // All four fractions come from the page; FillXAga puts whatever is left up to 1 into
            // methane.
            this.state.NaturalGas = naturalGasSetupInfo;
            this.FillXAga(co2Mole, h2Mole, coMole, n2Mole);
        }

        /// <summary>
        /// ISO 12213 physical properties method: CO2 and H2 as given, nitrogen from the relative
        /// density, the rest hydrocarbon (as methane).
        /// </summary>
        public void FillXAgaArrayIso(NaturalGasSetupInformation naturalGasSetupInfo, double co2Mole, double h2Mole)
        {
            this.state.NaturalGas = naturalGasSetupInfo;
            double known = co2Mole + h2Mole;
            double knownMass = co2Mole * Aga8.MolarMass[Aga8.CarbonDioxide] + h2Mole * Aga8.MolarMass[Aga8.Hydrogen];
            double n2Mole = Aga8.NitrogenFromRelativeDensity(naturalGasSetupInfo.UI_RgRelDens, known, knownMass);
            // Carbon monoxide is set to 0 here, so only CO2, H2 and the nitrogen found are taken
            // out of the total before the methane share.
            this.FillXAga(co2Mole, h2Mole, 0, n2Mole);
        }

        #endregion

        #region Operating range and physical properties

        /// <summary>
        /// Brings the fluid names, codes and setup method names into the stored range before
        /// returning it, so the range page reflects the current fluid selection.
        /// </summary>
        public OperatingRangeInformation GetOperatingRangeInfo()
        {
            OperatingRangeInformation range = this.state.OperatingRange;
            FluidSetupInformation fluid = this.state.FluidSetup;
            range.UI_FluidCat = fluid.UI_FluidCat;
            range.UI_FluidName = fluid.UI_FluidName;
            range.UI_ChemID = fluid.UI_ChemID;
            range.UI_FluidNameMethodCode = fluid.UI_FluidNameMethodCode;
            range.Gbl_PhysicalPropertyName = fluid.Gbl_PhysicalPropertyName;
            range.Gbl_OperatingRangeSetupMethod = fluid.Gbl_OperatingRangeSetupMethod;
            range.Gbl_OperatingRangeSetupCategory = fluid.Gbl_OperatingRangeSetupCategory;
            range.Gbl_OperatingRangeSetupLiquid = fluid.Gbl_OperatingRangeSetupLiquid;
            range.Gbl_OperatingRangeSetupLiquidCategory = fluid.Gbl_OperatingRangeSetupLiquidCategory;
            // A new empty record replaces a null DipprInfo, so the page can read its fields
            // without a null check.
            range.DipprInfo = range.DipprInfo ?? new Dippr();
            return range;
        }

        /// <summary>
        /// Only stores the range and marks the fluid as a gas; unlike FillCustomGas, the tables are
        /// not rebuilt here.
        /// </summary>
        public void FillGlobalVariableForGas(OperatingRangeInformation operatingRangeInfo)
        {
            this.state.OperatingRange = operatingRangeInfo;
            this.state.PhysicalProperty.UI_FluidType = 2;
        }

        public void FillGlobalVariableForLiquid(OperatingRangeInformation operatingRangeInfo)
        {
            this.state.OperatingRange = operatingRangeInfo;
            this.state.PhysicalProperty.UI_FluidType = 1;
        }

        /// <summary>
        /// Rebuilds the tables from the new range at once, using the base conditions already held
        /// in the fluid setup.
        /// </summary>
        public void FillCustomGas(OperatingRangeInformation operatingRangeInfo)
        {
            this.state.OperatingRange = operatingRangeInfo;
            this.state.PhysicalProperty.UI_FluidType = 2;
            this.FillPhysicalPropertyTables();
        }

        public void FillCustomLiquid(OperatingRangeInformation operatingRangeInfo)
        {
            this.state.OperatingRange = operatingRangeInfo;
            this.state.PhysicalProperty.UI_FluidType = 1;
            this.FillPhysicalPropertyTables();
        }

        /// <summary>
        /// Takes the operating range and works out the physical property tables over it. A
        /// range that reaches outside the temperature range of the DIPPR data of the fluid gives
        /// error 890, sub code 5 (a warning: the tables are still worked out); a minimum above
        /// its maximum gives error 890, sub code 1 and no tables. commErr stays 0: nothing is
        /// sent to the device here.
        /// </summary>
        public OperatingRangeInformation CalcUiPhysical(OperatingRangeInformation operatingRangeInfo, ref int commErr)
        {
            // Set before anything else, so every return path reports 0.
            commErr = 0;
            this.state.OperatingRange = operatingRangeInfo;
            // Cleared after the range is stored so the checks below write their errors into the
            // new range record.
            this.InitializeErrorCodes();

            // Both comparisons use the kelvin and pascal values, so ranges entered in different
            // units are compared alike.
            if (operatingRangeInfo.UI_RangeT1Standard > operatingRangeInfo.UI_RangeT2Standard ||
                operatingRangeInfo.UI_RangeP1Standard > operatingRangeInfo.UI_RangeP2Standard)
            {
                this.SetError(CommonConstants.FCW_ERR_CODE_890, 1, "The minimum of the operating range is above its maximum.");
                return operatingRangeInfo;
            }

            Dippr dippr = operatingRangeInfo.DipprInfo;
            // A data maximum of 0 or less skips the check, so a fluid without a known temperature
            // range gets no warning.
            if (dippr != null && dippr.DipprTmax > 0 &&
                (operatingRangeInfo.UI_RangeT1Standard < dippr.DipprTmin || operatingRangeInfo.UI_RangeT2Standard > dippr.DipprTmax))
            {
                // Example: a range of 250 K to 400 K against data from 273 K to 500 K starts below
                // the data and sets this warning; FillPhysicalPropertyTables does not clear
                // errors, so the warning is still set after the tables are built.
                this.SetError(CommonConstants.FCW_ERR_CODE_890, CommonConstants.FCW_ERR_SUB_CODE_5,
                    string.Format(CultureInfo.CurrentCulture, "The temperature range reaches outside the range of the physical property data ({0} K to {1} K).", dippr.DipprTmin, dippr.DipprTmax));
            }

            this.FillPhysicalPropertyTables();
            return operatingRangeInfo;
        }

        /// <summary>
        /// Clears the codes in both records SetError writes; the physical property record has no
        /// message field set here.
        /// </summary>
        public void InitializeErrorCodes()
        {
            this.state.OperatingRange.Gbl_ErrorCode = 0;
            this.state.OperatingRange.Gbl_ErrorSubCode = 0;
            this.state.OperatingRange.Gbl_ErrorMessage = string.Empty;
            this.state.PhysicalProperty.Gbl_ErrorCode = 0;
            this.state.PhysicalProperty.Gbl_ErrorSubCode = 0;
        }

        /// <summary>
        /// The ref values are left as the caller passed them when the name is not in the gas list.
        /// </summary>
        public void GasTempRangeCheck(string fluidName, ref double minimumTemperature, ref double maximumTemperature)
        {
            Dippr dippr = Find(this.state.FluidSetup.GasDipprList, fluidName);
            if (dippr != null)
            {
                minimumTemperature = dippr.DipprTmin;
                maximumTemperature = dippr.DipprTmax;
            }
        }

        public void LiquidTempRangeCheck(string fluidName, ref double minimumTemperature, ref double maximumTemperature)
        {
            Dippr dippr = Find(this.state.FluidSetup.LiquidDipprList, fluidName);
            if (dippr != null)
            {
                minimumTemperature = dippr.DipprTmin;
                maximumTemperature = dippr.DipprTmax;
            }
        }

        /// <summary>
        /// Fills the fluid names and the atmospheric pressure of the range into the stored record
        /// and returns that live object, which CalculateMolecularWeight also uses.
        /// </summary>
        public PhysicalPropertySetupInformation GetPhysicalPropertySetupInfo()
        {
            PhysicalPropertySetupInformation physical = this.state.PhysicalProperty;
            FluidSetupInformation fluid = this.state.FluidSetup;
            physical.UI_FluidCat = fluid.UI_FluidCat;
            physical.UI_FluidName = fluid.UI_FluidName;
            physical.UI_FluidNameMethodCode = fluid.UI_FluidNameMethodCode;
            physical.Gbl_PhysicalPropertyName = fluid.Gbl_PhysicalPropertyName;
            physical.Gbl_PhysicalPropertyCategory = fluid.Gbl_PhysicalPropertyCategory;
            physical.UI_AtmPressStandard = this.state.OperatingRange.UI_AtmPressStandard;
            return physical;
        }

        public void SetPhysicalPropertySetupInfo(PhysicalPropertySetupInformation physicalPropertySetupInfo)
        {
            // Replaces the record, including its tables, with the page's object.
            this.state.PhysicalProperty = physicalPropertySetupInfo;
        }

        /// <summary>
        /// Works out the transmitter parameters from the density table: for a liquid the first
        /// and second temperature coefficients of rho = rhoBase (1 + K1 (T - Tb) + K2 (T - Tb)^2)
        /// by least squares, for a gas the deviation factor rhoBase P Tb / (rho Pb T), averaged.
        /// A table whose temperatures (liquid) or pressures and temperatures (gas) span no range
        /// gives sub code gTMTR_R_ARG31_RANGE_TOO_SMALL; errorCode is 0 on success.
        /// </summary>
        public PhysicalPropertySetupInformation GetXmtrParam(PhysicalPropertySetupInformation physicalPropertySetupInfo, out int errorCode)
        {
            // Error fields of the returned record are cleared first so an earlier failure does not
            // remain.
            errorCode = 0;
            PhysicalPropertySetupInformation info = physicalPropertySetupInfo;
            FluidSetupInformation fluid = this.state.FluidSetup;
            info.Gbl_ErrorCode = 0;
            info.Gbl_ErrorSubCode = 0;

            // Example: a gas table of 2 pressures by 3 temperatures gives 6 points; a liquid uses
            // its temperature count, and the minimum with the list lengths keeps every index below
            // in range.
            int count = info.UI_FluidType == 1 ? info.Mgt_LqdDensTempDiv : info.Mgt_GasDensPressDiv * info.Mgt_GasDensTempDiv;
            count = Math.Min(count, Math.Min(Count(info.UI_DensStandard), Math.Min(Count(info.UI_DensTempStandard), Count(info.UI_DensAbsPressStandard))));
            double baseTemperature = ToKelvin(fluid.DYF_BaseTemperature, fluid.DYF_BaseTemperatureUnit);
            // A positive reference density from the page wins over the base density of the fluid
            // setup; only the gas branch uses this value.
            double baseDensity = info.UI_RefDensValueStandard > 0 ? info.UI_RefDensValueStandard : ToKilogramPerCubicMeter(fluid.DYF_BaseDensity, fluid.DYF_BaseDensityUnit);

            // Fewer than 2 points, or no spread in temperature, or for a gas in pressure, leaves
            // nothing to fit or average.
            if (count < 2 || Span(info.UI_DensTempStandard, count) <= 0 ||
                (info.UI_FluidType != 1 && Span(info.UI_DensAbsPressStandard, count) <= 0))
            {
                errorCode = XmtrParamErrorCode;
                info.Gbl_ErrorCode = XmtrParamErrorCode;
                info.Gbl_ErrorSubCode = TransmitterParameterConstant.ErrorCode.gTMTR_R_ARG31_RANGE_TOO_SMALL;
                return info;
            }

            if (info.UI_FluidType == 1)
            {
                // Temperatures are shifted by the base temperature so the fitted constant is the
                // density at base conditions and the other two are the slopes of the formula.
                double[] coefficients = FitQuadratic(info.UI_DensTempStandard.Take(count).Select(t => t - baseTemperature).ToArray(), info.UI_DensStandard.Take(count).ToArray());
                // A null fit or a base density of 0 or less would give no usable coefficients,
                // since both are divided by it below; the error here carries no sub code.
                if (coefficients == null || coefficients[0] <= 0)
                {
                    errorCode = XmtrParamErrorCode;
                    info.Gbl_ErrorCode = XmtrParamErrorCode;
                    return info;
                }

                // Results go into the fluid setup in the state, not into the returned record,
                // which carries only the error fields. Example: coefficients 1000, -0.5 and -0.001
                // give K1 -0.0005 and K2 -0.000001, with the base density converted back to the
                // fluid's density unit.
                fluid.DYF_BaseDensity = FromKilogramPerCubicMeter(coefficients[0], fluid.DYF_BaseDensityUnit);
                fluid.DYF_FirstTempCoef = coefficients[1] / coefficients[0];
                fluid.DYF_SecondTempCoef = coefficients[2] / coefficients[0];
            }
            else
            {
                double basePressure = ToPascal(fluid.DYF_BasePressureAbs, fluid.DYF_BasePressureUnit);
                // Each is a factor in the formula below, so a value of 0 or less would give a
                // division by zero or a meaningless factor.
                if (baseDensity <= 0 || basePressure <= 0 || baseTemperature <= 0)
                {
                    errorCode = XmtrParamErrorCode;
                    info.Gbl_ErrorCode = XmtrParamErrorCode;
                    return info;
                }

                double sum = 0;
                for (int i = 0; i < count; i++)
                {
                    // Example: base density 1.2 kg/m3 at 101325 Pa and 288.15 K, with a point at
                    // 202650 Pa, 288.15 K and 2.4 kg/m3, gives 1.2 x 202650 x 288.15 / (2.4 x
                    // 101325 x 288.15) = 1.
                    sum += baseDensity * info.UI_DensAbsPressStandard[i] * baseTemperature /
                        (info.UI_DensStandard[i] * basePressure * info.UI_DensTempStandard[i]);
                }

                // The mean over all points; a table built by FillPhysicalPropertyTables with the
                // same base density and deviation K gives back K at every point.
                fluid.DYF_Deviation = sum / count;
            }

            return info;
        }

        /// <summary>
        /// Molecular weight in g/mol: of the AGA8 composition when one is set up, else from the
        /// base density at base conditions by the ideal gas law (M = rho R T / P); NoValue when
        /// neither is known.
        /// </summary>
        public PhysicalPropertySetupInformation CalculateMolecularWeight(ref double molecularWeight)
        {
            FluidSetupInformation fluid = this.state.FluidSetup;
            // A composition that sums to 0, such as the zero padding of an unset Y21, fails the
            // check below, and the ideal gas route is used.
            double agaMolarMass = Aga8.MixtureMolarMass(this.state.NaturalGasAga.Y21);
            double density = ToKilogramPerCubicMeter(fluid.DYF_BaseDensity, fluid.DYF_BaseDensityUnit);
            double temperature = ToKelvin(fluid.DYF_BaseTemperature, fluid.DYF_BaseTemperatureUnit);
            double pressure = ToPascal(fluid.DYF_BasePressureAbs, fluid.DYF_BasePressureUnit);

            if (agaMolarMass > 0)
            {
                molecularWeight = agaMolarMass;
            }
            else if (density > 0 && temperature > 0 && pressure > 0)
            {
                // The factor 1000 turns kg/mol into g/mol. Example: 1.2 kg/m3 at 293.15 K and
                // 101325 Pa gives 1.2 x 8.314462618 x 293.15 / 101325 x 1000, about 28.87 g/mol.
                molecularWeight = density * GasConstant * temperature / pressure * 1000.0;
            }
            else
            {
                molecularWeight = NoValue;
            }

            // The weight is stored in the live physical property record after its fluid fields are
            // refreshed, and also returned through the ref argument.
            PhysicalPropertySetupInformation physical = this.GetPhysicalPropertySetupInfo();
            physical.UI_MolWeight = molecularWeight;
            return physical;
        }

        #endregion

        #region Files

        public string SaveReport(string filePath, CultureInfo cultureInfo)
        {
            // The path is checked before any text is built, so a rejected path writes nothing.
            CheckCsvPath(filePath);
            // Numbers in the report follow this culture, unlike the exports below, which always
            // use the invariant culture.
            CultureInfo culture = cultureInfo ?? CultureInfo.CurrentCulture;
            StringBuilder report = new StringBuilder();
            report.AppendLine(Line(culture, "Tag", this.state.Tag));
            report.Append(this.BuildUiCsv(culture));
            report.Append(this.BuildXmtrCsv(culture));
            report.Append(this.BuildCalcCsv(culture));
            string text = report.ToString();
            // Any existing file at the path is overwritten.
            File.WriteAllText(filePath, text, Encoding.UTF8);
            return text;
        }

        public byte[] WriteBinaryFile()
        {
            // The binary file holds the whole state; the bus ID, culture and user level are not
            // part of it.
            return WriteObject(this.state);
        }

        public string ExportCalc(string filePath)
        {
            return WriteCsv(filePath, this.BuildCalcCsv(CultureInfo.InvariantCulture));
        }

        public string ExportUI(string filePath)
        {
            return WriteCsv(filePath, this.BuildUiCsv(CultureInfo.InvariantCulture));
        }

        public string ExportXmtr(string filePath)
        {
            return WriteCsv(filePath, this.BuildXmtrCsv(CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Reads the data only to report whether it can be read; the state is not touched.
        /// </summary>
        public ResultInfo ValidateBinaryFile(byte[] data)
        {
            FcwCalculationsState read;
            return ReadState(data, out read);
        }

        public ResultInfo OpenBinaryFile(byte[] data)
        {
            FcwCalculationsState read;
            ResultInfo result = ReadState(data, out read);
            // A ReturnValue of 0 means ReadState read the data; on any failure the current state
            // stays as it was.
            if (result.ReturnValue == 0)
            {
                // Restores the invariant that the operating range always has a DIPPR record, as
                // GetOperatingRangeInfo does.
                read.OperatingRange.DipprInfo = read.OperatingRange.DipprInfo ?? new Dippr();
                this.state = read;
            }

            return result;
        }

        #endregion

        #region Helpers

        private void SetFluidNames(FluidSetupInformation fluidSetupInfo)
        {
            // A null argument changes nothing, so the Initialize custom methods may pass one
            // safely.
            if (fluidSetupInfo == null)
            {
                return;
            }

            FluidSetupInformation fluid = this.state.FluidSetup;
            fluid.UI_FluidCat = fluidSetupInfo.UI_FluidCat;
            fluid.UI_ChemID = fluidSetupInfo.UI_ChemID;
            fluid.UI_FluidName = fluidSetupInfo.UI_FluidName;
            fluid.Gbl_PhysicalPropertyCategory = fluidSetupInfo.Gbl_PhysicalPropertyCategory;
            fluid.Gbl_PhysicalPropertyName = fluidSetupInfo.Gbl_PhysicalPropertyName;
            fluid.Gbl_OperatingRangeSetupMethod = fluidSetupInfo.Gbl_OperatingRangeSetupMethod;
            fluid.Gbl_OperatingRangeSetupCategory = fluidSetupInfo.Gbl_OperatingRangeSetupCategory;
            fluid.Gbl_OperatingRangeSetupLiquid = fluidSetupInfo.Gbl_OperatingRangeSetupLiquid;
            fluid.Gbl_OperatingRangeSetupLiquidCategory = fluidSetupInfo.Gbl_OperatingRangeSetupLiquidCategory;
            fluid.Gbl_Aga8DetailMethodName = fluidSetupInfo.Gbl_Aga8DetailMethodName;
            // The category goes to the physical property record as well, so both pages show the
            // same fluid category.
            this.state.PhysicalProperty.UI_FluidCat = fluidSetupInfo.UI_FluidCat;
        }

        /// <summary>
        /// Fills the density and viscosity tables over the operating range (kelvin, pascal):
        /// a gas at 2 pressures by 3 temperatures with rho = rhoBase (P / Pb) (Tb / T) / K, a
        /// liquid at 3 temperatures with rho = rhoBase (1 + K1 (T - Tb) + K2 (T - Tb)^2), both from
        /// the base conditions of the fluid setup. Viscosities start at 0 for the user to give.
        /// </summary>
        private void FillPhysicalPropertyTables()
        {
            PhysicalPropertySetupInformation physical = this.state.PhysicalProperty;
            OperatingRangeInformation range = this.state.OperatingRange;
            FluidSetupInformation fluid = this.state.FluidSetup;
            double baseTemperature = ToKelvin(fluid.DYF_BaseTemperature, fluid.DYF_BaseTemperatureUnit);
            double basePressure = ToPascal(fluid.DYF_BasePressureAbs, fluid.DYF_BasePressureUnit);
            double baseDensity = ToKilogramPerCubicMeter(fluid.DYF_BaseDensity, fluid.DYF_BaseDensityUnit);
            // A deviation of 0 would divide by zero in the gas formula, so it is taken as 1, an
            // ideal gas.
            double deviation = fluid.DYF_Deviation != 0 ? fluid.DYF_Deviation : 1.0;
            // Any fluid type other than 1, including 0, builds the gas tables.
            bool isGas = physical.UI_FluidType != 1;

            double[] temperatures = Steps(range.UI_RangeT1Standard, range.UI_RangeT2Standard, isGas ? GasDensityTemperatureDivisions : LiquidDensityTemperatureDivisions);
            // A liquid table has a single pressure column, the range maximum, because its density
            // formula depends on temperature only.
            double[] pressures = isGas ? Steps(range.UI_RangeP1Standard, range.UI_RangeP2Standard, GasDensityPressureDivisions) : new[] { range.UI_RangeP2Standard };

            physical.UI_DensTempStandard = new List<double>();
            physical.UI_DensAbsPressStandard = new List<double>();
            physical.UI_DensStandard = new List<double>();
            // Temperature is the outer loop, so a gas table runs T1P1, T1P2, T2P1 and so on;
            // GetXmtrParam walks the three lists by the same index.
            foreach (double t in temperatures)
            {
                foreach (double p in pressures)
                {
                    double density;
                    if (isGas)
                    {
                        // Example: base 1.2 kg/m3 at 101325 Pa and 288.15 K with K 1 gives 2.4
                        // kg/m3 at 202650 Pa and 288.15 K; a non-positive base pressure or
                        // temperature gives 0.
                        density = (basePressure > 0 && t > 0) ? baseDensity * (p / basePressure) * (baseTemperature / t) / deviation : 0;
                    }
                    else
                    {
                        double dt = t - baseTemperature;
                        // Example: base 1000 kg/m3, K1 -0.0005 and K2 0 give 995 kg/m3 at 10 K
                        // above the base temperature.
                        density = baseDensity * (1 + fluid.DYF_FirstTempCoef * dt + fluid.DYF_SecondTempCoef * dt * dt);
                    }

                    physical.UI_DensTempStandard.Add(t);
                    physical.UI_DensAbsPressStandard.Add(p);
                    physical.UI_DensStandard.Add(density);
                }
            }

            // The display lists are separate copies, so changing them leaves the standard lists
            // that GetXmtrParam reads as they are.
            physical.UI_DensTemp = new List<double>(physical.UI_DensTempStandard);
            physical.UI_DensAbsPress = new List<double>(physical.UI_DensAbsPressStandard);
            physical.UI_Dens = new List<double>(physical.UI_DensStandard);
            // The division counts of the other fluid kind are set to 0 so GetXmtrParam uses only
            // the counts of this kind.
            physical.Mgt_GasDensPressDiv = isGas ? pressures.Length : 0;
            physical.Mgt_GasDensTempDiv = isGas ? temperatures.Length : 0;
            physical.Mgt_LqdDensTempDiv = isGas ? 0 : temperatures.Length;

            double[] viscosityTemperatures = Steps(range.UI_RangeT1Standard, range.UI_RangeT2Standard, ViscosityTemperatureDivisions);
            physical.UI_ViscTempStandard = new List<double>(viscosityTemperatures);
            physical.UI_ViscTemp = new List<double>(viscosityTemperatures);
            // Zero viscosities, one per viscosity temperature, for the user to fill in on the
            // physical property page.
            physical.UI_ViscStandard = new List<double>(new double[viscosityTemperatures.Length]);
            physical.UI_Visc = new List<double>(new double[viscosityTemperatures.Length]);
            physical.Mgt_GasVisTempDiv = viscosityTemperatures.Length;
            physical.Mgt_LqdVisTempDiv = viscosityTemperatures.Length;
            physical.UI_RangeTUnit = range.UI_RangeTUnit;
            physical.UI_RangePUnit = range.UI_RangePUnit;
            physical.UI_AtmPressStandard = range.UI_AtmPressStandard;
        }

        private void FillXAga(double co2Mole, double h2Mole, double coMole, double n2Mole)
        {
            this.InitializeErrorCodes();
            // Whatever the given fractions leave up to 1 is taken as the hydrocarbon part.
            // Example: CO2 0.02 and N2 0.05 with no H2 or CO leave 0.93 of methane.
            double hydrocarbon = 1.0 - co2Mole - h2Mole - coMole - n2Mole;
            if (n2Mole < 0 || hydrocarbon < 0)
            {
                this.SetError(CommonConstants.FCW_ERR_CODE_890, 1, "The composition does not match the relative density.");
                // On this error the stored composition is left as it was.
                return;
            }

            // A new list of zeros with one entry per AGA8 component, so components not set here
            // are 0.
            List<double> y = new List<double>(new double[Aga8.ComponentCount]);
            y[Aga8.Methane] = hydrocarbon;
            y[Aga8.Nitrogen] = n2Mole;
            y[Aga8.CarbonDioxide] = co2Mole;
            y[Aga8.Hydrogen] = h2Mole;
            y[Aga8.CarbonMonoxide] = coMole;
            this.state.NaturalGasAga.Y21 = y;
            this.state.NaturalGasAga.UI_DtlTotalMole = y.Sum();
            this.state.NaturalGasAga.UI_DtlMethaneMole = hydrocarbon;
            this.state.NaturalGasAga.UI_DtlN2Mole = n2Mole;
            this.state.NaturalGasAga.UI_DtlCO2Mole = co2Mole;
            this.state.NaturalGasAga.UI_DtlH2Mole = h2Mole;
            this.state.NaturalGasAga.UI_DtlCOMole = coMole;
            // The nitrogen found is also shown on the natural gas page, where gross method 1 and
            // the ISO method do not take it from the user.
            this.state.NaturalGas.UI_N2Mole = n2Mole;
            this.state.PhysicalProperty.UI_MolWeight = Aga8.MixtureMolarMass(y);
        }

        /// <summary>
        /// Puts the 21 fractions back into the page's component fields, in the order the page maps them to Y21.
        /// </summary>
        private static void SetComponentMoles(NaturalGasSetupAgaInformation info, List<double> y)
        {
            // These indexes must match the order of Y21 used by the page and by the Aga8 component
            // constants, or the fractions land on the wrong components.
            info.UI_DtlMethaneMole = y[0];
            info.UI_DtlN2Mole = y[1];
            info.UI_DtlCO2Mole = y[2];
            info.UI_DtlEthaneMole = y[3];
            info.UI_DtlPropaneMole = y[4];
            info.UI_DtlWaterMole = y[5];
            info.UI_DtlH2SMole = y[6];
            info.UI_DtlH2Mole = y[7];
            info.UI_DtlCOMole = y[8];
            info.UI_DtlO2Mole = y[9];
            info.UI_DtlIsobutaneMole = y[10];
            info.UI_DtlButaneMole = y[11];
            info.UI_DtlIsoPentaneMole = y[12];
            info.UI_DtlPentaneMole = y[13];
            info.UI_DtlHexaneMole = y[14];
            info.UI_DtlHeptaneMole = y[15];
            info.UI_DtlOctaneMole = y[16];
            info.UI_DtlNonaneMole = y[17];
            info.UI_DtlDecaneMole = y[18];
            info.UI_DtlHe4Mole = y[19];
            info.UI_DtlArMole = y[20];
        }

        private void SetError(int code, int subCode, string message)
        {
            // Written to both records, so either page can show it; only the operating range record
            // keeps the message.
            this.state.OperatingRange.Gbl_ErrorCode = code;
            this.state.OperatingRange.Gbl_ErrorSubCode = subCode;
            this.state.OperatingRange.Gbl_ErrorMessage = message;
            this.state.PhysicalProperty.Gbl_ErrorCode = code;
            this.state.PhysicalProperty.Gbl_ErrorSubCode = subCode;
        }

        private Dippr FindDippr(string name)
        {
            return Find(this.state.FluidSetup.LiquidDipprList, name) ?? Find(this.state.FluidSetup.GasDipprList, name);
        }

        private static Dippr Find(List<Dippr> list, string name)
        {
            // Null lists and null entries give no match; names compare with ordinal,
            // case-sensitive equality.
            return list == null ? null : list.FirstOrDefault(d => d != null && d.DipprName == name);
        }

        private static int IndexOf(List<Dippr> list, Func<Dippr, bool> match)
        {
            // Returns the index in the list itself, counting null entries, or -1 when nothing
            // matches.
            return list == null ? -1 : list.FindIndex(d => d != null && match(d));
        }

        /// <summary>
        /// Temperature in kelvin from a device unit code (1000 K, 1001 degC, 1002 degF).
        /// </summary>
        public static double ToKelvin(double value, int unit)
        {
            // Codes without a case, 1000 included, return the value as it is, taken as kelvin
            // already.
            switch (unit)
            {
                case 1001:
                    return TemperatureConversion.ConvertCelciusToKelvin(value);
                case 1002:
                    return TemperatureConversion.ConvertFahrenHeitToKelvin(value);
                default:
                    return value;
            }
        }

        /// <summary>
        /// Pressure in pascal from a device unit code (1130 Pa, 1132 MPa, 1133 kPa, 1136 hPa,
        /// 1137 bar, 1138 mbar, 1140 atm, 1141 psi).
        /// </summary>
        public static double ToPascal(double value, int unit)
        {
            // Several cases go through kilopascal first; 1130 and any code without a case return
            // the value as it is.
            switch (unit)
            {
                case 1132:
                    return PressureConversion.ConvertKpaToPascal(PressureConversion.ConvertMpa_To_Kpa(value));
                case 1133:
                    return PressureConversion.ConvertKpaToPascal(value);
                case 1136:
                    return PressureConversion.ConvertKpaToPascal(PressureConversion.ConverthPa_To_KPa(value));
                case 1137:
                    return PressureConversion.ConvertBarToPascal(value);
                case 1138:
                    return PressureConversion.ConvertKpaToPascal(PressureConversion.ConvertmBar_To_Kpa(value));
                case 1140:
                    return PressureConversion.ConvertKpaToPascal(PressureConversion.ConvertAtm_To_Kpa(value));
                case 1141:
                    return PressureConversion.ConvertpsiToPascal(value);
                default:
                    return value;
            }
        }

        /// <summary>
        /// Density in kg/m3 from a device unit code (1097 kg/m3, 1107 lb/ft3, 1108 lb/gal,
        /// 1430 lb/ImpGal).
        /// </summary>
        public static double ToKilogramPerCubicMeter(double value, int unit)
        {
            // 1097 and any code without a case return the value as it is; the two factors below
            // are the kg/m3 in one unit of 1108 and 1430.
            switch (unit)
            {
                case 1107:
                    return DensityConversion.ConvertLbFt3ToKgM3(value);
                case 1108:
                    return value * 119.826427;
                case 1430:
                    return value * 99.776373;
                default:
                    return value;
            }
        }

        private static double FromKilogramPerCubicMeter(double value, int unit)
        {
            // Works out the size of one unit in kg/m3 and divides by it. Example: 1198.26427 kg/m3
            // with unit 1108 gives 10; a unit without a case has a size of 1 and keeps the value.
            double perUnit = ToKilogramPerCubicMeter(1.0, unit);
            return perUnit != 0 ? value / perUnit : value;
        }

        private static ParameterDataValue EnumOf(List<FcwEnumEntry> units, int index)
        {
            FcwEnumEntry entry = units == null ? null : units.FirstOrDefault(u => u.Index == index);
            // An index not in the list still gives an entry, with empty text, so the write carries
            // the index the state holds.
            return new EnumValue(entry ?? new FcwEnumEntry((uint)index, string.Empty));
        }

        private static List<FcwEnumEntry> EntriesOf(Dictionary<string, ParameterDataValue> parameters, string name)
        {
            ParameterDataValue value;
            // Only a value holding an enumerator with entries gives a list; every other case gives
            // a new empty list, so callers never get null.
            if (parameters != null && parameters.TryGetValue(name, out value))
            {
                FcwDataTypeInfoValue info = value as FcwDataTypeInfoValue;
                if (info != null && info.Value != null && info.Value.Enumerator != null && info.Value.Enumerator.EnumEntries != null)
                {
                    return info.Value.Enumerator.EnumEntries;
                }
            }

            return new List<FcwEnumEntry>();
        }

        private static double NumberOf(Dictionary<string, ParameterDataValue> parameters, string name, double current)
        {
            ParameterDataValue value;
            if (parameters == null || !parameters.TryGetValue(name, out value) || value == null || value.Value == null)
            {
                return current;
            }

            FcwEnumEntry entry = value.Value as FcwEnumEntry;
            if (entry != null)
            {
                // An enum value yields its index, which is how the unit codes read by
                // InitializeFcwCalculations become numbers.
                return entry.Index;
            }

            return Convert.ToDouble(value.Value, CultureInfo.InvariantCulture);
        }

        private static string TextOf(Dictionary<string, ParameterDataValue> parameters, string name, string current)
        {
            ParameterDataValue value;
            if (parameters == null || !parameters.TryGetValue(name, out value) || value == null || value.Value == null)
            {
                return current;
            }

            return Convert.ToString(value.Value, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// One name and value line per field, followed by one line for each Y21 fraction, in the
        /// culture the caller chose.
        /// </summary>
        private string BuildUiCsv(CultureInfo culture)
        {
            FluidSetupInformation fluid = this.state.FluidSetup;
            OperatingRangeInformation range = this.state.OperatingRange;
            NaturalGasSetupInformation gas = this.state.NaturalGas;
            StringBuilder csv = new StringBuilder();
            csv.AppendLine(Line(culture, "ArithType", this.state.ModeSelection.DYF_ArithType));
            csv.AppendLine(Line(culture, "VolumetricFlowUnit", this.state.ModeSelection.DYF_VolumetricFlowUnit));
            csv.AppendLine(Line(culture, "OutRangeUnit", this.state.ModeSelection.DYF_OutRangeUnit));
            csv.AppendLine(Line(culture, "FluidType", fluid.UI_FluidType));
            csv.AppendLine(Line(culture, "FluidCategory", fluid.UI_FluidCat));
            csv.AppendLine(Line(culture, "FluidName", fluid.UI_FluidName));
            csv.AppendLine(Line(culture, "PhysicalPropertyName", fluid.Gbl_PhysicalPropertyName));
            csv.AppendLine(Line(culture, "RangeT1", range.UI_RangeT1));
            csv.AppendLine(Line(culture, "RangeT2", range.UI_RangeT2));
            csv.AppendLine(Line(culture, "RangeTUnit", range.UI_RangeTUnit));
            csv.AppendLine(Line(culture, "RangeP1", range.UI_RangeP1));
            csv.AppendLine(Line(culture, "RangeP2", range.UI_RangeP2));
            csv.AppendLine(Line(culture, "RangePUnit", range.UI_RangePUnit));
            csv.AppendLine(Line(culture, "AtmPress", range.UI_AtmPress));
            csv.AppendLine(Line(culture, "AtmPressUnit", range.UI_AtmPressUnit));
            csv.AppendLine(Line(culture, "RelativeDensity", gas.UI_RgRelDens));
            csv.AppendLine(Line(culture, "HeatingValue", gas.UI_VgHv));
            csv.AppendLine(Line(culture, "HeatingValueUnit", gas.UI_VgHvUnit));
            csv.AppendLine(Line(culture, "CO2Mole", gas.UI_CO2Mole));
            csv.AppendLine(Line(culture, "N2Mole", gas.UI_N2Mole));
            csv.AppendLine(Line(culture, "H2Mole", gas.UI_H2Mole));
            csv.AppendLine(Line(culture, "COMole", gas.UI_COMole));
            List<double> y = this.state.NaturalGasAga.Y21;
            for (int i = 0; i < y.Count; i++)
            {
                csv.AppendLine(Line(culture, "Y21[" + i.ToString(CultureInfo.InvariantCulture) + "]", y[i]));
            }

            return csv.ToString();
        }

        private string BuildXmtrCsv(CultureInfo culture)
        {
            StringBuilder csv = new StringBuilder();
            // Uses the write list, so the date line holds the time the CSV is built, not the
            // stored ConfigDate.
            foreach (Parameter parameter in this.GetParameters(false))
            {
                csv.AppendLine(Line(culture, parameter.VarName, parameter.Value == null ? null : parameter.Value.Value));
            }

            return csv.ToString();
        }

        private string BuildCalcCsv(CultureInfo culture)
        {
            PhysicalPropertySetupInformation physical = this.state.PhysicalProperty;
            StringBuilder csv = new StringBuilder();
            csv.AppendLine(Line(culture, "MolecularWeight", physical.UI_MolWeight));
            csv.AppendLine(Line(culture, "IsentropicExponent", physical.UI_IsenExpValue));
            csv.AppendLine(Line(culture, "ReferenceDensity", physical.UI_RefDensValueStandard));
            // The temperature and pressure lists are indexed by the count of the density list, so
            // all three must be the same length, as FillPhysicalPropertyTables keeps them.
            for (int i = 0; i < Count(physical.UI_DensStandard); i++)
            {
                csv.AppendLine(string.Format(culture, "Density,{0},{1},{2}", physical.UI_DensTempStandard[i], physical.UI_DensAbsPressStandard[i], physical.UI_DensStandard[i]));
            }

            for (int i = 0; i < Count(physical.UI_ViscStandard); i++)
            {
                csv.AppendLine(string.Format(culture, "Viscosity,{0},{1}", physical.UI_ViscTempStandard[i], physical.UI_ViscStandard[i]));
            }

            return csv.ToString();
        }

        private static ResultInfo ReadState(byte[] data, out FcwCalculationsState read)
        {
            string error = ReadObject(data, out read);
            // ReadObject gives null on success, which maps to ReturnValue 0 with an empty message;
            // any error text maps to -1.
            return new ResultInfo() { ReturnValue = error == null ? 0 : -1, ErrorInfo = error ?? string.Empty };
        }

        #endregion
    }
}
