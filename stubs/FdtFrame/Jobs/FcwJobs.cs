// Stand-in for the FDT frame application: the jobs of the flow configuration wizard (FCW): the advanced function
// 20005 (part 018's FcwDtmFunction with the message handlers of part 110 and the engine Welbetor.IA.Fcw.Calculations)
// that the device type's AFP.config names, opened and sent the requests of the wizard pages; and the same wizard on
// FOUNDATION fieldbus as FlowNavigator FF runs it (part 121's back end, fcwff).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Fdt.Dtm;
using Welbetor.IA.Dtm.AdvanceFunction.Interface;
using Welbetor.IA.Dtm.FlowNavigator.Fcw.FF;
using Welbetor.IA.Dtm.Fcw.Functions.Datatypes.Messages;
using Welbetor.IA.Fcw.Datatypes.Data;
using Welbetor.IA.Fcw.Datatypes.FluidOperatingRangeSetup;
using Welbetor.IA.Fcw.Datatypes.Messages;
using Welbetor.IA.Fcw.Datatypes.Units;
using FluidSetupInformation = Welbetor.IA.Fcw.Calculations.Datatypes.FluidSetupInformation;
using PhysicalPropertySetupInformation = Welbetor.IA.Fcw.Calculations.Datatypes.PhysicalPropertySetupInformation;
using Afp = Welbetor.IA.Dtm.AdvanceFunction.DataTypes;

namespace FdtFrame.Jobs
{
    public static class FcwJobs
    {
        private const int FcwFunctionId = 20005, Liquid = 1, Gas = 2, LiquidCustom = 3, NaturalGas = 4;

        /// <summary>
        /// Natural gas of the given AGA8 composition (methane and nitrogen mole fractions) over an operating range
        /// (pressures in kPa gauge, temperatures in degC): the molecular weight, reference density (20 degC,
        /// 101.325 kPa abs) and the density table the engine computes. Input: CH4 N2 minP maxP minT maxT.
        /// </summary>
        public static string FcwNaturalGas(Frame frame, string[] input)
        {
            Guid invokeId;
            var function = Open(frame, out invokeId);
            var text = SetNaturalGas(r => Send(function, invokeId, r), input.Select(s => Convert.ToDouble(s, CultureInfo.InvariantCulture)).ToArray());
            text += GasTable(r => Send(function, invokeId, r));
            frame.Host.Release(false);
            return text;
        }

        /// <summary>
        /// Saves the natural gas set-up of FcwNaturalGas to the wizard's binary file at the given path, opens that file
        /// in a second FCW function (a new wizard) and prints the set-up the second one holds.
        /// Input: path CH4 N2 minP maxP minT maxT.
        /// </summary>
        public static string FcwFile(Frame frame, string[] input)
        {
            Guid invokeId, otherId;
            var function = Open(frame, out invokeId);
            SetNaturalGas(r => Send(function, invokeId, r), input.Skip(1).Select(s => Convert.ToDouble(s, CultureInfo.InvariantCulture)).ToArray());
            File.WriteAllBytes(input[0], ((WriteBinaryFileResponseMessage)Send(function, invokeId, new WriteBinaryFileRequestMessage())).Data);
            var other = frame.OpenFunction(FcwFunctionId, out otherId);
            var opened = ((OpenBinaryFileResponseMessage)Send(other, otherId, new OpenBinaryFileRequestMessage(File.ReadAllBytes(input[0])))).FcwResultInfo;
            var fluid = ((GetFluidSetupInfoResponseMessage)Send(other, otherId, new GetFluidSetupInfoRequestMessage())).FluidSetupInfo;
            var text = string.Format("saved {0} bytes, opened: {1} {2}\n", new FileInfo(input[0]).Length, opened.Result, opened.Description);
            text += string.Format("fluid: {0} (type {1}, category {2})\n", fluid.UI_FluidName, fluid.UI_FluidType, fluid.UI_FluidCat);
            text += GasTable(r => Send(other, otherId, r));
            frame.Host.Release(false);
            return text;
        }

