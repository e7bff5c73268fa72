// Stand-in for the FDT frame application: the jobs of the OFC flow coefficient function. Over HART it is the advanced
// function 20006 of the device type's AFP.config (part 067's OfcDtmFunction and its request table
// HartRequestParameters.xml); on FOUNDATION fieldbus FlowNavigator FF opens it for an EJX910 (part 143's MainViewModel
// wires 037's AdvanceFunctionAdaptor, 143's FunctionAdaptor over part 064's block table, its OfcFunction with the
// request table FFRequestParameters.xml, and its UiDataAccessProxyAgent). The flow coefficient screen (part 094's
// FlowCoefficientViewModel) is WPF: the frame sends its requests in its order and keeps the values in the screen's own
// input and output models (InputViewModel, GasModel, OutputViewModel).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using Fdt.Dtm.CommonComponent.Infrastructure;
using Welbetor.IA.Dtm.FlowNavigator.Ofc.FF;
using Welbetor.IA.Dtm.FlowNavigator.Ofc.FF.AdvanceFunctionAdaptor;
using Welbetor.IA.Dtm.Ofc.Functions.Datatypes.Messages;
using Welbetor.IA.Ofc.Common.Utility;
using Welbetor.IA.Ofc.Datatypes;
using Welbetor.IA.Ofc.Datatypes.MessageInfos;
using Welbetor.IA.Ofc.Datatypes.Messages;
using Welbetor.IA.Ofc.Datatypes.Request;
using Welbetor.IA.Ofc.Datatypes.Units;
using Welbetor.IA.Ofc.Resource.Properties;
using Welbetor.IA.Ofc.UI.Common.Utility;
using Welbetor.IA.Ofc.UI.Models;
using Welbetor.IA.Ofc.UI.ViewModels;
using ValueType = Welbetor.Dds.Hart.ValueType;

namespace FdtFrame.Jobs
{
    public static class OfcJobs
    {
        private const int OfcFunctionId = 20006;

        /// <summary>
        /// The device variables of HartRequestParameters.xml (the code names none; the names are chosen), which the frame
        /// gives its HART DD and device as numbered parameters.
        /// </summary>
        private static readonly Tuple<string, ValueType, uint>[] HartVariables =
        {
            Tuple.Create("ofc_simulation_mode", ValueType.UNSIGNED, 1u),
            Tuple.Create("static_pressure_type", ValueType.UNSIGNED, 1u),
            Tuple.Create("differential_pressure_unit", ValueType.ENUMERATED, 1u),
            Tuple.Create("differential_pressure", ValueType.FLOAT, 4u),
            Tuple.Create("static_pressure_unit", ValueType.ENUMERATED, 1u),
            Tuple.Create("static_pressure", ValueType.FLOAT, 4u),
            Tuple.Create("external_temperature_unit", ValueType.ENUMERATED, 1u),
            Tuple.Create("external_temperature", ValueType.FLOAT, 4u),
            Tuple.Create("flow_rate_unit", ValueType.ENUMERATED, 1u),
            Tuple.Create("flow_rate", ValueType.FLOAT, 4u),
            Tuple.Create("density_unit", ValueType.ENUMERATED, 1u),
            Tuple.Create("density", ValueType.FLOAT, 4u),
            Tuple.Create("discharge_coefficient", ValueType.FLOAT, 4u),
            Tuple.Create("gas_expansion_factor", ValueType.FLOAT, 4u),
            Tuple.Create("reynolds_number", ValueType.FLOAT, 4u),
            Tuple.Create("viscosity", ValueType.FLOAT, 4u),
        };

