// Stand-in for the FDT frame application: the jobs of the DYF flow configuration wizard. The DYF wizard is no
// advanced function of AFP.config (no IYDtmFunction holds it): FlowNavigator FF opens it for the DYF (part 037's
// DyfFcwController loads part 058's view), and the view wires its back end to the host's adaptor (058's
// MainViewModel.Initialize): 037's AdvanceFunctionAdaptor (CommInterface of part 075: the device and the host's data
// set), 058's FunctionAdaptor and FcwExternalMessageHandler, part 001's FcwHandlerManager with the engine
// Welbetor.IA.Dyf.Fcw.Calculations, and 058's UiDataAccessProxyAgent that the wizard pages send their requests to.
// The frame plays FlowNavigator here: it connects the device, logs in its user, and wires and sends as the view does
// (the view itself is WPF).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Welbetor.IA.Dtm.Dyf.FlowNavigator.Fcw.FF;
using Welbetor.IA.Dyf.Fcw;
using Welbetor.IA.Dyf.Fcw.Calculations.Datatypes.Parameter;
using Welbetor.IA.Dyf.Fcw.Datatypes;
using Welbetor.IA.Dyf.Fcw.Datatypes.Data;
using Welbetor.IA.Dyf.Fcw.Datatypes.FlowConfigurationMode;
using Welbetor.IA.Dyf.Fcw.Datatypes.FluidOperatingRangeSetup;
using Welbetor.IA.Dyf.Fcw.Datatypes.FluidTypeSetup;
using Welbetor.IA.Dyf.Fcw.Datatypes.Messages;
using Welbetor.IA.Dyf.Fcw.Datatypes.NaturalGasSetup;
using Welbetor.IA.Dyf.Fcw.Datatypes.Units;

namespace FdtFrame.Jobs
{
    public static class DyfFcwJobs
    {
        private const uint DegC = 1001, KPa = 1133, KgPerM3 = 1097;

        /// <summary>
        /// The ISO method of the natural gas page: the nitrogen the wizard fills in so that a gas of the given CO2
        /// and H2 mole fractions has the given relative density, and the molecular weight that gives.
        /// Input: relative density, CO2, H2.
        /// </summary>
        public static string DyfIso(Frame frame, string[] input)
        {
            var v = input.Select(s => Convert.ToDouble(s, CultureInfo.InvariantCulture)).ToArray();
            var wizard = Open(frame);
            Send(wizard, new FillXAgaArrayIsoRequestMessage(new NaturalGasSetupInfo { RealGasDensity = v[0], CarbonDioxideMole = v[1], HydrogenMole = v[2] }));
            var y = ((GetNaturalGasSetupAgaInfoResponseMessage)Send(wizard, new GetNaturalGasSetupAgaInfoRequestMessage())).Y21;
            var text = string.Format(CultureInfo.InvariantCulture, "CH4 {0:0.000000}, N2 {1:0.000000}, CO2 {2:0.000000}, H2 {3:0.000000}, total {4:0.000000}\n", y[0], y[1], y[2], y[7], y.Sum());
            text += string.Format(CultureInfo.InvariantCulture, "molecular weight {0:0.0000} g/mol\n",
                ((GetFluidPhysicalPropertyInitInfoResponseMessage)Send(wizard, new GetFluidPhysicalPropertyInitInfoRequestMessage())).FluidPhysicalPropertySetupInitInfo.MolecularWeight);
            return text;
        }

        /// <summary>
        /// A custom gas given by its density at base conditions, over an operating range: the density table the wizard
        /// computes. The unit lists come from the host's parameter information (read when the wizard starts).
        /// Input: base density (kg/m3 at 0 degC, 101.325 kPa) minP maxP (kPa gauge) minT maxT (degC).
        /// </summary>
        public static string DyfGas(Frame frame, string[] input)
        {
            var v = input.Select(s => Convert.ToDouble(s, CultureInfo.InvariantCulture)).ToArray();
            var wizard = Open(frame);
            Send(wizard, new GetModeSelectionInfoRequestMessage("FF", 1033));
            Send(wizard, new SetFluidSetupInfoRequestMessage(CustomGas("Biogas", v[0])));
            var range = (SetOperatingRangeInfoResponseMessage)Send(wizard, new SetOperatingRangeInfoRequestMessage(new FluidOperatingRangeInfo
            {
                FluidCat = (int)CategoryType.GasCustomDataTable,
                MinimumPressure = v[1],
                Pressure = new FluidStaticPressureDataValue(v[2], FluidStaticPressureUnits.KPaGauge),
                AtmosphericPressure = new AtmosphericPressureDataValue { Value = 101.325, Unit = AtmosphericPressureUnits.Kpa },
                MinimumTemperature = v[3],
                Temperature = new TemperatureDataValue(v[4], TemperatureUnits.DegreeCelsius),
                ReferencePressure = new AtmosphericPressureDataValue { Value = 101.325, Unit = AtmosphericPressureUnits.Kpa },
                ReferenceTemperature = new TemperatureDataValue(0, TemperatureUnits.DegreeCelsius),
            }));
            var text = string.Format("operating range: {0} {1}\n", range.ReturnValue, range.ErrorMessage);
            var table = ((GetFluidPhysicalPropertyInitInfoResponseMessage)Send(wizard, new GetFluidPhysicalPropertyInitInfoRequestMessage())).FluidPhysicalPropertySetupInitInfo.FluidDensityInitInfo;
            foreach (var item in table.FluidDensityInfoCollection)
            {
                text += string.Format(CultureInfo.InvariantCulture, "{0:0.00} {1}, {2:0.000} kPa abs: {3:0.0000} kg/m3\n",
                    item.Temperature.Value, table.FluidDensityInfoCollection.TemperatureUnit, item.FluidStaticPressure.Value, item.Density.Value);
            }
            return text;
        }