        private static string SetNaturalGas(Func<FcwRequestMessage, FcwResponseMessage> send, double[] v)
        {
            send(new SetFluidSetupInfoRequestMessage(new FluidSetupInformation { UI_FluidType = Gas, UI_FluidCat = NaturalGas, UI_FluidName = "Natural gas" }));
            var y21 = new List<double>(new double[21]);
            y21[0] = v[0];
            y21[1] = v[1];
            send(new SetNaturalGasSetupAgaInfoRequestMessage(y21, v[0] + v[1]));
            var range = (SetOperatingRangeInfoResponseMessage)send(new SetOperatingRangeInfoRequestMessage(Range(NaturalGas, v[2], v[3], FluidStaticPressureUnits.KPaGauge, v[4], v[5])));
            return string.Format(CultureInfo.InvariantCulture, "operating range: {0} {1}\n", range.ReturnValue, range.ErrorMessage);
        }

        /// <summary>The molecular weight, reference density and density table the function computes for the gas.</summary>
        private static string GasTable(Func<FcwRequestMessage, FcwResponseMessage> send)
        {
            var physical = ((GetFluidPhysicalPropertyInitInfoResponseMessage)send(new GetFluidPhysicalPropertyInitInfoRequestMessage())).FluidPhysicalPropertySetupInitInfo;
            var text = string.Format(CultureInfo.InvariantCulture, "molecular weight {0:0.0000} g/mol, reference density {1:0.0000} kg/m3\n",
                physical.MolecularWeight, physical.FluidDensityInitInfo.ReferenceDensity.Value);
            foreach (var item in physical.FluidDensityInitInfo.FluidDensityInfoCollection)
            {
                text += string.Format(CultureInfo.InvariantCulture, "{0:0.00} degC {1:0.000} kPa abs: {2:0.0000} kg/m3\n",
                    item.Temperature.Value, item.FluidStaticPressure.Value, item.Density.Value);
            }
            return text;
        }

        /// <summary>
        /// A custom liquid over a temperature range whose densities follow rho = rho20 (1 + k1 (t - 20)): the
        /// transmitter's base density and temperature coefficient that the engine fits to the table of the range's
        /// temperatures. Input: rho20 (kg/m3) k1 (1/degC) minT maxT (degC).
        /// </summary>
        public static string FcwLiquid(Frame frame, string[] input)
        {
            var v = input.Select(s => Convert.ToDouble(s, CultureInfo.InvariantCulture)).ToArray();
            Guid invokeId;
            var function = Open(frame, out invokeId);
            Send(function, invokeId, new SetFluidSetupInfoRequestMessage(new FluidSetupInformation { UI_FluidType = Liquid, UI_FluidCat = LiquidCustom, UI_FluidName = "Oil" }));
            Send(function, invokeId, new SetOperatingRangeInfoRequestMessage(Range(LiquidCustom, 100, 500, FluidStaticPressureUnits.KPaAbsolute, v[2], v[3])));
            var table = ((GetFluidPhysicalPropertyInitInfoResponseMessage)Send(function, invokeId, new GetFluidPhysicalPropertyInitInfoRequestMessage())).FluidPhysicalPropertySetupInitInfo;
            var temperatures = table.FluidDensityInitInfo.FluidDensityInfoCollection.Select(item => item.Temperature.Value).ToList();
            var physical = new PhysicalPropertySetupInformation
            {
                UI_FluidType = Liquid,
                UI_FluidCat = LiquidCustom,
                Mgt_LqdDensTempDiv = temperatures.Count,
                UI_DensTempStandard = temperatures,
                UI_DensStandard = temperatures.Select(t => v[0] * (1 + v[1] * (t - 20))).ToList(),
            };
            var xmtr = (GetXmtrParamResponseMessage)Send(function, invokeId, new GetXmtrParamRequestMessage(physical));
            var setup = ((GetSetupModeInfoResponseMessage)Send(function, invokeId, new GetSetupModeInfoRequestMessage())).SetupModeInfo;
            var text = string.Format(CultureInfo.InvariantCulture, "table: {0} degC\n", string.Join(", ", temperatures.Select(t => t.ToString("0.00", CultureInfo.InvariantCulture))));
            text += string.Format(CultureInfo.InvariantCulture, "transmitter parameters: {0}\n", xmtr.ReturnValue);
            text += string.Format(CultureInfo.InvariantCulture, "base density {0:0.0000} kg/m3, temperature coefficient {1:0.000000} 1/degC, fluid type {2}\n",
                setup.Xmtr_SimpleDensityBase, setup.Xmtr_SimpleTempK1ForLqdVar, setup.Xmtr_FluidTypeCode);
            frame.Host.Release(false);
            return text;
        }