        /// <summary>
        /// The OFC function over HART: opens the function 20006 online on a device whose DD describes the variables of
        /// HartRequestParameters.xml (units by HART unit code), and runs the flow coefficient screen on it (Execute).
        /// Input: differential pressure, its unit, static pressure, its unit, external temperature, its unit (as the
        /// screen takes them), then the device's values as variable=value.
        /// </summary>
        public static string Ofc(Frame frame, string[] input)
        {
            DemoDevice.AddParameters(frame, HartVariables);
            var pressure = new[] { Tuple.Create(12u, "kPa"), Tuple.Create(237u, "MPa"), Tuple.Create(7u, "bar") };
            DemoDevice.SetEnums("differential_pressure_unit", pressure);
            DemoDevice.SetEnums("static_pressure_unit", pressure);
            DemoDevice.SetEnums("external_temperature_unit", Tuple.Create(32u, "degC"), Tuple.Create(33u, "degF"));
            DemoDevice.SetEnums("flow_rate_unit", Tuple.Create(19u, "m3/h"), Tuple.Create(75u, "kg/h"));
            DemoDevice.SetEnums("density_unit", Tuple.Create(92u, "kg/m3"));
            foreach (var pair in input.Skip(6).Select(p => p.Split('=')))
            {
                int n = Array.FindIndex(HartVariables, v => v.Item1 == pair[0]);
                var value = HartVariables[n].Item2 == ValueType.FLOAT ? BitConverter.GetBytes(float.Parse(pair[1], CultureInfo.InvariantCulture)).Reverse() : new[] { byte.Parse(pair[1], CultureInfo.InvariantCulture) };
                DemoDevice.SetParameter(frame, n, value.ToArray());
            }
            UserInterfaceFunctionComponent ui;
            var function = frame.OpenOnlineFunction(OfcFunctionId, out ui);
            var text = string.Format("function {0}: {1}\n", OfcFunctionId, function.GetType().FullName);
            text += Execute(request => ((OfcDtmResponseMessage)Frame.SendToFunction(function, new OfcDtmRequestMessage(ui.InvokeId, request))).OfcResponseMessage, input);
            frame.CloseFunction(ui);
            return text + "device: " + string.Join(", ", new[] { 0, 3, 5, 7 }.Select(i => HartVariables[i].Item1 + " " + Program.Hex(DemoDevice.Parameter(frame, i)))) + "\n";
        }

        /// <summary>
        /// The OFC function on FF as FlowNavigator FF opens it for an EJX910: the frame connects its device, whose
        /// blocks hold the parameters of FFRequestParameters.xml as part 064's table places them, and runs the flow
        /// coefficient screen on 143's back end. Input as Ofc (units as the FF unit table labels them), the device's
        /// values as parameter=value (the parameter ids of part 064's table).
        /// </summary>
        public static string OfcFF(Frame frame, string[] input)
        {
            var table = new Welbetor.IA.FlowNavigator.FF.Ejx910.ParameterInfoBuilder(SystemUtil.IsJapanCurrentRegion()).GetParameterInfo();
            var requests = SerializationUtil.DeserializeDataContractFromFile<RequestInfoConfiguration>(typeof(OfcFunction).Assembly.GetManifestResourceStream(PathUtil.FF_REQUEST_PARAMETERS));
            var values = input.Skip(6).Select(p => p.Split('=')).ToDictionary(p => p[0], p => p[1]);
            foreach (var parameter in requests.RequestInfos.SelectMany(r => r.Parameters).Select(p => table[p.Parameter.ID]).Distinct())
            {
                string value;
                values.TryGetValue(parameter.ID, out value);
                var bytes = parameter.Type == Welbetor.IA.FlowNavigator.FF.Datatypes.ParameterValueType.Float
                    ? BitConverter.GetBytes(float.Parse(value ?? "0", CultureInfo.InvariantCulture)).Reverse().ToArray()
                    : BitConverter.GetBytes(uint.Parse(value ?? "0", CultureInfo.InvariantCulture)).Take(parameter.DataLength).Reverse().ToArray();
                frame.Device.Define(parameter.Block.Name, parameter.ParameterName, string.IsNullOrEmpty(parameter.ElementName) ? parameter.ParameterElementName : parameter.ElementName, bytes);
            }
            CommInterface.SetDevice(frame.Device);
            var functionAdaptor = new FunctionAdaptor();
            functionAdaptor.Initialize(new Welbetor.IA.Dtm.FlowNavigator.FF.Functions.AdvanceFunctionAdaptor());
            var function = new OfcFunction();
            function.Initialize(functionAdaptor);
            var agent = new UiDataAccessProxyAgent(function);
            var text = Execute(request => Send(agent, request), input);
            return text + string.Format("device: FTB.MODE_BLK.TARGET {0}, STB.SIMULATE_MODE {1}, STB.SIMULATE_DPRESS {2}\n",
                Read(frame, "FTB", "MODE_BLK", "TARGET"), Read(frame, "STB", "SIMULATE_MODE", ""), Read(frame, "STB", "SIMULATE_DPRESS", "VALUE"));
        }

