// Stand-in for the FDT frame application: the jobs of the flow configuration wizard (FCW): the advanced function
// 20005 (part 018's FcwDtmFunction with the message handlers of part 110 and the engine Welbetor.IA.Fcw.Calculations)
// that the device type's AFP.config names, opened and sent the requests of the wizard pages.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Fdt.Dtm;
using Welbetor.IA.Dtm.AdvanceFunction.Interface;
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
            var text = SetNaturalGas(function, invokeId, input.Select(s => Convert.ToDouble(s, CultureInfo.InvariantCulture)).ToArray());
            text += GasTable(function, invokeId);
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
            SetNaturalGas(function, invokeId, input.Skip(1).Select(s => Convert.ToDouble(s, CultureInfo.InvariantCulture)).ToArray());
            File.WriteAllBytes(input[0], ((WriteBinaryFileResponseMessage)Send(function, invokeId, new WriteBinaryFileRequestMessage())).Data);
            var other = frame.OpenFunction(FcwFunctionId, out otherId);
            var opened = ((OpenBinaryFileResponseMessage)Send(other, otherId, new OpenBinaryFileRequestMessage(File.ReadAllBytes(input[0])))).FcwResultInfo;
            var fluid = ((GetFluidSetupInfoResponseMessage)Send(other, otherId, new GetFluidSetupInfoRequestMessage())).FluidSetupInfo;
            var text = string.Format("saved {0} bytes, opened: {1} {2}\n", new FileInfo(input[0]).Length, opened.Result, opened.Description);
            text += string.Format("fluid: {0} (type {1}, category {2})\n", fluid.UI_FluidName, fluid.UI_FluidType, fluid.UI_FluidCat);
            text += GasTable(other, otherId);
            frame.Host.Release(false);
            return text;
        }

        private static string SetNaturalGas(IYDtmFunction function, Guid invokeId, double[] v)
        {
            Send(function, invokeId, new SetFluidSetupInfoRequestMessage(new FluidSetupInformation { UI_FluidType = Gas, UI_FluidCat = NaturalGas, UI_FluidName = "Natural gas" }));
            var y21 = new List<double>(new double[21]);
            y21[0] = v[0];
            y21[1] = v[1];
            Send(function, invokeId, new SetNaturalGasSetupAgaInfoRequestMessage(y21, v[0] + v[1]));
            var range = (SetOperatingRangeInfoResponseMessage)Send(function, invokeId, new SetOperatingRangeInfoRequestMessage(Range(NaturalGas, v[2], v[3], FluidStaticPressureUnits.KPaGauge, v[4], v[5])));
            return string.Format(CultureInfo.InvariantCulture, "operating range: {0} {1}\n", range.ReturnValue, range.ErrorMessage);
        }

        /// <summary>The molecular weight, reference density and density table the function computes for the gas.</summary>
        private static string GasTable(IYDtmFunction function, Guid invokeId)
        {
            var physical = ((GetFluidPhysicalPropertyInitInfoResponseMessage)Send(function, invokeId, new GetFluidPhysicalPropertyInitInfoRequestMessage())).FluidPhysicalPropertySetupInitInfo;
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
        /// The wizard's read when it starts (GetModeSelectionInfo on HART): its DTM function reads the user, the tag,
        /// the transmitter parameters and the wizard's saved state (fcwdata) from the DTM's instance data (the offline
        /// data set), not from the device. A first wizard sets up the natural gas of FcwNaturalGas; the frame stores its
        /// wizard file as fcwdata in the instance data (as the wizard's save does); a second wizard starts and shows
        /// the gas. The frame first plays the device revision dialog that a new DTM instance opens on its first
        /// instance data access. Input: CH4 N2 minP maxP minT maxT.
        /// </summary>
        public static string FcwRead(Frame frame, string[] input)
        {
            Guid invokeId, otherId;
            var function = Open(frame, out invokeId);
            SelectRevision(frame);
            SetNaturalGas(function, invokeId, input.Select(s => Convert.ToDouble(s, CultureInfo.InvariantCulture)).ToArray());
            var file = ((WriteBinaryFileResponseMessage)Send(function, invokeId, new WriteBinaryFileRequestMessage())).Data;
            StoreFcwData(frame, file);
            var other = frame.OpenFunction(FcwFunctionId, out otherId);
            var mode = (GetModeSelectionInfoResponseMessage)Send(other, otherId, new GetModeSelectionInfoRequestMessage("HART", 1033));
            var setup = ((GetSetupModeInfoResponseMessage)Send(other, otherId, new GetSetupModeInfoRequestMessage())).SetupModeInfo;
            var fluid = ((GetFluidSetupInfoResponseMessage)Send(other, otherId, new GetFluidSetupInfoRequestMessage())).FluidSetupInfo;
            var text = string.Format("second wizard ({0}, flow calculation mode {1}) read the instance data\n", setup.BusID, mode.ModeSelectionInfo.Xmtr_SimpleFlowCalcMode);
            text += string.Format("fluid: {0} (type {1}, category {2})\n", fluid.UI_FluidName, fluid.UI_FluidType, fluid.UI_FluidCat);
            text += GasTable(other, otherId);
            frame.Host.Release(false);
            return text;
        }

        /// <summary>
        /// Stores a wizard file as the wizard's saved state (fcwdata) in the DTM's instance data, through the device
        /// model's instance data access as the wizards' SaveDataToDataset does (binary values are kept as they are).
        /// </summary>
        internal static void StoreFcwData(Frame frame, byte[] file)
        {
            var access = (IDataAccess)new DeviceDtm.Dtm.YFunctionAdaptor(frame.Model).InstanceDataAccess;
            access.EndWrite(access.BeginWrite(new List<Afp.WriteRequestInfo> { new Afp.WriteRequestInfo(Guid.NewGuid(), new Afp.Parameter("fcwdata", string.Empty)) { Value = new Afp.BinaryByteArrayValue(file) } }, null, null, null));
        }

        /// <summary>
        /// Plays the device revision dialog that a new DTM instance opens (modally) on its first data access: picks
        /// the default revision of FunctionInfo.xml (as the revision job does).
        /// </summary>
        internal static void SelectRevision(Frame frame)
        {
            var dialog = frame.Open(DeviceDtm.Dtm.KnownFunctions.WpfDeviceRevisionSelectionFunction.Id, new FrameUi());
            var customInfo = Frame.Send<DeviceDtm.Dtm.Messages.GetCustomInfoResponseMessage>(dialog, new DeviceDtm.Dtm.Messages.GetCustomInfoRequestMessage()).CustomInfo;
            customInfo.DevRevSwitch.SelectedDevRev = customInfo.DevRevSwitch.DefaultDevRev;
            Frame.Send<DeviceDtm.Dtm.Messages.SetCustomInfoResponseMessage>(dialog, new DeviceDtm.Dtm.Messages.SetCustomInfoRequestMessage(customInfo));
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