        /// <summary>
        /// The wizard's save and its read when it starts (GetModeSelectionInfo on HART). A first wizard sets up the
        /// natural gas of FcwNaturalGas as FcwFF does and saves (SaveAndDownload: 110's handler sends the engine's offline parameters,
        /// 018's SaveDataHandler writes them through the device model's instance data access into the offline data set,
        /// typed by the offline parameter image; the download to the device from there is the WPF offline parameter
        /// view's). The data set is read back with its types, and a second wizard starts from it and shows the gas. The
        /// frame first plays the device revision dialog that a new DTM instance opens on its first instance data access.
        /// Input: CH4 N2 minP maxP minT maxT mode, the configuring user (config_who, text of the image's size).
        /// </summary>
        public static string FcwSave(Frame frame, string[] input)
        {
            Guid invokeId, otherId;
            var function = Open(frame, out invokeId);
            frame.SelectDefaultRevision();
            var text = SetUpGas(r => Send(function, invokeId, r), "HART", input);
            var page = ((GetSetupModeInfoResponseMessage)Send(function, invokeId, new GetSetupModeInfoRequestMessage())).SetupModeInfo;
            page.Xmtr_CONFIG_WHO = input[7];
            Send(function, invokeId, new SetSetupModeInfoRequestMessage(page));
            text += Saved(frame, Send(function, invokeId, new SaveAndDownloadRequestMessage()));
            var other = frame.OpenFunction(FcwFunctionId, out otherId);
            text += SecondWizard(r => Send(other, otherId, r), "HART");
            frame.Host.Release(false);
            return text;
        }