        /// <summary>
        /// The flow coefficient screen as FlowCoefficientViewModel runs it: on start the protocol, the unit lists and
        /// current units, absolute or gauge static pressure and the sensor units; on Execute (input type SensorData, answered
        /// Yes) the typed values checked, sent with their units to the simulation, the simulated outputs read and shown
        /// (viscosity also in lb/ft sec, the screen's conversion), the flow coefficient log written and the static pressure
        /// label completed; on Close the simulation cancelled. Input: value and unit of differential pressure, static
        /// pressure, external temperature.
        /// </summary>
        private static string Execute(Func<OfcRequestMessage, OfcResponseMessage> send, string[] input)
        {
            var model = new InputViewModel();
            var fields = new[] { model.DifferentialPressure, model.StaticPressure, model.ExternalTemperature };
            model.SelectedProtocol = ((GetProtocolResponseMessage)send(new GetProtocolRequestMessage())).TargetProtocol;
            var units = ((GetUnitsResponseMessage)send(new GetUnitsRequestMessage())).UnitInfo;
            // InputViewModel.SetUnits adds the named units on the view's dispatcher (Dispatcher.Invoke(Action), which
            // Mono's WindowsBase lacks): the frame adds them as it does.
            Action<GasModel, IEnumerable<UnitItem>> setUnits = (field, items) =>
            {
                foreach (var item in (items ?? new UnitItem[0]).Where(u => u != null && !string.IsNullOrEmpty(u.Label)))
                {
                    field.Units.Add(new UnitItemModel { Index = item.Index, Label = item.Label });
                }
            };
            setUnits(model.DifferentialPressure, units.DifferentialPressureUnits);
            setUnits(model.StaticPressure, units.StaticPressureUnits);
            setUnits(model.ExternalTemperature, units.ExternalTemperatureUnits);
            setUnits(model.FlowRate, units.FlowRateUnits);
            setUnits(model.Density, units.DensityUnits);
            var current = ((GetCurrentUnitsResponseMessage)send(new GetCurrentUnitsRequestMessage())).CurrentUnitInfo;
            model.DifferentialPressure.CurrentUnit = model.DifferentialPressure.GetUnit(current.DifferentialPressureUnit);
            model.StaticPressure.CurrentUnit = model.StaticPressure.GetUnit(current.StaticPressureUnit);
            model.ExternalTemperature.CurrentUnit = model.ExternalTemperature.GetUnit(current.ExternalTemperatureUnit);
            var absolute = ((GetAbsoluteResponseMessage)send(new GetAbsoluteRequestMessage())).AbsoluteInfo;
            send(new GetCloseSimulationUnitsRequestMessage());
            model.SetCurrentUnitToComboBoxItem();
            var text = string.Format("protocol {0}, units: {1} pressure, {2} temperature, {3} flow rate, {4} density; current {5}; static pressure {6}\n", model.SelectedProtocol,
                model.StaticPressure.Units.Count, model.ExternalTemperature.Units.Count, model.FlowRate.Units.Count, model.Density.Units.Count,
                string.Join(" ", fields.Select(f => f.CurrentUnit == null ? "-" : f.CurrentUnit.Label)), absolute == null ? "-" : absolute.Value != 0 ? "absolute" : "gauge");

            model.SelectedInputType = FlowCoefficientInputType.SensorData;
            for (int i = 0; i < fields.Length; i++)
            {
                fields[i].InputValue = input[2 * i];
                fields[i].SelectedUnit = fields[i].Units.FirstOrDefault(u => u.Label == input[2 * i + 1]);
            }
            var errors = fields.Select(f => f["InputValue"]).Where(e => !string.IsNullOrEmpty(e)).ToList();
            if (!model.IsValid())
            {
                text += "refused: " + Errors.ErrorMessage2 + " " + string.Join(" ", errors) + "\n";
            }
            else
            {
                var open = (OpenSimulationResponseMessage)send(new OpenSimulationRequestMessage
                {
                    SimulateInfo = new SimulateInformation
                    {
                        DifferentialPressure = Convert.ToSingle(model.DifferentialPressure.InputValue, CultureInfo.CurrentCulture),
                        DifferentialPressureUnit = model.DifferentialPressure.SelectedUnit.Index,
                        StaticPressure = Convert.ToSingle(model.StaticPressure.InputValue, CultureInfo.CurrentCulture),
                        StaticPressureUnit = model.StaticPressure.SelectedUnit.Index,
                        ExternalTemperature = Convert.ToSingle(model.ExternalTemperature.InputValue, CultureInfo.CurrentCulture),
                        ExternalTemperatureUnit = model.ExternalTemperature.SelectedUnit.Index,
                    },
                });
                text += string.Format("open simulation: {0} of {1} written\n", open.ResponseInfos.Count(r => r != null && r.ErrorInfo == null), open.ResponseInfos.Count);
                foreach (var field in fields)
                {
                    field.CurrentUnit = field.SelectedUnit;
                }
                model.ConvertToStandardValue();
                var outputs = (GetSimulatedOutputResponseMessage)send(new GetSimulatedOutputRequestMessage());
                text += outputs == null ? "outputs: communication error\n" + Log(null) : Outputs(model, outputs.OutputInfo, ((GetStaticPressureResponseMessage)send(new GetStaticPressureRequestMessage())).Append, absolute != null && absolute.Value != 0);
            }

            var cancel = (CancelSimulationResponseMessage)send(new CancelSimulationRequestMessage
            {
                SimulateInfo = new SimulateInformation
                {
                    DifferentialPressure = Convert.ToSingle(model.DifferentialPressure.StandardInputValue, CultureInfo.CurrentCulture),
                    StaticPressure = Convert.ToSingle(model.StaticPressure.StandardInputValue, CultureInfo.CurrentCulture),
                    ExternalTemperature = Convert.ToSingle(model.ExternalTemperature.StandardInputValue, CultureInfo.CurrentCulture),
                },
            });
            return text + string.Format("cancel simulation: {0} of {1} written\n", cancel.ResponseInfos.Count(r => r != null && r.ErrorInfo == null), cancel.ResponseInfos.Count);
        }

