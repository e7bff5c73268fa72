/*
 * Keeps one FcwCalculationsState that every wizard page reads through a Get method and replaces,
 * or partly fills, through a Set method. The device side runs in order: InitializeUnits fixes the
 * bus, unit lists, tag and user; InitializeFcwCalculations opens any saved fcwdata and lays the
 * block parameters read over it; GetOfflineParameters builds the list to write back, ending with
 * the serialized state. The fluid, natural gas and operating range pages give a molar mass or
 * reference density, from which FillPhysicalPropertyTables builds density and viscosity tables and
 * GetXmtrParam derives base density, K1 or gas deviation. Errors go into the range and physical
 * property objects through SetError and are cleared by InitializeErrorCodes.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using Welbetor.IA.Fcw.Calculations.Commons.Conversion;
using Welbetor.IA.Fcw.Calculations.Datatypes;
using Welbetor.IA.Fcw.Calculations.Datatypes.Parameter;
using Welbetor.IA.Fcw.Calculations.Interfaces;
using static Welbetor.IA.Dyf.Fcw.Calculations.CalculationHelper;

namespace Welbetor.IA.Fcw.Calculations
{
    using Aga8 = Welbetor.IA.Dyf.Fcw.Calculations.Aga8;

    /// <summary>
    /// The flow configuration calculations of the multivariable transmitter: holds what the
    /// wizard pages set up, reads and writes the flow transducer parameters, works out the
    /// physical property tables of the fluid over its operating range (kelvin and pascal in,
    /// degC, pascal and kg/m3 in the tables) and from them the transmitter parameters.
    /// </summary>
    public class FcwCalculations : IFcwCalculations
    {
        /// <summary>
        /// Value of a property that is not known (the handlers show it as 0).
        /// </summary>
        public const double NoValue = -999999;

        /// <summary>
        /// Molar gas constant, J/(mol K).
        /// </summary>
        public const double GasConstant = 8.314462618;

        /// <summary>
        /// Molar mass of water in g/mol, returned by MolarMass for fluid category 5; it has the
        /// same value as the water entry of Aga8.MolarMass.
        /// </summary>
        public const double MolarMassWater = 18.0153;

        /// <summary>
        /// Number of pressure points passed to Steps for a gas density table; with the three
        /// temperatures below, a gas table has 2 x 3 = 6 rows.
        /// </summary>
        public const int GasDensityPressureDivisions = 2;
        /// <summary>
        /// Number of temperature points passed to Steps for a gas density table.
        /// </summary>
        public const int GasDensityTemperatureDivisions = 3;
        /// <summary>
        /// Number of temperature points for a liquid density table; a liquid is tabled at the
        /// single pressure UI_RangeP2Standard, so it has 3 rows.
        /// </summary>
        public const int LiquidDensityTemperatureDivisions = 3;
        /// <summary>
        /// Number of temperature points of the viscosity table, used for gases and liquids alike.
        /// </summary>
        public const int ViscosityTemperatureDivisions = 3;

        /// <summary>
        /// Error code that SetError writes for bad natural gas compositions, inverted operating
        /// ranges (both sub code 1) and ranges outside the DIPPR data (sub code 5).
        /// </summary>
        public const int ErrorCode890 = 890;
        public const int ErrorSubCodeOutOfDipprRange = 5;

        /// <summary>
        /// Error code GetXmtrParam reports when the transmitter parameters cannot be worked out;
        /// with sub code RangeTooNarrowSubCode when the table spans no range.
        /// </summary>
        public const int XmtrParamErrorCode = 1;
        /// <summary>
        /// Sub code XmtrError sets when the density table has fewer than 2 usable rows or its
        /// temperatures (and, for a gas, pressures) span no range.
        /// </summary>
        public const int RangeTooNarrowSubCode = 8;

        /// <summary>
        /// The wizard's saved state, kept in the device dataset next to the block parameters.
        /// </summary>
        public const string FcwDataParameter = "fcwdata";

        /// <summary>
        /// Prefix of every FF name in Names; InitializeUnits also uses it to read CONFIG_WHO as the
        /// user name on FF.
        /// </summary>
        private const string Block = "FLOW_TRANSDUCER_BLOCK.0.";

        // Parameter names on FF (flow transducer block) and HART.
        private static readonly string[,] Names =
        {
            { Block + "FLOW_CALCULATION_MODE", "flow_calculation_mode" },
            { Block + "FLUID_TYPE_CODE", "fluid_type_code" },
            { Block + "CONFIG_SOFT_REV", "config_soft_rev" },
            { Block + "CONFIG_DATE", "config_date" },
            { Block + "CONFIG_WHO", "config_who" },
            { Block + "STATIC_PRESSURE_UNIT", "static_pressure_units" },
            { Block + "EXT_TEMPERATURE_UNIT", "et_units" },
            { Block + "FIXED_FLOW_VALUE", "fixed_flow_value" },
            { Block + "REF_STATIC_PRESSURE", "ref_static_pressure" },
            { Block + "REF_EXT_TEMPERATURE", "ref_ext_temperature" },
            { Block + "TEMP_K1_FOR_LIQUID", "temp_k1_for_liquid" },
            { Block + "BASE_DENSITY_FOR_VOLUME_FLOW", "base_density_for_volume_flow" },
            { Block + "PRIMARY_DEVICE_CODE", "primary_device_code" },
            { Block + "PRIMARY_DEVICE_DIAMETER", "primary_device_diameter" },
            { Block + "PRIMARY_DEVICE_REF_TEMPERATURE", "primary_device_ref_temperature" },
            { Block + "PIPE_DIAMETER", "pipe_diameter" },
            { Block + "PIPE_REF_TEMPERATURE", "pipe_ref_temperature" },
        };

        /// <summary>
        /// Row indices into Names for NameOf; each value must match the position of its row, e.g.
        /// PipeRefTemperature = 16 is the last of the 17 rows.
        /// </summary>
        private const int FlowCalculationMode = 0, FluidTypeCode = 1, ConfigSoftRev = 2, ConfigDate = 3, ConfigWho = 4,
            StaticPressureUnit = 5, TemperatureUnit = 6, FixedFlowValue = 7, RefStaticPressure = 8, RefTemperature = 9,
            TempK1ForLiquid = 10, BaseDensity = 11, PrimaryDeviceCode = 12, PrimaryDeviceDiameter = 13,
            PrimaryDeviceRefTemperature = 14, PipeDiameter = 15, PipeRefTemperature = 16;

        /// <summary>
        /// The one state shared by all pages; Initialize and RestoreState replace it as a whole,
        /// and the Set methods replace its parts with the objects the pages pass in.
        /// </summary>
        private FcwCalculationsState state;
        /// <summary>
        /// Set only by InitializeUnits; only the exact text "FF" selects FF names and fields, any
        /// other value, null included, selects HART.
        /// </summary>
        private string busID;
        private int cultureID;
        /// <summary>
        /// User level read from DDC__FDTUserLevel; kept as it was when the host does not return it.
        /// </summary>
        private int userLevel;

        public FcwCalculations()
        {
            // Builds the default state at once, so every Get method has an object to return even
            // before the device has been read. Initialize is virtual, so an override runs here,
            // before the body of a derived constructor.
            this.Initialize();
        }

        /// <summary>
        /// Gets the state the pages set up.
        /// </summary>
        public FcwCalculationsState State
        {
            // Returns the live state object, so changes made through it are changes to the
            // calculation itself.
            get { return this.state; }
        }

        public virtual void Initialize()
        {
            // Replaces the whole state; objects handed out earlier by the Get methods no longer
            // belong to it after this.
            this.state = FcwCalculationsState.CreateDefault();
        }

        /// <summary>
        /// Name of a parameter on the bus the wizard runs on: the flow transducer block names on
        /// FF, else the HART names.
        /// </summary>
        public string NameOf(int parameter)
        {
            // Column 0 holds FF names, column 1 HART names; an index outside 0..16 throws
            // IndexOutOfRangeException.
            return Names[parameter, this.busID == "FF" ? 0 : 1];
        }

        #region Device parameters

        /// <summary>
        /// Returns 18 parameters in a fixed order: the 17 rows of Names, then fcwdata. The
        /// conditional operator evaluates only the chosen branch, so with isRead true no value is
        /// built and WriteBinaryFile is not called.
        /// </summary>
        public IList<Parameter> GetOfflineParameters(bool isRead)
        {
            SetupModeInformation setup = this.state.SetupMode;
            PrimaryElementSetupInformation element = this.state.PrimaryElement;
            bool ff = this.busID == "FF";
            List<Parameter> parameters = new List<Parameter>();

            // Integer codes go as IntValue and measurements as FloatValue, matching the parameter
            // types the device expects.
            parameters.Add(new Parameter(NameOf(FlowCalculationMode), isRead ? null : new IntValue(this.state.ModeSelection.Xmtr_SimpleFlowCalcMode)));
            parameters.Add(new Parameter(NameOf(FluidTypeCode), isRead ? null : new IntValue(setup.Xmtr_FluidTypeCode)));
            // Null strings are sent as empty text, so a device string is never written as a
            // missing value.
            parameters.Add(new Parameter(NameOf(ConfigSoftRev), isRead ? null : new StringValue(setup.Xmtr_CONFIG_SOFT_REV ?? string.Empty)));
            parameters.Add(new Parameter(NameOf(ConfigDate), isRead ? null : new StringValue(setup.Xmtr_CONFIG_DATE ?? string.Empty)));
            parameters.Add(new Parameter(NameOf(ConfigWho), isRead ? null : new StringValue(setup.Xmtr_CONFIG_WHO ?? string.Empty)));
            // FF and HART keep their unit codes in different fields of the setup page; the bus
            // picks which one is written.
            parameters.Add(new Parameter(NameOf(StaticPressureUnit), isRead ? null : new IntValue(ff ? setup.XmtrFF_FtbStaticPressUnit : setup.Xmtr_SimpleStaticPressUnit)));
            parameters.Add(new Parameter(NameOf(TemperatureUnit), isRead ? null : new IntValue(ff ? setup.XmtrFF_FtbTempUnitCode : setup.Xmtr_SimpleTempUnit)));
            // The cast to float keeps about 7 significant digits: 101325.123 is written as
            // 101325.125.
            parameters.Add(new Parameter(NameOf(FixedFlowValue), isRead ? null : new FloatValue((float)setup.Xmtr_SimpleFlowCalcFixedVar)));
            parameters.Add(new Parameter(NameOf(RefStaticPressure), isRead ? null : new FloatValue((float)setup.Xmtr_SimpleRefStaticPress)));
            parameters.Add(new Parameter(NameOf(RefTemperature), isRead ? null : new FloatValue((float)setup.Xmtr_SimpleRefTemp)));
            parameters.Add(new Parameter(NameOf(TempK1ForLiquid), isRead ? null : new FloatValue((float)setup.Xmtr_SimpleTempK1ForLqdVar)));
            parameters.Add(new Parameter(NameOf(BaseDensity), isRead ? null : new FloatValue((float)setup.Xmtr_SimpleDensityBase)));
            parameters.Add(new Parameter(NameOf(PrimaryDeviceCode), isRead ? null : new IntValue(element.UI_PEPrimaryDeviceCode)));
            parameters.Add(new Parameter(NameOf(PrimaryDeviceDiameter), isRead ? null : new FloatValue((float)element.UI_PEDiameterStandard)));
            parameters.Add(new Parameter(NameOf(PrimaryDeviceRefTemperature), isRead ? null : new FloatValue((float)element.UI_PETempStandard)));
            parameters.Add(new Parameter(NameOf(PipeDiameter), isRead ? null : new FloatValue((float)element.UI_PEPipeDiameterStandard)));
            parameters.Add(new Parameter(NameOf(PipeRefTemperature), isRead ? null : new FloatValue((float)element.UI_PEPipeTempStandard)));
            // The wizard state goes last so the device dataset holds the page data matching the
            // block values written with it.
            parameters.Add(new Parameter(FcwDataParameter, isRead ? null : new ByteArrayValue(this.WriteBinaryFile())));

            return parameters;
        }

        /// <summary>
        /// Takes the static pressure and temperature unit enumerations, the tag, user name and
        /// user level the host returned (HART or FF names).
        /// </summary>
        public void InitializeUnits(Dictionary<string, ParameterDataValue> parameters, string busID, int cultureID)
        {
            // The bus is taken before anything else because NameOf and the FF checks of the other
            // methods depend on it.
            this.busID = busID;
            this.cultureID = cultureID;
            SetupModeInformation setup = this.state.SetupMode;
            setup.BusID = busID;
            // The unit enumerations are looked up under these keys on either bus; EntriesOf gives
            // an empty list when one is missing.
            setup.StaticPressureUnits = EntriesOf(parameters, "static_pressure_units");
            setup.TemperatureUnits = EntriesOf(parameters, "et_units");

            // The tag comes from PD_TAG on FF and tag on HART; the tag held so far stays when
            // neither is returned.
            this.state.Tag = TextOf(parameters, busID == "FF" ? "PD_TAG" : "tag", this.state.Tag);
            // On FF the block's CONFIG_WHO is taken first, falling back to DDC__FDTUserName; on
            // HART both lookups use DDC__FDTUserName, so only that and the current name count.
            setup.Mgt_UserName = TextOf(parameters, busID == "FF" ? Block + "CONFIG_WHO" : "DDC__FDTUserName", TextOf(parameters, "DDC__FDTUserName", setup.Mgt_UserName));
            // The cast truncates, so a level returned as 2.9 becomes 2.
            this.userLevel = (int)NumberOf(parameters, "DDC__FDTUserLevel", this.userLevel);
        }

        /// <summary>
        /// Takes the values read from the device. A saved wizard state (fcwdata) is opened first;
        /// the block parameters read then stand over it.
        /// </summary>
        public ModeSelectionInformation InitializeFcwCalculations(Dictionary<string, ParameterDataValue> parameters)
        {
            ParameterDataValue data;
            // The saved state is opened only when fcwdata is present, is a byte array and
            // deserializes; it is deserialized once to validate and again to open.
            if (parameters != null && parameters.TryGetValue(FcwDataParameter, out data) && data != null && data.Value is byte[] &&
                this.ValidateBinaryFile((byte[])data.Value).ReturnValue == 0)
            {
                // OpenBinaryFile swaps in a new state object, so setup and element below must be
                // fetched after it; read earlier, the block values would go into the discarded
                // state.
                this.OpenBinaryFile((byte[])data.Value);
            }

            SetupModeInformation setup = this.state.SetupMode;
            PrimaryElementSetupInformation element = this.state.PrimaryElement;
            // Relies on InitializeUnits having been called first to set the bus.
            bool ff = this.busID == "FF";
            // NumberOf keeps the current value for a missing parameter, so anything not read keeps
            // what fcwdata or the defaults gave; an enumeration entry gives its Index.
            this.state.ModeSelection.Xmtr_SimpleFlowCalcMode = (int)NumberOf(parameters, NameOf(FlowCalculationMode), this.state.ModeSelection.Xmtr_SimpleFlowCalcMode);
            setup.Xmtr_FluidTypeCode = (int)NumberOf(parameters, NameOf(FluidTypeCode), setup.Xmtr_FluidTypeCode);
            // The simple fluid type code mirrors the device's fluid type code.
            setup.Xmtr_SimpleFluidTypeCode = setup.Xmtr_FluidTypeCode;
            setup.Xmtr_CONFIG_SOFT_REV = TextOf(parameters, NameOf(ConfigSoftRev), setup.Xmtr_CONFIG_SOFT_REV);
            setup.Xmtr_CONFIG_DATE = TextOf(parameters, NameOf(ConfigDate), setup.Xmtr_CONFIG_DATE);
            setup.Xmtr_CONFIG_WHO = TextOf(parameters, NameOf(ConfigWho), setup.Xmtr_CONFIG_WHO);
            if (ff)
            {
                setup.XmtrFF_FtbStaticPressUnit = (int)NumberOf(parameters, NameOf(StaticPressureUnit), setup.XmtrFF_FtbStaticPressUnit);
                setup.XmtrFF_FtbTempUnitCode = (int)NumberOf(parameters, NameOf(TemperatureUnit), setup.XmtrFF_FtbTempUnitCode);
            }
            else
            {
                setup.Xmtr_SimpleStaticPressUnit = (int)NumberOf(parameters, NameOf(StaticPressureUnit), setup.Xmtr_SimpleStaticPressUnit);
                setup.Xmtr_SimpleTempUnit = (int)NumberOf(parameters, NameOf(TemperatureUnit), setup.Xmtr_SimpleTempUnit);
            }

            setup.Xmtr_SimpleFlowCalcFixedVar = NumberOf(parameters, NameOf(FixedFlowValue), setup.Xmtr_SimpleFlowCalcFixedVar);
            setup.Xmtr_SimpleRefStaticPress = NumberOf(parameters, NameOf(RefStaticPressure), setup.Xmtr_SimpleRefStaticPress);
            setup.Xmtr_SimpleRefTemp = NumberOf(parameters, NameOf(RefTemperature), setup.Xmtr_SimpleRefTemp);
            setup.Xmtr_SimpleTempK1ForLqdVar = NumberOf(parameters, NameOf(TempK1ForLiquid), setup.Xmtr_SimpleTempK1ForLqdVar);
            setup.Xmtr_SimpleDensityBase = NumberOf(parameters, NameOf(BaseDensity), setup.Xmtr_SimpleDensityBase);
            element.UI_PEPrimaryDeviceCode = (int)NumberOf(parameters, NameOf(PrimaryDeviceCode), element.UI_PEPrimaryDeviceCode);
            element.UI_PEDiameterStandard = NumberOf(parameters, NameOf(PrimaryDeviceDiameter), element.UI_PEDiameterStandard);
            element.UI_PETempStandard = NumberOf(parameters, NameOf(PrimaryDeviceRefTemperature), element.UI_PETempStandard);
            element.UI_PEPipeDiameterStandard = NumberOf(parameters, NameOf(PipeDiameter), element.UI_PEPipeDiameterStandard);
            element.UI_PEPipeTempStandard = NumberOf(parameters, NameOf(PipeRefTemperature), element.UI_PEPipeTempStandard);
            // The management fields take the device's revision and date, so the report shows what
            // the device holds.
            setup.Mgt_CfgSoftRev = setup.Xmtr_CONFIG_SOFT_REV;
            setup.Mgt_ConfDate = setup.Xmtr_CONFIG_DATE;

            // Returns the live mode selection object, not a copy.
            return this.GetModeSelectionInfo();
        }

        #endregion

        #region Mode selection, setup mode, primary element

        public ModeSelectionInformation GetModeSelectionInfo()
        {
            return this.state.ModeSelection;
        }

        public virtual void SetModeSelectionInfo(ModeSelectionInformation modeSelectionInfo)
        {
            // Stores the page's own object; later reads return that same instance.
            this.state.ModeSelection = modeSelectionInfo;
        }

        public SetupModeInformation GetSetupModeInfo()
        {
            // The bus is refreshed on every read because the stored object may be one a page or a
            // file put in, carrying another bus.
            this.state.SetupMode.BusID = this.busID;
            return this.state.SetupMode;
        }

        public void SetSetupModeInfo(SetupModeInformation setupModeInfo)
        {
            // The unit lists come from the device, not from the page.
            setupModeInfo.StaticPressureUnits = setupModeInfo.StaticPressureUnits ?? this.state.SetupMode.StaticPressureUnits;
            // A page that returns null unit lists keeps the device's lists; an empty list from the
            // page is kept as empty.
            setupModeInfo.TemperatureUnits = setupModeInfo.TemperatureUnits ?? this.state.SetupMode.TemperatureUnits;
            this.state.SetupMode = setupModeInfo;
        }

        public PrimaryElementSetupInformation GetPrimaryElementSetupInfo()
        {
            return this.state.PrimaryElement;
        }

        public virtual void SetPrimaryElementInfo(PrimaryElementSetupInformation primaryElementInfo)
        {
            this.state.PrimaryElement = primaryElementInfo;
        }

        /// <summary>
        /// Gives the element the device code of the primary device of that name: the one already
        /// set up, or one whose name the element itself carries. errorCode is 0 when found, else
        /// 1 and the element is returned as given.
        /// </summary>
        public PrimaryElementSetupInformation GetPrimaryDeviceCode(PrimaryElementSetupInformation primaryElementInfo, string primaryDeviceName, ref int errorCode)
        {
            // With current name A and code 3, a call for A copies code 3 and name A into the given
            // element; a call for B with an element named B returns it unchanged with errorCode 0;
            // anything else gives errorCode 1.
            PrimaryElementSetupInformation current = this.state.PrimaryElement;
            errorCode = 1;
            // Names are compared with ==, so the match is exact and case-sensitive.
            if (current != null && primaryDeviceName != null && primaryDeviceName == current.UI_PEName)
            {
                errorCode = 0;
                if (primaryElementInfo != null)
                {
                    primaryElementInfo.UI_PEPrimaryDeviceCode = current.UI_PEPrimaryDeviceCode;
                    primaryElementInfo.UI_PEName = primaryDeviceName;
                }
            }
            else if (primaryElementInfo != null && primaryDeviceName != null && primaryDeviceName == primaryElementInfo.UI_PEName)
            {
                errorCode = 0;
            }

            return primaryElementInfo;
        }

        #endregion

        #region Fluid setup

        public FluidSetupInformation GetFluidSetupInfo()
        {
            return this.state.FluidSetup;
        }

        /// <summary>
        /// Stores the fluid page. DIPPR lists not given keep the ones set before.
        /// </summary>
        public void SetFluidSetupInfo(FluidSetupInformation fluidSetupInfo)
        {
            // Only null lists fall back; an empty list from the page replaces the stored one.
            fluidSetupInfo.GasDipprList = fluidSetupInfo.GasDipprList ?? this.state.FluidSetup.GasDipprList;
            fluidSetupInfo.LiquidDipprList = fluidSetupInfo.LiquidDipprList ?? this.state.FluidSetup.LiquidDipprList;
            this.state.FluidSetup = fluidSetupInfo;
            // The physical property page follows the fluid page's type and category so the tables
            // and GetXmtrParam treat the fluid as the page set it.
            this.state.PhysicalProperty.UI_FluidType = fluidSetupInfo.UI_FluidType;
            this.state.PhysicalProperty.UI_FluidCat = fluidSetupInfo.UI_FluidCat;
        }

        public void InitializeGasCustom(FluidSetupInformation fluidSetupInfo)
        {
            this.SetFluidSetupInfo(fluidSetupInfo);
            // Set after SetFluidSetupInfo so it overrides whatever type the page sent; 2 is what
            // the code treats as a gas, 1 as a liquid.
            this.state.FluidSetup.UI_FluidType = 2;
            this.state.PhysicalProperty.UI_FluidType = 2;
        }

        public void InitializeLiquidCustom(FluidSetupInformation fluidSetupInfo)
        {
            this.SetFluidSetupInfo(fluidSetupInfo);
            this.state.FluidSetup.UI_FluidType = 1;
            this.state.PhysicalProperty.UI_FluidType = 1;
        }

        /// <summary>
        /// Unlike the other fluid setters, this one accepts null and still rebuilds the tables from
        /// the stored range.
        /// </summary>
        public void InitializeDensityandViscosityForCustom(FluidSetupInformation fluidSetupInfo)
        {
            if (fluidSetupInfo != null)
            {
                this.state.PhysicalProperty.UI_FluidType = fluidSetupInfo.UI_FluidType;
                this.state.PhysicalProperty.UI_FluidCat = fluidSetupInfo.UI_FluidCat;
            }

            // The tables are rebuilt from the operating range already stored, not from anything in
            // fluidSetupInfo.
            this.FillPhysicalPropertyTables();
        }

        /// <summary>
        /// The isentropic exponent is not known until the user gives it; the reference density
        /// is the one of a known molar mass at the reference conditions (ideal gas), else not
        /// known either.
        /// </summary>
        public void InitializeIsentropicValAndRefDensValue(FluidSetupInformation fluidSetupInfo)
        {
            PhysicalPropertySetupInformation physical = this.state.PhysicalProperty;
            // NoValue marks the exponent as not known.
            physical.UI_IsenExpValue = NoValue;
            double molarMass = this.MolarMass();
            // Methane, 16.043 g/mol, at 101325 Pa and 288.15 K gives 101325 x 16.043 / 1000 /
            // (8.314462618 x 288.15), about 0.6785 kg/m3; with no known molar mass the density is
            // NoValue.
            physical.UI_RefDensValueStandard = molarMass > 0 ? this.IdealGasDensity(molarMass, this.state.OperatingRange.UI_PressRefStandard, this.state.OperatingRange.UI_TempRefStandard) : NoValue;
            physical.UI_RefDensValue = physical.UI_RefDensValueStandard;
            physical.UI_RefDensUnit = 92;
        }

        /// <summary>
        /// Finds the DIPPR entry of that id in the liquid list, else in the gas list;
        /// chemicalPosition is its position in the list, -1 and ReturnValue -1 when it is in
        /// neither.
        /// </summary>
        public ResultInfo GetDipprChemPosition(int fluidNameMethodCode, ref int chemicalPosition)
        {
            // The liquid list is searched first, so an id in both lists gives its liquid position;
            // the position alone does not tell which list it is in.
            chemicalPosition = IndexOf(this.state.FluidSetup.LiquidDipprList, d => d.DipprID == fluidNameMethodCode);
            if (chemicalPosition < 0)
            {
                chemicalPosition = IndexOf(this.state.FluidSetup.GasDipprList, d => d.DipprID == fluidNameMethodCode);
            }

            return chemicalPosition >= 0
                ? new ResultInfo() { ReturnValue = SuccessCode.FCW_SUCCESS, ErrorInfo = string.Empty }
                : new ResultInfo() { ReturnValue = -1, ErrorInfo = "No DIPPR data for method code " + fluidNameMethodCode.ToString(CultureInfo.InvariantCulture) + "." };
        }

        /// <summary>
        /// Selects the DIPPR fluid of that name: fluidNameMethodCode is its id, 0 when there is
        /// none of that name.
        /// </summary>
        public void SetFluidNameMethodCode(string fluidName, ref int fluidNameMethodCode)
        {
            // FindDippr also searches the liquid list first and matches the name exactly.
            Dippr dippr = this.FindDippr(fluidName);
            // When no fluid has that name the code is 0 and the state is left as it was.
            fluidNameMethodCode = dippr != null ? dippr.DipprID : 0;
            if (dippr != null)
            {
                this.state.FluidSetup.UI_FluidName = dippr.DipprName;
                this.state.FluidSetup.UI_FluidNameMethodCode = dippr.DipprID;
                // The DIPPR entry stored on the range is the one CalcUiPhysical checks the
                // temperature range against.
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
            // The property name is copied to the fluid page, from which the AGA, range and
            // physical property reads take it.
            this.state.NaturalGas = naturalGasSetupInfo;
            this.state.FluidSetup.Gbl_PhysicalPropertyName = naturalGasSetupInfo.Gbl_PhysicalPropertyName;
        }

        public NaturalGasSetupAgaInformation GetNaturalGasSetupAga()
        {
            NaturalGasSetupAgaInformation aga = this.state.NaturalGasAga;
            // Pads the stored list itself to 21 zeros, so the page always sees every component; a
            // longer list is kept whole.
            while (aga.Y21.Count < Aga8.ComponentCount)
            {
                aga.Y21.Add(0);
            }

            aga.Gbl_Aga8DetailMethodName = this.state.FluidSetup.Gbl_Aga8DetailMethodName;
            aga.Gbl_PhysicalPropertyName = this.state.FluidSetup.Gbl_PhysicalPropertyName;
            return aga;
        }

        /// <summary>
        /// Stores the 21 AGA8 mole fractions. When they do not add up to 1 within 1E-8 they are
        /// normalized; a negative fraction, or none positive, sets error 890 and keeps them as
        /// given.
        /// </summary>
        public void SetNaturalGasSetupAgaInfo(NaturalGasSetupAgaInformation naturalGasSetupAgaInfo)
        {
            // Clears earlier errors first, so an error left by another page does not stay once
            // valid fractions are given.
            this.InitializeErrorCodes();
            // A null list becomes empty, which has no positive fraction and so sets error 890.
            List<double> y = naturalGasSetupAgaInfo.Y21 ?? new List<double>();
            double total = y.Sum();
            // Fractions 0.9, 0.05 and 0.06 add to 1.01 and become about 0.8911, 0.0495 and 0.0594;
            // a sum within 1E-8 of 1 is left as given.
            if (y.Any(v => v < 0) || !y.Any(v => v > 0))
            {
                this.SetError(ErrorCode890, 1, "The mole fractions must not be negative and at least one must be positive.");
            }
            else if (Math.Abs(total - 1.0) > 1E-8)
            {
                // Divides in place, so the list inside the page's own object is changed too.
                for (int i = 0; i < y.Count; i++)
                {
                    y[i] = y[i] / total;
                }
            }

            // A list shorter than 21 leaves the component fields as they were but is still stored
            // below.
            if (y.Count >= Aga8.ComponentCount)
            {
                SetComponentMoles(naturalGasSetupAgaInfo, y);
            }

            this.state.NaturalGasAga = naturalGasSetupAgaInfo;
            this.state.NaturalGasAga.Y21 = y;
            // Near 1 after normalizing; after an error it is the sum as given.
            this.state.NaturalGasAga.UI_DtlTotalMole = y.Sum();
            // The molecular weight shown on the physical property page follows the composition
            // just stored.
            this.state.PhysicalProperty.UI_MolWeight = Aga8.MixtureMolarMass(y);
        }

        /// <summary>
        /// AGA8 gross method 1: CO2, H2 and CO as given, the nitrogen fraction the one that gives
        /// the relative density, the rest hydrocarbon (as methane).
        /// </summary>
        public void FillXAgaArrayGross1(NaturalGasSetupInformation naturalGasSetupInfo, double co2Mole, double h2Mole, double coMole)
        {
            this.state.NaturalGas = naturalGasSetupInfo;
            // Mole fraction and mass of the components given, which NitrogenFromRelativeDensity
            // takes out of the balance.
            double known = co2Mole + h2Mole + coMole;
            double knownMass = co2Mole * Aga8.MolarMass[Aga8.CarbonDioxide] + h2Mole * Aga8.MolarMass[Aga8.Hydrogen] + coMole * Aga8.MolarMass[Aga8.CarbonMonoxide];
            // Relative density 0.6 with CO2 0.01 alone gives knownMass 0.4401 and nitrogen
            // (17.3775 - 0.4401 - 15.8826) / 11.9705, about 0.0881, leaving about 0.9019 methane.
            this.FillXAga(co2Mole, h2Mole, coMole, Aga8.NitrogenFromRelativeDensity(naturalGasSetupInfo.UI_RgRelDens, known, knownMass));
        }

        /// <summary>
        /// AGA8 gross method 2: CO2, H2, CO and nitrogen as given, the rest hydrocarbon (as
        /// methane).
        /// </summary>
        public void FillXAgaArrayGross2(NaturalGasSetupInformation naturalGasSetupInfo, double co2Mole, double h2Mole, double coMole, double n2Mole)
        {
            // Here nitrogen is given, so no relative density enters the balance.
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
            double knownMass = co2Mole * Aga8.MolarMass[Aga8.CarbonDioxide] + h2Mole * Aga8.MolarMass[Aga8.Hydrogen];
            // CO has no input in this method, so it enters as 0 and counts neither in the known
            // fraction nor the known mass.
            this.FillXAga(co2Mole, h2Mole, 0, Aga8.NitrogenFromRelativeDensity(naturalGasSetupInfo.UI_RgRelDens, co2Mole + h2Mole, knownMass));
        }

        #endregion

        #region Operating range and physical properties

        public OperatingRangeInformation GetOperatingRangeInfo()
        {
            // Copies the fluid page's name, category and method fields into the live range on
            // every read, so the range page shows the fluid chosen last.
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
            // Ensures the page never gets a null DIPPR entry.
            range.DipprInfo = range.DipprInfo ?? new Dippr();
            return range;
        }

        public void FillGlobalVariableForGas(OperatingRangeInformation operatingRangeInfo)
        {
            // Stores the page's object; the tables are not touched until FillCustomGas,
            // FillCustomLiquid or CalcUiPhysical runs.
            this.state.OperatingRange = operatingRangeInfo;
            this.state.PhysicalProperty.UI_FluidType = 2;
        }

        public void FillGlobalVariableForLiquid(OperatingRangeInformation operatingRangeInfo)
        {
            this.state.OperatingRange = operatingRangeInfo;
            this.state.PhysicalProperty.UI_FluidType = 1;
        }

        public void FillCustomGas(OperatingRangeInformation operatingRangeInfo)
        {
            // Order matters: the tables read the range and the fluid type this call stores.
            this.FillGlobalVariableForGas(operatingRangeInfo);
            this.FillPhysicalPropertyTables();
        }

        public void FillCustomLiquid(OperatingRangeInformation operatingRangeInfo)
        {
            this.FillGlobalVariableForLiquid(operatingRangeInfo);
            this.FillPhysicalPropertyTables();
        }

        /// <summary>
        /// Takes the operating range of a DIPPR fluid, natural gas or steam and works out the
        /// physical property tables over it. A range that reaches outside the temperature range
        /// of the DIPPR data gives error 890, sub code 5 (a warning: the tables are still worked
        /// out); a minimum above its maximum gives error 890, sub code 1 and no tables. result
        /// stays 0: nothing is sent to the device here.
        /// </summary>
        public OperatingRangeInformation CalcUiPhysical(OperatingRangeInformation operatingRangeInfo, ref int result)
        {
            // Set first so every return leaves it at 0.
            result = 0;
            // Stored before the checks, so the error fields set below land in the page's own range
            // object, and a rejected range is kept as the page sent it.
            this.state.OperatingRange = operatingRangeInfo;
            this.InitializeErrorCodes();
            // Categories 1 and 3 make a liquid (type 1), any other category a gas (type 2).
            this.state.PhysicalProperty.UI_FluidType = IsLiquidCategory(this.state.FluidSetup.UI_FluidCat) ? 1 : 2;

            // T1 300 K with T2 280 K stops here with error 890, sub code 1; the tables keep what
            // they held before.
            if (operatingRangeInfo.UI_RangeT1Standard > operatingRangeInfo.UI_RangeT2Standard ||
                operatingRangeInfo.UI_RangeP1Standard > operatingRangeInfo.UI_RangeP2Standard)
            {
                this.SetError(ErrorCode890, 1, "The minimum of the operating range is above its maximum.");
                return operatingRangeInfo;
            }

            Dippr dippr = operatingRangeInfo.DipprInfo;
            // A DIPPR entry with no maximum, such as the empty one GetOperatingRangeInfo supplies,
            // skips the check.
            if (dippr != null && dippr.DipprTmax > 0 &&
                (operatingRangeInfo.UI_RangeT1Standard < dippr.DipprTmin || operatingRangeInfo.UI_RangeT2Standard > dippr.DipprTmax))
            {
                this.SetError(ErrorCode890, ErrorSubCodeOutOfDipprRange,
                    string.Format(CultureInfo.CurrentCulture, "The temperature range reaches outside the range of the physical property data ({0} K to {1} K).", dippr.DipprTmin, dippr.DipprTmax));
            }

            this.FillPhysicalPropertyTables();
            return operatingRangeInfo;
        }

        public void InitializeErrorCodes()
        {
            // The message is kept on the range only; the physical property object gets code and
            // sub code.
            this.state.OperatingRange.Gbl_ErrorCode = 0;
            this.state.OperatingRange.Gbl_ErrorSubCode = 0;
            this.state.OperatingRange.Gbl_ErrorMessage = string.Empty;
            this.state.PhysicalProperty.Gbl_ErrorCode = 0;
            this.state.PhysicalProperty.Gbl_ErrorSubCode = 0;
        }

        /// <summary>
        /// The temperature limits of the DIPPR data of a gas, in kelvin; left as given when the
        /// gas has none.
        /// </summary>
        public void GasTempRangeCheck(string fluidName, ref double criticalTemperature, ref double pseudoCriticalTemperature)
        {
            // Only the gas list is searched; a name not found leaves both outputs as the caller
            // passed them.
            Dippr dippr = Find(this.state.FluidSetup.GasDipprList, fluidName);
            if (dippr != null)
            {
                criticalTemperature = dippr.DipprTmin;
                pseudoCriticalTemperature = dippr.DipprTmax;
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

        public PhysicalPropertySetupInformation GetPhysicalPropertySetupInfo()
        {
            // Returns the live object after copying the fluid page's name, category and method
            // fields into it.
            PhysicalPropertySetupInformation physical = this.state.PhysicalProperty;
            FluidSetupInformation fluid = this.state.FluidSetup;
            physical.UI_FluidCat = fluid.UI_FluidCat;
            physical.UI_FluidName = fluid.UI_FluidName;
            physical.UI_FluidNameMethodCode = fluid.UI_FluidNameMethodCode;
            physical.Gbl_PhysicalPropertyName = fluid.Gbl_PhysicalPropertyName;
            physical.Gbl_PhysicalPropertyCategory = fluid.Gbl_PhysicalPropertyCategory;
            // Atmospheric pressure comes from the operating range page.
            physical.UI_AtmPressStandard = this.state.OperatingRange.UI_AtmPressStandard;
            return physical;
        }

        public void SetPhysicalPropertySetupInfo(PhysicalPropertySetupInformation physicalPropertySetupInfo)
        {
            this.state.PhysicalProperty = physicalPropertySetupInfo;
        }

        /// <summary>
        /// Works out the transmitter parameters from the density table (degC, Pa, kg/m3) and the
        /// reference conditions of the operating range. A liquid: rho = rhoRef (1 + K1 (t - tRef)
        /// + K2 (t - tRef)^2) by least squares gives the base density rhoRef and the temperature
        /// coefficient K1 (1/degC). A gas: the base density is the reference density and the
        /// deviation factor rhoRef (P / Pref) (Tref / T) / rho, averaged. A table whose
        /// temperatures (and, for a gas, pressures) span no range gives errorCode 1, sub code 8;
        /// no reference density errorCode 1; errorCode 0 on success.
        /// </summary>
        public PhysicalPropertySetupInformation GetXmtrParam(PhysicalPropertySetupInformation physicalPropertySetupInfo, ref int errorCode)
        {
            // Clears the outputs first, so a success reports 0 even after an earlier failure.
            errorCode = 0;
            PhysicalPropertySetupInformation info = physicalPropertySetupInfo;
            OperatingRangeInformation range = this.state.OperatingRange;
            SetupModeInformation setup = this.state.SetupMode;
            info.Gbl_ErrorCode = 0;
            info.Gbl_ErrorSubCode = 0;
            // Any type other than 1 is taken as a gas, matching FillPhysicalPropertyTables.
            bool liquid = info.UI_FluidType == 1;

            // Rows the divisions declare: 3 for a liquid, 2 x 3 = 6 for a gas.
            int count = liquid ? info.Mgt_LqdDensTempDiv : info.Mgt_GasDensPressDiv * info.Mgt_GasDensTempDiv;
            // Capped by the shortest list used, so a gas density list of 4 entries limits the rows
            // read to 4 even when 6 are declared.
            count = Math.Min(count, Math.Min(Count(info.UI_DensStandard), Math.Min(Count(info.UI_DensTempStandard), liquid ? int.MaxValue : Count(info.UI_DensAbsPressStandard))));
            // Fewer than 2 rows, or a table where the temperatures (and for a gas the pressures)
            // among the rows read span nothing, gives sub code 8.
            if (count < 2 || Span(info.UI_DensTempStandard, count) <= 0 || (!liquid && Span(info.UI_DensAbsPressStandard, count) <= 0))
            {
                return XmtrError(info, RangeTooNarrowSubCode, ref errorCode);
            }

            // The table holds degC, so the reference temperature is turned from kelvin to degC
            // before differences are taken.
            double referenceTemperature = TemperatureConversion.ConvertKelvinToCelcius(range.UI_TempRefStandard);
            if (liquid)
            {
                // Fits density against t - tRef. A table that a quadratic fits exactly, 998, 992
                // and 983 kg/m3 at 20, 40 and 60 degC with tRef 20, gives c0 = 998 and c1 =
                // -0.225.
                double[] c = FitQuadratic(info.UI_DensTempStandard.Take(count).Select(t => t - referenceTemperature).ToArray(), info.UI_DensStandard.Take(count).ToArray());
                // No fit, or a base density not above 0, gives errorCode 1 with sub code 0.
                if (c == null || c[0] <= 0)
                {
                    return XmtrError(info, 0, ref errorCode);
                }

                info.UI_RefDensValueStandard = c[0];
                setup.Xmtr_SimpleDensityBase = c[0];
                // K1 = c1 / c0; with the numbers above -0.225 / 998, about -0.000225 per degC. The
                // quadratic term is not written to the device.
                setup.Xmtr_SimpleTempK1ForLqdVar = c[1] / c[0];
            }
            else
            {
                // The gas formula divides by the reference pressure and scales by the reference
                // temperature, so all three must be positive.
                double referenceDensity = info.UI_RefDensValueStandard;
                if (referenceDensity <= 0 || range.UI_PressRefStandard <= 0 || range.UI_TempRefStandard <= 0)
                {
                    return XmtrError(info, 0, ref errorCode);
                }

                double sum = 0;
                for (int i = 0; i < count; i++)
                {
                    // Row example: rhoRef 0.6785, P = 2 Pref, T = Tref and a table density of 1.40
                    // give 0.6785 x 2 x 1 / 1.40, about 0.969. A table built from an ideal gas
                    // gives about 1 in every row.
                    sum += referenceDensity * (info.UI_DensAbsPressStandard[i] / range.UI_PressRefStandard) *
                        (range.UI_TempRefStandard / TemperatureConversion.ConvertCelciusToKelvin(info.UI_DensTempStandard[i])) / info.UI_DensStandard[i];
                }

                setup.Xmtr_SimpleDensityBase = referenceDensity;
                // The average goes into the state rather than the setup page and appears as
                // GasDeviation in the report.
                this.state.XmtrGasDeviation = sum / count;
            }

            // Set only when the parameters were worked out, since every error returns before this.
            setup.Xmtr_FluidTypeCode = liquid ? 1 : 2;
            return info;
        }

        /// <summary>
        /// Molecular weight in g/mol: of the AGA8 composition of a natural gas, of water for
        /// steam, else the one the user gave; NoValue when none is known. From it the reference
        /// density of a gas (ideal gas at the reference conditions) when that is not known.
        /// </summary>
        public PhysicalPropertySetupInformation CalculateMolecularWeight(ref double molecularWeight)
        {
            // A molar mass of 0 or less is reported as NoValue rather than 0.
            molecularWeight = this.MolarMass();
            if (molecularWeight <= 0)
            {
                molecularWeight = NoValue;
            }

            // Goes through GetPhysicalPropertySetupInfo so the fluid fields are refreshed before
            // the weight is stored.
            PhysicalPropertySetupInformation physical = this.GetPhysicalPropertySetupInfo();
            physical.UI_MolWeight = molecularWeight;
            // Only a gas without a positive reference density gets the ideal-gas one here; a
            // density already known is left, unlike FillPhysicalPropertyTables, which replaces it
            // whenever a molar mass is known.
            if (molecularWeight > 0 && physical.UI_FluidType == 2 && physical.UI_RefDensValueStandard <= 0)
            {
                physical.UI_RefDensValueStandard = this.IdealGasDensity(molecularWeight, this.state.OperatingRange.UI_PressRefStandard, this.state.OperatingRange.UI_TempRefStandard);
                physical.UI_RefDensValue = physical.UI_RefDensValueStandard;
            }

            return physical;
        }

        #endregion

        #region Files

        /// <summary>
        /// Writes the report (tag, the pages, the transmitter parameters and the tables) to a
        /// .csv file and returns its path.
        /// </summary>
        public string SaveReport(string filePath, CultureInfo cultureInfo)
        {
            CheckCsvPath(filePath);
            // Without a culture the report follows the current culture.
            CultureInfo culture = cultureInfo ?? CultureInfo.CurrentCulture;
            StringBuilder report = new StringBuilder();
            // The report runs tag, then the page values, then the transmitter parameters, then the
            // tables.
            report.AppendLine(Line(culture, "Tag", this.state.Tag));
            report.Append(this.BuildUiCsv(culture));
            report.Append(this.BuildXmtrCsv(culture));
            report.Append(this.BuildCalcCsv(culture));
            WriteCsv(filePath, report.ToString());
            return filePath;
        }

        public virtual byte[] WriteBinaryFile()
        {
            // Serializes a copy in which the primary element is reduced to its base type.
            return WriteObject(this.StateToSave());
        }

        public string ExportCalc()
        {
            // The exports format with the invariant culture, so their numbers do not depend on the
            // user's culture as the report's do.
            return this.BuildCalcCsv(CultureInfo.InvariantCulture);
        }

        public string ExportUI()
        {
            return this.BuildUiCsv(CultureInfo.InvariantCulture);
        }

        public string ExportXmtr()
        {
            return this.BuildXmtrCsv(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Only deserializes to check; the state is not changed.
        /// </summary>
        public ResultInfo ValidateBinaryFile(byte[] data)
        {
            FcwCalculationsState read;
            return Deserialize(data, out read);
        }

        public ResultInfo OpenBinaryFile(byte[] data)
        {
            FcwCalculationsState read;
            ResultInfo result = Deserialize(data, out read);
            // The state is replaced only when the file deserializes; on failure the current state
            // stays.
            if (result.ReturnValue == 0)
            {
                this.RestoreState(read);
            }

            return result;
        }

        #endregion

        #region Helpers

        /// <summary>
        /// The state as it is saved: the primary element as its base page (a derived page is
        /// saved by FcwCalculations2 on its own).
        /// </summary>
        protected FcwCalculationsState StateToSave()
        {
            // The base element is put into the copy, so the live element keeps its derived type.
            FcwCalculationsState copy = this.state.Copy();
            copy.PrimaryElement = BasePrimaryElement(this.state.PrimaryElement);
            return copy;
        }

        /// <summary>
        /// Takes a state read from a file; the device unit lists and bus stay those of the device
        /// connected now.
        /// </summary>
        protected virtual void RestoreState(FcwCalculationsState read)
        {
            // Unit lists and bus belong to the device connected now, so they are carried over into
            // the state read.
            SetupModeInformation current = this.state.SetupMode;
            read.SetupMode.StaticPressureUnits = current.StaticPressureUnits;
            read.SetupMode.TemperatureUnits = current.TemperatureUnits;
            read.SetupMode.BusID = current.BusID;
            // A file without a DIPPR entry still gets an empty one, as GetOperatingRangeInfo
            // expects.
            read.OperatingRange.DipprInfo = read.OperatingRange.DipprInfo ?? new Dippr();
            this.state = read;
        }

        protected static ResultInfo Deserialize<T>(byte[] data, out T read) where T : class
        {
            // ReadObject gives null on success and the error text otherwise; this maps them to
            // ReturnValue 0 or -1.
            string error = ReadObject(data, out read);
            return new ResultInfo() { ReturnValue = error == null ? 0 : -1, ErrorInfo = error ?? string.Empty };
        }

        protected static PrimaryElementSetupInformation BasePrimaryElement(PrimaryElementSetupInformation element)
        {
            // Null, or an element already of the base type, is returned as the same instance
            // without copying.
            if (element == null || element.GetType() == typeof(PrimaryElementSetupInformation))
            {
                return element;
            }

            PrimaryElementSetupInformation copy = new PrimaryElementSetupInformation();
            // Copies each public property of the base type by reflection; reference values such as
            // lists are shared with the source, not duplicated.
            foreach (var property in typeof(PrimaryElementSetupInformation).GetProperties())
            {
                property.SetValue(copy, property.GetValue(element, null), null);
            }

            return copy;
        }

        private static bool IsLiquidCategory(int category)
        {
            // Categories 1 and 3 are the liquid ones; CalcUiPhysical uses this to choose the fluid
            // type.
            return category == 1 || category == 3;
        }

        /// <summary>
        /// Molar mass in g/mol of the fluid set up: the AGA8 mixture for natural gas, water for
        /// steam, else the molecular weight given; 0 when none is known.
        /// </summary>
        private double MolarMass()
        {
            // Category 4 takes the AGA8 mixture and category 5 water; other categories use the
            // molecular weight the user gave.
            int category = this.state.FluidSetup.UI_FluidCat;
            if (category == 4)
            {
                return Aga8.MixtureMolarMass(this.state.NaturalGasAga.Y21);
            }

            if (category == 5)
            {
                return MolarMassWater;
            }

            // A non-positive weight, NoValue included, counts as not known and gives 0.
            return this.state.PhysicalProperty.UI_MolWeight > 0 ? this.state.PhysicalProperty.UI_MolWeight : 0;
        }

        /// <summary>
        /// Ideal gas density in kg/m3 of molar mass M (g/mol) at P (Pa) and T (K): P M / (R T).
        /// </summary>
        private double IdealGasDensity(double molarMass, double pressure, double temperature)
        {
            // The division by 1000 turns g/mol into kg/mol so the result is in kg/m3; a
            // temperature of 0 or below gives 0.
            return temperature > 0 ? pressure * molarMass / 1000.0 / (GasConstant * temperature) : 0;
        }

        /// <summary>
        /// Fills the density and viscosity tables over the operating range, temperatures in
        /// degC, pressures in Pa, densities in kg/m3: a gas at 2 pressures by 3 temperatures
        /// (pressure running fastest), from its molar mass (ideal gas) or, a custom gas, from the
        /// reference density by rho = rhoRef (P / Pref) (Tref / T); a liquid at 3 temperatures at
        /// its reference density for the user to give. Viscosities start at 0 for the user to give.
        /// </summary>
        private void FillPhysicalPropertyTables()
        {
            PhysicalPropertySetupInformation physical = this.state.PhysicalProperty;
            OperatingRangeInformation range = this.state.OperatingRange;
            // Only type 1 is a liquid, so an unset type 0 builds a gas table.
            bool isGas = physical.UI_FluidType != 1;
            double molarMass = this.MolarMass();
            // With a known molar mass the reference density is always replaced by the ideal-gas
            // value at the reference conditions.
            if (isGas && molarMass > 0)
            {
                physical.UI_RefDensValueStandard = this.IdealGasDensity(molarMass, range.UI_PressRefStandard, range.UI_TempRefStandard);
                physical.UI_RefDensValue = physical.UI_RefDensValueStandard;
                physical.UI_MolWeight = molarMass;
            }

            // A negative or NoValue reference density enters the tables as 0.
            double referenceDensity = physical.UI_RefDensValueStandard > 0 ? physical.UI_RefDensValueStandard : 0;
            // The range temperatures are in kelvin here; they are turned into degC only when
            // stored.
            double[] temperatures = Steps(range.UI_RangeT1Standard, range.UI_RangeT2Standard, isGas ? GasDensityTemperatureDivisions : LiquidDensityTemperatureDivisions);
            // A liquid is tabled at one pressure, the top of the range.
            double[] pressures = isGas ? Steps(range.UI_RangeP1Standard, range.UI_RangeP2Standard, GasDensityPressureDivisions) : new[] { range.UI_RangeP2Standard };

            // New lists each time, so lists a page got earlier are not changed by the rebuild.
            physical.UI_DensTempStandard = new List<double>();
            physical.UI_DensAbsPressStandard = new List<double>();
            physical.UI_DensStandard = new List<double>();
            // Temperature is the outer loop, so rows run (T1, P1), (T1, P2), (T2, P1) and so on,
            // the order GetXmtrParam reads them in.
            foreach (double t in temperatures)
            {
                foreach (double p in pressures)
                {
                    double density = referenceDensity;
                    if (isGas && molarMass > 0)
                    {
                        density = this.IdealGasDensity(molarMass, p, t);
                    }
                    else if (isGas)
                    {
                        // A custom gas scales its reference density: rhoRef 1.2 at P = 2 Pref and
                        // T = Tref gives 2.4; both temperatures are in kelvin here.
                        density = (range.UI_PressRefStandard > 0 && t > 0) ? referenceDensity * (p / range.UI_PressRefStandard) * (range.UI_TempRefStandard / t) : 0;
                    }

                    // Stored in degC, as GetXmtrParam and the report expect.
                    physical.UI_DensTempStandard.Add(TemperatureConversion.ConvertKelvinToCelcius(t));
                    physical.UI_DensAbsPressStandard.Add(p);
                    physical.UI_DensStandard.Add(density);
                }
            }

            // Display copies: temperatures and densities as in the standard lists, pressures in
            // kPa.
            physical.UI_DensTemp = new List<double>(physical.UI_DensTempStandard);
            physical.UI_DensAbsPress = physical.UI_DensAbsPressStandard.Select(PressureConversion.ConvertPascalToKpa).ToList();
            physical.UI_Dens = new List<double>(physical.UI_DensStandard);
            // The division counts of the other fluid type are set to 0, so GetXmtrParam reads the
            // counts of this table only.
            physical.Mgt_GasDensPressDiv = isGas ? pressures.Length : 0;
            physical.Mgt_GasDensTempDiv = isGas ? temperatures.Length : 0;
            physical.Mgt_LqdDensTempDiv = isGas ? 0 : temperatures.Length;

            List<double> viscosityTemperatures = Steps(range.UI_RangeT1Standard, range.UI_RangeT2Standard, ViscosityTemperatureDivisions).Select(TemperatureConversion.ConvertKelvinToCelcius).ToList();
            physical.UI_ViscTempStandard = viscosityTemperatures;
            physical.UI_ViscTemp = new List<double>(viscosityTemperatures);
            // Viscosities start at 0 for the user to give, one per viscosity temperature.
            physical.UI_ViscStandard = new List<double>(new double[viscosityTemperatures.Count]);
            physical.UI_Visc = new List<double>(new double[viscosityTemperatures.Count]);
            physical.Mgt_GasVisTempDiv = viscosityTemperatures.Count;
            physical.Mgt_LqdVisTempDiv = viscosityTemperatures.Count;
            physical.UI_RangeTUnit = range.UI_RangeTUnit;
            physical.UI_RangePUnit = range.UI_RangePUnit;
            physical.UI_AtmPressStandard = range.UI_AtmPressStandard;
        }

        private void FillXAga(double co2Mole, double h2Mole, double coMole, double n2Mole)
        {
            this.InitializeErrorCodes();
            // Whatever is left after the given gases counts as methane.
            double hydrocarbon = 1.0 - co2Mole - h2Mole - coMole - n2Mole;
            // A negative nitrogen or methane share sets error 890 and leaves the stored
            // composition as it was.
            if (n2Mole < 0 || hydrocarbon < 0)
            {
                this.SetError(ErrorCode890, 1, "The composition does not match the relative density.");
                return;
            }

            // All 21 components start at 0, so the gross and ISO methods give mixtures of at most
            // five components.
            List<double> y = new List<double>(new double[Aga8.ComponentCount]);
            y[Aga8.Methane] = hydrocarbon;
            y[Aga8.Nitrogen] = n2Mole;
            y[Aga8.CarbonDioxide] = co2Mole;
            y[Aga8.Hydrogen] = h2Mole;
            y[Aga8.CarbonMonoxide] = coMole;
            // Written into the state's own AGA object, not into a page object.
            SetComponentMoles(this.state.NaturalGasAga, y);
            this.state.NaturalGasAga.Y21 = y;
            this.state.NaturalGasAga.UI_DtlTotalMole = y.Sum();
            // The nitrogen worked out is written back, so the natural gas page shows the value the
            // relative density led to.
            this.state.NaturalGas.UI_N2Mole = n2Mole;
            this.state.PhysicalProperty.UI_MolWeight = Aga8.MixtureMolarMass(y);
        }

        /// <summary>
        /// Puts the 21 fractions into the page's component fields, in the order of Y21.
        /// </summary>
        private static void SetComponentMoles(NaturalGasSetupAgaInformation info, List<double> y)
        {
            // The index order must match Aga8.MolarMass and the Aga8 index constants.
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

        private PhysicalPropertySetupInformation XmtrError(PhysicalPropertySetupInformation info, int subCode, ref int errorCode)
        {
            // The error goes both to the caller's errorCode and into the page object returned.
            errorCode = XmtrParamErrorCode;
            info.Gbl_ErrorCode = XmtrParamErrorCode;
            info.Gbl_ErrorSubCode = subCode;
            return info;
        }

        private void SetError(int code, int subCode, string message)
        {
            // Written to both objects so the range page and the physical property page each show
            // it.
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
            // Null entries are skipped; the first entry with exactly that name is returned.
            return list == null ? null : list.FirstOrDefault(d => d != null && d.DipprName == name);
        }

        private static int IndexOf(List<Dippr> list, Func<Dippr, bool> match)
        {
            // Returns the position in the list, null entries counted, or -1.
            return list == null ? -1 : list.FindIndex(d => d != null && match(d));
        }

        private static List<FcwEnumEntry> EntriesOf(Dictionary<string, ParameterDataValue> parameters, string name)
        {
            ParameterDataValue value;
            if (parameters != null && parameters.TryGetValue(name, out value))
            {
                FcwDataTypeInfoValue info = value as FcwDataTypeInfoValue;
                // Any missing level gives a new empty list, so callers never get null.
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

            // An enumeration entry stands for its Index.
            FcwEnumEntry entry = value.Value as FcwEnumEntry;
            if (entry != null)
            {
                return entry.Index;
            }

            double number;
            // Text is parsed with the invariant culture: "12.5" gives 12.5, while text that does
            // not parse keeps the current value.
            return value.Value is string
                ? (double.TryParse((string)value.Value, NumberStyles.Float, CultureInfo.InvariantCulture, out number) ? number : current)
                : Convert.ToDouble(value.Value, CultureInfo.InvariantCulture);
        }

        private static string TextOf(Dictionary<string, ParameterDataValue> parameters, string name, string current)
        {
            ParameterDataValue value;
            if (parameters == null || !parameters.TryGetValue(name, out value) || value == null || value.Value == null)
            {
                return current;
            }

            // Values become text with the invariant culture, so numbers read as strings use a
            // point.
            return Convert.ToString(value.Value, CultureInfo.InvariantCulture);
        }

        private string BuildUiCsv(CultureInfo culture)
        {
            FluidSetupInformation fluid = this.state.FluidSetup;
            OperatingRangeInformation range = this.state.OperatingRange;
            NaturalGasSetupInformation gas = this.state.NaturalGas;
            PrimaryElementSetupInformation element = this.state.PrimaryElement;
            StringBuilder csv = new StringBuilder();
            csv.AppendLine(Line(culture, "FlowCalcMode", this.state.ModeSelection.Xmtr_SimpleFlowCalcMode));
            csv.AppendLine(Line(culture, "PrimaryElement", element.UI_PEName));
            csv.AppendLine(Line(culture, "PrimaryDeviceCode", element.UI_PEPrimaryDeviceCode));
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
            csv.AppendLine(Line(culture, "TempRef", range.UI_TempRef));
            csv.AppendLine(Line(culture, "PressRef", range.UI_PressRef));
            csv.AppendLine(Line(culture, "RelativeDensity", gas.UI_RgRelDens));
            csv.AppendLine(Line(culture, "HeatingValue", gas.UI_VgHv));
            csv.AppendLine(Line(culture, "CO2Mole", gas.UI_CO2Mole));
            csv.AppendLine(Line(culture, "N2Mole", gas.UI_N2Mole));
            csv.AppendLine(Line(culture, "H2Mole", gas.UI_H2Mole));
            csv.AppendLine(Line(culture, "COMole", gas.UI_COMole));
            // One row per Y21 entry, labelled with its index; the count follows the stored list.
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
            // The fcwdata entry is still built, serializing the state, and then dropped here.
            foreach (Parameter parameter in this.GetOfflineParameters(false).Where(p => p.VarName != FcwDataParameter))
            {
                csv.AppendLine(Line(culture, parameter.VarName, parameter.Value == null ? null : parameter.Value.Value));
            }

            // The gas deviation from GetXmtrParam, which is not a device parameter of its own.
            csv.AppendLine(Line(culture, "GasDeviation", this.state.XmtrGasDeviation));
            return csv.ToString();
        }

        private string BuildCalcCsv(CultureInfo culture)
        {
            PhysicalPropertySetupInformation physical = this.state.PhysicalProperty;
            StringBuilder csv = new StringBuilder();
            csv.AppendLine(Line(culture, "MolecularWeight", physical.UI_MolWeight));
            csv.AppendLine(Line(culture, "IsentropicExponent", physical.UI_IsenExpValue));
            csv.AppendLine(Line(culture, "ReferenceDensity", physical.UI_RefDensValueStandard));
            // Reads the temperature and pressure lists at the density index;
            // FillPhysicalPropertyTables keeps the three lists the same length.
            for (int i = 0; i < Count(physical.UI_DensStandard); i++)
            {
                csv.AppendLine(string.Format(culture, "Density,{0},{1},{2}", physical.UI_DensTempStandard[i], physical.UI_DensAbsPressStandard[i], physical.UI_DensStandard[i]));
            }

            // The viscosity temperature and viscosity lists are likewise built with one count.
            for (int i = 0; i < Count(physical.UI_ViscStandard); i++)
            {
                csv.AppendLine(string.Format(culture, "Viscosity,{0},{1}", physical.UI_ViscTempStandard[i], physical.UI_ViscStandard[i]));
            }

            return csv.ToString();
        }

        #endregion
    }
}