        /// <summary>
        /// The FCW wizard on FOUNDATION fieldbus, as FlowNavigator FF opens it for an EJX910 (part 037's
        /// Ejx910FcwController loads part 121's MainView, whose MainViewModel.Initialize wires the back end: 037's
        /// AdvanceFunctionAdaptor (CommInterface: the device and the host's data set), 121's FunctionAdaptor with part
        /// 064's flow transducer block table, 121's FcwExternalMessageHandler, part 110's FcwHandlerManager with the
        /// engine Welbetor.IA.Fcw.Calculations, and 121's UiDataAccessProxyAgent; the view itself is WPF). The wizard
        /// starts on bus "FF" (units, user, the device's tag, its saved parameters), the flow calculation mode is chosen, the natural gas of
        /// FcwNaturalGas is set up, its transmitter parameters worked out (kPa, degC, 20 degC and 101.325 kPa reference)
        /// and downloaded: 121's SaveDataHandler writes the block parameters through 086's InstanceDataAccess
        /// into the host's data set, not to the device; a second wizard reads them back. Prints the data set, the
        /// second wizard's set-up and report tag, and the device's block floats read through 121's DeviceDataAccess
        /// (086, 037: CommExReadFF), which the download leaves as they were. Input: CH4 N2 minP maxP minT maxT mode tag.
        /// </summary>
        public static string FcwFF(Frame frame, string[] input)
        {
            frame.Device.Tag = input[7];
            foreach (var name in FtbFloats)
            {
                frame.Device.Define("FTB", name, "", new byte[4]);
            }
            var wizard = OpenFF(frame);
            var text = SetUpGas(r => Send(wizard, r), "FF", input);
            Send(wizard, new SaveAndDownloadRequestMessage());
            ManagedDataSet[] stored = null;
            CommInterface.RestoreDataSet(ref stored);
            text += "data set:\n" + string.Concat(stored.Select(d => d.SymbolName == ""
                ? string.Format("fcwdata = {0} bytes\n", Convert.FromBase64String(d.UserInputParam).Length)
                : string.Format("{0}.{1} = {2}\n", d.BlockTag, d.SymbolName, d.UserInputParam)));
            var other = CreateFF();
            text += SecondWizard(r => Send(other, r), "FF");
            var report = Path.Combine(Path.GetTempPath(), "fcw-ff-" + Guid.NewGuid().ToString("N") + ".csv");
            Send(other, new SaveReportRequestMessage(report, CultureInfo.InvariantCulture));
            text += File.ReadLines(report).First(line => line.StartsWith("Tag", StringComparison.Ordinal)) + "\n";
            File.Delete(report);
            var device = (IDataAccess)CreateFunctionAdaptor(new Welbetor.IA.Dtm.FlowNavigator.FF.Functions.AdvanceFunctionAdaptor()).DeviceDataAccess;
            var read = device.EndRead(device.BeginRead(FtbFloats.Select(n => new Afp.ReadRequestInfo(Guid.NewGuid(), new Afp.Parameter("FLOW_TRANSDUCER_BLOCK.0." + n, ""), 0, Afp.DataAttributeType.Value)).ToList(), null, null, null));
            text += "device: " + string.Join(", ", read.Cast<Afp.ReadResponseInfo>().Select(r => r.Parameter.ID.Substring(24) + " " + Convert.ToString(r.DataValue.Value, CultureInfo.InvariantCulture))) + "\n";
            return text;
        }

        /// <summary>kPa and degC: the FF unit codes, and the HART ones.</summary>
        private const int KPa = 1133, DegC = 1001, HartKPa = 12, HartDegC = 32;

        /// <summary>
        /// The wizard pages up to the download on the given bus: the flow calculation mode, the natural gas of
        /// FcwNaturalGas and its density table, the transmitter parameters worked out from it, and the setup page's units
        /// (kPa, degC) and reference (20 degC, 101.325 kPa). Input: CH4 N2 minP maxP minT maxT mode.
        /// </summary>
        private static string SetUpGas(Func<FcwRequestMessage, FcwResponseMessage> send, string bus, string[] input)
        {
            var modeSelection = ((GetModeSelectionInfoResponseMessage)send(new GetModeSelectionInfoRequestMessage(bus, 1033))).ModeSelectionInfo;
            modeSelection.Xmtr_SimpleFlowCalcMode = Convert.ToInt32(input[6], CultureInfo.InvariantCulture);
            send(new SetModeSelectionInfoRequestMessage(modeSelection));
            var text = SetNaturalGas(send, input.Take(6).Select(s => Convert.ToDouble(s, CultureInfo.InvariantCulture)).ToArray());
            text += GasTable(send);
            var density = ((GetFluidPhysicalPropertyInitInfoResponseMessage)send(new GetFluidPhysicalPropertyInitInfoRequestMessage())).FluidPhysicalPropertySetupInitInfo.FluidDensityInitInfo;
            var items = density.FluidDensityInfoCollection.ToList();
            send(new GetXmtrParamRequestMessage(new PhysicalPropertySetupInformation
            {
                UI_FluidType = Gas,
                UI_FluidCat = NaturalGas,
                Mgt_GasDensPressDiv = items.Count,
                Mgt_GasDensTempDiv = 1,
                UI_DensTempStandard = items.Select(item => item.Temperature.Value).ToList(),
                UI_DensAbsPressStandard = items.Select(item => item.FluidStaticPressure.Value * 1000).ToList(),
                UI_DensStandard = items.Select(item => item.Density.Value).ToList(),
                UI_RefDensValueStandard = density.ReferenceDensity.Value,
            }));
            var page = ((GetSetupModeInfoResponseMessage)send(new GetSetupModeInfoRequestMessage())).SetupModeInfo;
            if (bus == "FF")
            {
                page.XmtrFF_FtbStaticPressUnit = KPa;
                page.XmtrFF_FtbTempUnitCode = DegC;
            }
            else
            {
                page.Xmtr_SimpleStaticPressUnit = HartKPa;
                page.Xmtr_SimpleTempUnit = HartDegC;
            }
            page.Xmtr_SimpleRefStaticPress = 101.325;
            page.Xmtr_SimpleRefTemp = 20;
            send(new SetSetupModeInfoRequestMessage(page));
            return text;
        }