        /// <summary>
        /// The outputs as the screen shows them: unit labels from the unit lists, the viscosity converted; and the flow
        /// coefficient log line that the screen writes with them.
        /// </summary>
        private static string Outputs(InputViewModel model, OutputInformation info, bool append, bool absolute)
        {
            Func<GasModel, uint, string> label = (field, code) => field.GetUnit(code) == null ? string.Empty : field.GetUnit(code).Label;
            var output = new OutputViewModel
            {
                DifferentialPressure = info.DifferentialPressure, DifferentialPressureUnit = label(model.DifferentialPressure, info.DifferentialPressureUnit),
                StaticPressure = info.StaticPressure, StaticPressureUnit = label(model.StaticPressure, info.StaticPressureUnit),
                ExternalTemperature = info.ExternalTemperature, ExternalTemperatureUnit = label(model.ExternalTemperature, info.ExternalTemperatureUnit),
                FlowRate = info.FlowRate, FlowRateUnit = label(model.FlowRate, info.FlowRateUnit), Density = info.Density, DensityUnit = label(model.Density, info.DensityUnit),
                DischargeCofficient = info.DischargeCofficient, GasExpansionFactor = info.GasExpansionFactor, ReynoldsNumber = info.ReynoldsNumber,
                Viscosity = info.Viscosity, ViscosityStandard = info.Viscosity,
            };
            output.ViscosityUnitChanged();
            var logged = Log(output);
            output.ViscosityUnit = ViscosityUnits.PoundPerFeetSecond;
            var staticUnit = output.StaticPressureUnit + (append ? " " + EnumUtil.ToEnumString(absolute ? PressureType.Abs : PressureType.Gauge) : string.Empty);
            return string.Format(CultureInfo.InvariantCulture,
                "outputs: differential pressure {0:G7} {1}, static pressure {2:G7} {3}, external temperature {4:G7} {5}, flow rate {6:G7} {7}, density {8:G7} {9}\n" +
                "discharge coefficient {10:G7}, gas expansion factor {11:G7}, Reynolds number {12:G7}, viscosity {13:G7} {14} = {15:G5} {16}\n",
                info.DifferentialPressure, output.DifferentialPressureUnit, info.StaticPressure, staticUnit,
                info.ExternalTemperature, output.ExternalTemperatureUnit, info.FlowRate, output.FlowRateUnit,
                info.Density, output.DensityUnit, info.DischargeCofficient, info.GasExpansionFactor, info.ReynoldsNumber,
                info.Viscosity, EnumUtil.ToEnumString(ViscosityUnits.PascalSecond), output.Viscosity, EnumUtil.ToEnumString(ViscosityUnits.PoundPerFeetSecond)) + logged;
        }