        /// <summary>
        /// Sets up a custom gas (base density at 0 degC, 101.325 kPa; deviation) and downloads it: the wizard saves its
        /// parameters in the host's data set; a second wizard started on that data set reads them back. Prints the
        /// data set (without the configuration date), the set-up of the second wizard and the tag of its report,
        /// which the second wizard read from the device. Input: base density, deviation, device tag.
        /// </summary>
        public static string DyfDownload(Frame frame, string[] input)
        {
            var v = input.Take(2).Select(s => Convert.ToDouble(s, CultureInfo.InvariantCulture)).ToArray();
            frame.Device.Tag = input[2];
            var wizard = Open(frame);
            var mode = ((GetModeSelectionInfoResponseMessage)Send(wizard, new GetModeSelectionInfoRequestMessage("FF", 1033))).ModeSelectionInfo;
            mode.ArithmeticType = (int)FcwArithType.GAS_CUSTOM;
            Send(wizard, new SetModeSelectionInfoRequestMessage(mode));
            var gas = CustomGas("Biogas", v[0]);
            gas.Deviation = v[1];
            Send(wizard, new SetFluidSetupInfoRequestMessage(gas));
            Send(wizard, new SaveAndDownloadRequestMessage());
            ManagedDataSet[] stored = null;
            CommInterface.RestoreDataSet(ref stored);
            var text = "data set:\n" + string.Concat(stored.Where(d => d.SymbolName != "ar_config_date")
                .Select(d => string.Format("{0}.{1} = {2}\n", d.BlockTag, d.SymbolName, d.UserInputParam)));
            var other = Create();
            var otherMode = ((GetModeSelectionInfoResponseMessage)Send(other, new GetModeSelectionInfoRequestMessage("FF", 1033))).ModeSelectionInfo;
            var back = ((GetFluidSetupInfoResponseMessage)Send(other, new GetFluidSetupInfoRequestMessage())).FluidSetupInfo;
            text += string.Format(CultureInfo.InvariantCulture, "second wizard: arithmetic type {0}, base {1:0.###} (unit {2}), {3:0.###} (unit {4}), density {5:0.###} (unit {6}), deviation {7:0.###}\n",
                otherMode.ArithmeticType, back.BaseTemperatureData.Value, Unit(back.BaseTemperatureData), back.BasePressureData.Value, Unit(back.BasePressureData),
                back.BaseDensityData.Value, Unit(back.BaseDensityData), back.Deviation);
            var report = Path.Combine(Path.GetTempPath(), "dyf-fcw-" + Guid.NewGuid().ToString("N") + ".csv");
            Send(other, new SaveReportRequestMessage(report, CultureInfo.InvariantCulture));
            text += File.ReadLines(report).First(line => line.StartsWith("Tag", StringComparison.Ordinal)) + "\n";
            File.Delete(report);
            return text;
        }

        private static string Unit(EnumInfo value)
        {
            return value.SelectedUnit == null ? "-" : value.SelectedUnit.Index.ToString(CultureInfo.InvariantCulture);
        }

        internal static DyfFluidTypeSetupInfo CustomGas(string name, double density)
        {
            return new DyfFluidTypeSetupInfo
            {
                ArithType = (int)FcwArithType.GAS_CUSTOM,
                CategoryType = CategoryType.GasCustomDataTable,
                NameInfo = new NameInfo(-2, name),
                BaseTemperatureData = new EnumInfo(null) { Value = 0, SelectedUnit = new FcwEnumEntry(DegC, "") },
                BasePressureData = new EnumInfo(null) { Value = 101.325, SelectedUnit = new FcwEnumEntry(KPa, "") },
                BaseDensityData = new EnumInfo(null) { Value = density, SelectedUnit = new FcwEnumEntry(KgPerM3, "") },
                Deviation = 1.0,
            };
        }

        /// <summary>
        /// The frame as FlowNavigator: connects its device and logs in its user for the DYF wizard, with a data set of
        /// its own, and engine Welbetor.IA.Dyf.Fcw.Calculations.dll in the shared FlowNavigator folder under Program
        /// Files (x86), which the frame's machine has beside the frame (ProgramFiles).
        /// </summary>
        internal static UiDataAccessProxyAgent Open(Frame frame)
        {
            Environment.SetEnvironmentVariable("PROGRAMFILES(X86)", Path.Combine(Path.GetDirectoryName(typeof(DyfFcwJobs).Assembly.Location), "ProgramFiles"));
            CommInterface.SetDevice(frame.Device);
            CommInterface.SetUserInfo(new ManagedUserInfo { Name = "engineer", Level = "planningEngineer", ProjectName = "frame" });
            CommInterface.StoreDataSet(new ManagedDataSet[0]);
            return Create();
        }

        /// <summary>A wizard's back end as 058's MainViewModel.Initialize wires it to the host's adaptor.</summary>
        private static UiDataAccessProxyAgent Create()
        {
            var adaptor = new Welbetor.IA.Dtm.FlowNavigator.FF.Functions.AdvanceFunctionAdaptor();
            var functionAdaptor = new FunctionAdaptor();
            functionAdaptor.Initialize(adaptor);
            return new UiDataAccessProxyAgent(new FcwHandlerManager(new FcwExternalMessageHandler(functionAdaptor, adaptor)));
        }

        internal static FcwResponseMessage Send(UiDataAccessProxyAgent wizard, FcwRequestMessage request)
        {
            var response = wizard.EndProcessMessage(wizard.BeginProcessMessage(new[] { request }, null, null)).Single();
            if (response == null)
            {
                throw new InvalidOperationException(request.GetType().Name + " was not answered");
            }
            return response;
        }
    }
}