        /// <summary>A second wizard starts on the bus and shows the set-up it read back.</summary>
        private static string SecondWizard(Func<FcwRequestMessage, FcwResponseMessage> send, string bus)
        {
            var mode = ((GetModeSelectionInfoResponseMessage)send(new GetModeSelectionInfoRequestMessage(bus, 1033))).ModeSelectionInfo;
            var setup = ((GetSetupModeInfoResponseMessage)send(new GetSetupModeInfoRequestMessage())).SetupModeInfo;
            var fluid = ((GetFluidSetupInfoResponseMessage)send(new GetFluidSetupInfoRequestMessage())).FluidSetupInfo;
            return string.Format(CultureInfo.InvariantCulture, "second wizard ({0}): {1}, flow calculation mode {2}, fluid type code {3}, units {4}/{5}, reference {6:0.###} kPa {7:0.###} degC, base density {8:0.####}\n",
                setup.BusID, fluid.UI_FluidName, mode.Xmtr_SimpleFlowCalcMode, setup.Xmtr_FluidTypeCode, bus == "FF" ? setup.XmtrFF_FtbStaticPressUnit : setup.Xmtr_SimpleStaticPressUnit,
                bus == "FF" ? setup.XmtrFF_FtbTempUnitCode : setup.Xmtr_SimpleTempUnit, setup.Xmtr_SimpleRefStaticPress, setup.Xmtr_SimpleRefTemp, setup.Xmtr_SimpleDensityBase);
        }

        private static readonly string[] FtbFloats = { "REF_STATIC_PRESSURE", "REF_EXT_TEMPERATURE", "BASE_DENSITY_FOR_VOLUME_FLOW" };

        /// <summary>
        /// The frame as FlowNavigator FF: connects its device and logs in its user for the wizard, with an empty data
        /// set of its own, and the engine in the shared FlowNavigator folder beside the frame (as Open).
        /// </summary>
        private static UiDataAccessProxyAgent OpenFF(Frame frame)
        {
            Environment.SetEnvironmentVariable("PROGRAMFILES(X86)", Path.Combine(Path.GetDirectoryName(typeof(FcwJobs).Assembly.Location), "ProgramFiles"));
            CommInterface.SetDevice(frame.Device);
            CommInterface.SetUserInfo(new ManagedUserInfo { Name = "engineer", Level = "planningEngineer", ProjectName = "frame" });
            CommInterface.StoreDataSet(new ManagedDataSet[0]);
            return CreateFF();
        }

        /// <summary>A wizard's back end as 121's MainViewModel.Initialize wires it to the host's adaptor.</summary>
        private static UiDataAccessProxyAgent CreateFF()
        {
            var adaptor = new Welbetor.IA.Dtm.FlowNavigator.FF.Functions.AdvanceFunctionAdaptor();
            return new UiDataAccessProxyAgent(new Welbetor.IA.Fcw.FcwHandlerManager(new FcwExternalMessageHandler(CreateFunctionAdaptor(adaptor), adaptor)));
        }

        private static FunctionAdaptor CreateFunctionAdaptor(Welbetor.IA.FlowNavigator.FF.Interfaces.IAdvanceFunctionAdaptor adaptor)
        {
            var functionAdaptor = new FunctionAdaptor();
            functionAdaptor.Initialize(adaptor);
            return functionAdaptor;
        }