        /// <summary>
        /// Writes the flow coefficient log as the screen does once the outputs came (part 128's ModLog under the OFC
        /// resources' device name, the viscosity logged as mPa s or else cP; without outputs every value empty) and gives
        /// the line written (FlowCoeff.log under the common application data).
        /// </summary>
        private static string Log(OutputViewModel output)
        {
            string log = Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), @"Welbetor\DTMs\FlowNavigator\Logs"), "FlowCoeff.log");
            int result = output == null
                ? ModLog.WriteFlowCoefficientLog(Resources.DeviceName, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty)
                : ModLog.WriteFlowCoefficientLog(Resources.DeviceName, output.FlowRate, output.FlowRateUnit, output.DifferentialPressure, output.DifferentialPressureUnit, output.StaticPressure, output.StaticPressureUnit,
                    output.ExternalTemperature, output.ExternalTemperatureUnit, output.DischargeCofficient, output.GasExpansionFactor, output.ReynoldsNumber, output.Density, output.DensityUnit, output.Viscosity,
                    EnumUtil.ToEnumString(output.ViscosityData.DataValue.Unit == ViscosityUnits.mPa ? ViscosityUnits.mPa : ViscosityUnits.cP));
            return "log: " + (result == 0 ? File.ReadLines(log).Last() : "not written") + "\n";
        }

        /// <summary>Sends one request through 143's proxy agent, as the screen does, and waits for its answer (none: null).</summary>
        private static OfcResponseMessage Send(UiDataAccessProxyAgent agent, OfcRequestMessage request)
        {
            var answered = new ManualResetEvent(false);
            OfcResponseMessage response = null;
            agent.ProcessMessage(new List<OfcRequestMessage> { request }, responses => { response = responses.Single(); answered.Set(); });
            answered.WaitOne(10000);
            return response;
        }

        private static string Read(Frame frame, string block, string parameter, string element)
        {
            byte[] value;
            frame.Device.Read(block, parameter, element, out value);
            return Program.Hex(value);
        }
    }
}