        /// <summary>Sends one request through the proxy agent, as a wizard page does, and waits for its answer.</summary>
        private static FcwResponseMessage Send(UiDataAccessProxyAgent wizard, FcwRequestMessage request)
        {
            var answered = new System.Threading.ManualResetEvent(false);
            FcwResponseMessage response = null;
            wizard.ProcessMessage(new List<FcwRequestMessage> { request }, responses => { response = responses.Single(); answered.Set(); });
            answered.WaitOne();
            if (response == null)
            {
                throw new InvalidOperationException(request.GetType().Name + " was not answered");
            }
            return response;
        }

        /// <summary>
        /// The answer of a wizard's save and the offline data set it wrote: the engine's offline parameters read back
        /// through the device model's instance data access, each with the type its value comes back in.
        /// </summary>
        internal static string Saved(Frame frame, FcwResponseMessage saved)
        {
            var access = (IDataAccess)new DeviceDtm.Dtm.YFunctionAdaptor(frame.Model).InstanceDataAccess;
            var names = new Welbetor.IA.Fcw.Calculations.FcwCalculations().GetOfflineParameters(true).Select(p => p.VarName);
            var read = access.EndRead(access.BeginRead(names.Select(n => new Afp.ReadRequestInfo(Guid.NewGuid(), new Afp.Parameter(n, ""), 0, Afp.DataAttributeType.Value)).ToList(), null, null, null));
            return "save: " + saved.GetType().Name + "\n" + string.Concat(read.Cast<Afp.ReadResponseInfo>().Select(r => string.Format(CultureInfo.InvariantCulture, "{0} = {1} ({2})\n",
                r.Parameter.ID, r.DataValue.Value is byte[] ? ((byte[])r.DataValue.Value).Length + " bytes" : r.DataValue.Value is Fdt.Datatypes.EnumEntry ? ((Fdt.Datatypes.EnumEntry)r.DataValue.Value).Index : r.DataValue.Value, r.DataValue.Datatype)));
        }

        /// <summary>
        /// The engine loads the wizard assembly Welbetor.IA.Fcw.Calculations.dll from the shared FlowNavigator folder
        /// under Program Files (x86); the frame's machine has that folder beside the frame (ProgramFiles).
        /// </summary>
        private static IYDtmFunction Open(Frame frame, out Guid invokeId)
        {
            Environment.SetEnvironmentVariable("PROGRAMFILES(X86)", Path.Combine(Path.GetDirectoryName(typeof(FcwJobs).Assembly.Location), "ProgramFiles"));
            frame.Start(DatasetState.DatasetCreate);
            frame.GoOnline();
            return frame.OpenFunction(FcwFunctionId, out invokeId);
        }

        private static FcwResponseMessage Send(IYDtmFunction function, Guid invokeId, FcwRequestMessage request)
        {
            var response = (FcwDtmResponseMessage)Frame.SendToFunction(function, new FcwDtmRequestMessage(invokeId, request));
            if (response == null || response.FcwResponseMessage == null)
            {
                throw new InvalidOperationException(request.GetType().Name + " was not answered");
            }
            return response.FcwResponseMessage;
        }

        private static FluidOperatingRangeInfo Range(int category, double minP, double maxP, FluidStaticPressureUnits pUnit, double minT, double maxT)
        {
            return new FluidOperatingRangeInfo
            {
                FluidCat = category,
                MinimumPressure = minP,
                Pressure = new FluidStaticPressureDataValue(maxP, pUnit),
                AtmosphericPressure = new AtmosphericPressureDataValue { Value = 101.325, Unit = AtmosphericPressureUnits.KPaAbsolute },
                MinimumTemperature = minT,
                Temperature = new TemperatureDataValue(maxT, TemperatureUnits.Celsius),
                ReferencePressure = new AtmosphericPressureDataValue { Value = 101.325, Unit = AtmosphericPressureUnits.KPaAbsolute },
                ReferenceTemperature = new TemperatureDataValue(20, TemperatureUnits.Celsius),
            };
        }
    }
}
