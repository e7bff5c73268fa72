// Stand-in for the FDT frame application: the jobs of the Rcct4 advanced functions of the device type's AFP.config:
// concentration (part 220, calculation of parts 054/123, coefficients written by the handlers of 228), Reynolds
// compensation (223), verification (224), backup (219), download (221) and event management (222), each opened as a
// user interface and handed its requests (YDeviceModel.ProcessUiMessage).
// The device parameters that a function reads or writes by name are given to the frame's HART DD and to the field
// device stand-in as one read and one write command by a two-byte parameter number (a write/read pair); where the
// function reads them from its parameter table (part 234), the job gives the table's variables.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Fdt.Dtm;
using Fdt.Dtm.CommonComponent.Infrastructure;
using Welbetor.Dds.Hart;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Dtm.AdvanceFunction.Interface;
using Welbetor.IA.Rcct.Common;
using Welbetor.IA.Rcct.Common.DataTypes;
using Welbetor.IA.Rcct.Common.DataTypes.Download;
using Welbetor.IA.Rcct.Common.Utilities;
using Welbetor.IA.Rcct.Dtm.Message;
using Welbetor.IA.Rcct.Dtm.Message.BackupRestore.Request;
using Welbetor.IA.Rcct.Dtm.Message.BackupRestore.Response;
using Welbetor.IA.Rcct.Dtm.Message.Concentration.Request;
using Welbetor.IA.Rcct.Dtm.Message.Concentration.Response;
using Welbetor.IA.Rcct.Dtm.Message.EventManagement.Request;
using Welbetor.IA.Rcct.Dtm.Message.EventManagement.Response;
using Welbetor.IA.Rcct.Dtm.Message.ReynoldsCompensation.Request;
using Welbetor.IA.Rcct.Dtm.Message.ReynoldsCompensation.Response;
using Welbetor.IA.Rcct.Dtm.Message.Verification.Request;
using Welbetor.IA.Rcct.Dtm.Message.Verification.Response;
using Welbetor.IA.Rcct4.Dtm.Parameters;
using Welbetor.IA.Rcct4.Message.Request;
using Welbetor.IA.Rcct4.Message.Response;
using YDDSHLib;
using ValueType = Welbetor.Dds.Hart.ValueType;

namespace FdtFrame.Jobs
{
    public static class Rcct4Jobs
    {
        /// <summary>
        /// Opens the standard concentration function 7000 and has it fit the density of a liquid over temperature.
        /// Input: the reference temperature (degC), then temperature:density pairs (degC:kg/m3).
        /// </summary>
        public static string Rcct4Concentration(Frame frame, string[] input)
        {
            var request = new Rcct4StandardCalculationRequestMessage
            {
                Revision = "RCCT4",
                XUnit = EnumUnit.kUnitDegC,
                YUnit = EnumUnit.kUnitKgCum,
                ReferenceTemperature = decimal.Parse(input[0], CultureInfo.InvariantCulture),
            };
            request.CalculationData.Add(new Calculation(input.Skip(1).Select(p => p.Split(':'))
                .Select(p => new DataPair(decimal.Parse(p[0], CultureInfo.InvariantCulture), decimal.Parse(p[1], CultureInfo.InvariantCulture))).ToList()) { ID = 0 });
            frame.Start(DatasetState.DatasetCreate);
            Guid invokeId;
            var function = frame.OpenFunction(7000, out invokeId);
            var response = (ConcentrationDtmResponseMessage)Frame.SendToFunction(function, new ConcentrationDtmRequestMessage(invokeId, request));
            var result = (Rcct4StandardCalculationResponseMessage)response.RcctBaseResponseMessage;
            var text = string.Format("function {0}: {1}\n", 7000, function.GetType().FullName);
            // The calculation logic of a revision is the one the RCCT configuration (part 214) names for it.
            text += result == null ? "calculation: no calculation logic configured for revision " + request.Revision + "\n" : "messages: " + result.BLErrorMessages + "\n";
            foreach (var r in result == null ? new List<Result>() : result.Results)
            {
                text += string.Format(CultureInfo.InvariantCulture, "reference density {0:0.00} kg/m3, A {1:0.000000} 1/degC, B {2:0.00000000} 1/degC2\n", r.ReferenceDensity, r.CoefA, r.CoefB);
            }
            frame.Host.Release(false);
            return text;
        }

        /// <summary>
        /// Opens the Reynolds compensation function 7012 online and has it write the fluid constant VK0 and the
        /// viscosity temperature coefficients VKT1, VKT2 (input, in this order) to the device, then reads them from it.
        /// </summary>
        public static string Rcct4Reynolds(Frame frame, string[] input)
        {
            var names = new[] { "VK0", "VKT1", "VKT2" };
            DemoDevice.AddParameters(frame, names.Select(n => Tuple.Create(n, ValueType.FLOAT, (uint)4)).ToArray());
            UserInterfaceFunctionComponent ui;
            var function = frame.OpenOnlineFunction(7012, out ui);
            var invokeId = ui.InvokeId;
            var values = input.Select(v => float.Parse(v, CultureInfo.InvariantCulture)).ToArray();
            var response = (ReynoldsCompensationWriteResponseMessage)Frame.SendToFunction(function,
                new ReynoldsCompensationWriteRequestMessage(invokeId) { VK0 = values[0], VK1 = values[1], VK2 = values[2] });
            var text = string.Format("function {0}: {1}\nwrite: {2}\n", 7012, function.GetType().FullName, response.IsSuccessed ? "ok" : "failed");
            for (int i = 0; i < names.Length; i++)
            {
                text += string.Format(CultureInfo.InvariantCulture, "device {0} = {1}\n", names[i], BitConverter.ToSingle(DemoDevice.Parameter(frame, i).Reverse().ToArray(), 0));
            }
            frame.CloseFunction(ui);
            return text;
        }

        /// <summary>
        /// Opens the backup function 7008 (sensor and user parameters) and has it save a backup of user parameters to a
        /// file, then reads the file. Input: the file, the sensor serial number, then name=value pairs.
        /// </summary>
        public static string Rcct4Backup(Frame frame, string[] input)
        {
            var parameters = input.Skip(2).Select((p, i) => new RcctConfigParametersInfo(i + 1, p.Split('=')[0], p.Split('=')[0], Datatype.String, i + 1) { Value = p.Split('=')[1] }).ToList();
            var data = new BackupParametersData(parameters, null, new DateTime(2026, 1, 1)) { SensorSerialNumber = input[1] };
            frame.Start(DatasetState.DatasetCreate);
            Guid invokeId;
            var function = frame.OpenFunction(7008, out invokeId);
            var response = (BackupToFileResponse)Frame.SendToFunction(function, new BackupToFileRequest(invokeId, input[0], data));
            var text = string.Format("function {0}: {1}\nbackup: {2}\n", 7008, function.GetType().FullName, response.IsSucessuful ? "ok" : "failed " + response.Details);
            var saved = SerializationHelper.DeserializeBackupData<BackupParametersData>(input[0]);
            text += string.Format("file: sensor {0}, {1:yyyy-MM-dd}\n", saved.SensorSerialNumber, saved.BackupExecutionTime);
            foreach (var p in saved.UserParameters)
            {
                text += string.Format("{0} {1} = {2}\n", p.ItemId, p.DDVariableName, p.Value);
            }
            frame.Host.Release(false);
            return text;
        }

        /// <summary>
        /// Opens the user parameter download function 7004 and has it restore a backup file to the device: it enters
        /// service mode (PROTECTION_key_code 21325) and checks the sensor type of the device against the backup.
        /// Input: the file and the scope of the restore (UserParameters, SensorParameters, Both).
        /// </summary>
        public static string Rcct4Download(Frame frame, string[] input)
        {
            DemoDevice.AddParameters(frame, Tuple.Create("PROTECTION_key_code", ValueType.UNSIGNED, (uint)2));
            UserInterfaceFunctionComponent ui;
            var function = frame.OpenOnlineFunction(7004, out ui);
            var invokeId = ui.InvokeId;
            var response = (RestoreParametersResponse)Frame.SendToFunction(function,
                new RestoreParametersRequest(invokeId, input[0], (BackupScope)Enum.Parse(typeof(BackupScope), input[1])));
            var key = DemoDevice.Parameter(frame, 0);
            frame.CloseFunction(ui);
            return string.Format("function {0}: {1}\nrestore: {2} {3}\ndevice PROTECTION_key_code = {4}\n", 7004, function.GetType().FullName,
                response.IsSucessuful ? "ok" : "failed", (response.Details ?? "").Split('\n')[0], key[0] << 8 | key[1]);
        }



        /// <summary>
        /// Downloads user (function 7004) or sensor parameters (7005) from a backup file to the device online: the backup
        /// function 7008 saves the given values to the file, typed as the parameter table (ConfigParameters.xml) gives
        /// them; the download function checks the file against the device (sensor type; user parameters: I/O type and
        /// SI option, items 50 and 650 of the file) and writes the file's values in the table's download order in
        /// service and factory mode; the backup function reads the table's parameters back from the device. The
        /// frame's DD and device hold the variables of the table. Input: the file, UserParameters or SensorParameters,
        /// then name=value pairs.
        /// </summary>
        public static string Rcct4DownloadParameters(Frame frame, string[] input)
        {
            return DownloadParameters(frame, input, 7004, "ConfigParameters.xml");
        }

        /// <summary>
        /// As rcct4downloadparameters, with the second download functions (7009 user, 7010 sensor parameters) and their
        /// table ConfigParameters2.xml: the download enters service mode only, factory mode for a factory parameter's group.
        /// </summary>
        public static string Rcct4DownloadParameters2(Frame frame, string[] input)
        {
            return DownloadParameters(frame, input, 7009, "ConfigParameters2.xml");
        }

        /// <summary>The download of rcct4downloadparameters by the user parameter function given (the sensor one follows it) and its table.</summary>
        private static string DownloadParameters(Frame frame, string[] input, int userFunctionId, string tableName)
        {
            var table = ParametersConfigUtility.GetParams<RcctConfigParametersConfiguration>("Welbetor.IA.Rcct4.Dtm.Parameters.ParameterConfig." + tableName);
            var entries = table.UserParameters.Concat(table.SensorParameters).ToList();
            var variables = entries.GroupBy(p => p.DDVariableName).Select(g => Variable(g.Key, g.First().ConfigDatatype));
            DemoDevice.AddParameters(frame, new[] { Tuple.Create("PROTECTION_key_code", ValueType.UNSIGNED, (uint)2) }.Concat(variables).ToArray());
            var sensor = input[1] == BackupScope.SensorParameters.ToString();
            var values = input.Skip(2).Select(v => v.Split('=')).Select(v => entries.Where(p => p.DDVariableName == v[0]).Select(p => new RcctConfigParametersInfo(p.ItemId, p.DDVariableName, p.ParameterItemName, p.ConfigDatatype, p.DownloadOrder)
            {
                Value = p.ConfigDatatype == Datatype.Float ? float.Parse(v[1], CultureInfo.InvariantCulture) : p.ConfigDatatype == Datatype.Enumerator ? new EnumEntryStub { Index = uint.Parse(v[1]), Label = v[1] } : (object)v[1],
            }).First()).ToList();
            var data = new BackupParametersData(sensor ? new List<RcctConfigParametersInfo>() : values, sensor ? values : new List<RcctConfigParametersInfo>(), new DateTime(2026, 1, 1));
            UserInterfaceFunctionComponent ui;
            var backup = frame.OpenOnlineFunction(7008, out ui);
            var saved = (BackupToFileResponse)Frame.SendToFunction(backup, new BackupToFileRequest(ui.InvokeId, input[0], data));
            UserInterfaceFunctionComponent download;
            var function = frame.OpenFunction(sensor ? userFunctionId + 1 : userFunctionId, out download);
            var check = (RestoreParametersResponse)Frame.SendToFunction(function, new RestoreParametersRequest(download.InvokeId, input[0], sensor ? BackupScope.SensorParameters : BackupScope.UserParameters));
            var response = (ConfirmedDownloadResponse)Frame.SendToFunction(function, new ConfirmedDownloadRequest(download.InvokeId) { BackupFileLocation = input[0] });
            frame.Host.CloseUserInterface(download);
            var read = (BackupParametersResponse)Frame.SendToFunction(backup, new BackupParametersRequest(ui.InvokeId, BackupScope.Both));
            var text = string.Format("function {0}: {1}\nsave: {2}\ncheck: {3}, sensor type mismatch {4}, I/O type mismatch {5}, units compatible {6}\ndownload: {7}\n",
                sensor ? userFunctionId + 1 : userFunctionId, function.GetType().FullName, saved.IsSucessuful ? "ok" : "failed", check.IsSucessuful ? "ok" : "failed " + check.Details,
                check.IsSensorTypeMismatch, check.IsIOTypeMismatch, check.IsUnitsCompatible, response.IsSucessuful ? "ok" : "failed " + response.Details);
            text += string.Format("read back: {0}\n", read.IsSucessuful ? "ok" : "failed");
            foreach (var p in read.IsSucessuful ? (sensor ? read.BackupData.SensorParameters : read.BackupData.UserParameters).Where(p => p.DownloadOrder.HasValue).OrderBy(p => p.DownloadOrder) : Enumerable.Empty<RcctConfigParametersInfo>())
            {
                text += string.Format(CultureInfo.InvariantCulture, "order {0} {1} = {2}\n", p.DownloadOrder, p.DDVariableName, p.Value is EnumEntryStub ? ((EnumEntryStub)p.Value).Index : p.Value);
            }
            var key = DemoDevice.Parameter(frame, 0);
            frame.CloseFunction(ui);
            return text + string.Format("device PROTECTION_key_code = {0} after {1} writes\n", key[0] << 8 | key[1], frame.Device.ConfigChangeCounter);
        }

        /// <summary>
        /// Opens the standard concentration function 7000 online: fits the density of the carrier and of the product over
        /// temperature, writes the coefficients to a set of the device and reads them back. Input: the set number, its
        /// name, the reference temperature (degC), the carrier's temperature:density pairs, "/", the product's.
        /// </summary>
        public static string Rcct4ConcentrationWrite(Frame frame, string[] input)
        {
            var variables = ConcentrationVariables(frame, "RCCT4StdParameters.xml", "RCCT4CommonParameters.xml");
            UserInterfaceFunctionComponent ui;
            var function = frame.OpenOnlineFunction(7000, out ui);
            var write = StandardWrite(function, ui.InvokeId, "RCCT4", input);
            return ConcentrationReadBack(frame, function, ui, int.Parse(input[0]), variables, write.HasError, write.ErrorInformation);
        }

        /// <summary>
        /// Opens the standard concentration function 7000 online and has it read the units of a set as its download
        /// does before the write (density, temperature and the set's concentration unit: 9031, 9032 and 9032 + set of
        /// RCCT4CommonParameters.xml), then write the density and temperature units given (9037, 9038), as the download
        /// does where they differ. Input: the set number, the density and temperature units to write (EnumUnit
        /// names), then the unit codes the device holds (variable=code).
        /// </summary>
        public static string Rcct4ConcentrationUnits(Frame frame, string[] input)
        {
            var variables = ConcentrationVariables(frame, "RCCT4StdParameters.xml", "RCCT4CommonParameters.xml");
            foreach (var p in input.Skip(3).Select(p => p.Split('=')))
            {
                DemoDevice.SetParameter(frame, variables.FindIndex(v => v.Item1 == p[0]), new[] { byte.Parse(p[1]) });
            }
            UserInterfaceFunctionComponent ui;
            var function = frame.OpenOnlineFunction(7000, out ui);
            var deviceTypeId = VersionUtility.GetDtmInformation(ui.GetDtmTypeInfo().ProductName).DeviceTypeId;
            var read = (ReadDeviceUnitDtmResponseMessage)Frame.SendToFunction(function, new ReadDeviceUnitDtmRequestMessage(ui.InvokeId, int.Parse(input[0]), deviceTypeId));
            var write = (WriteDensTempUnitDtmResponseMessage)Frame.SendToFunction(function, new WriteDensTempUnitDtmRequestMessage(ui.InvokeId,
                (EnumUnit)Enum.Parse(typeof(EnumUnit), input[1]), (EnumUnit)Enum.Parse(typeof(EnumUnit), input[2])));
            var text = string.Format("function {0}: {1}\nread units of set {2}: {3}\nwrite units: {4}\n", 7000, function.GetType().FullName, input[0],
                read == null ? "no answer" : string.Format("density {0}, temperature {1}, concentration {2}", read.DensityUnit, read.TemperatureUnit, read.ConcentrationUnit),
                write.HasError ? "failed " + write.ErrorInformation.Message : "ok");
            text += string.Join(", ", new[] { "DENSITY_unit", "TemprtureUnit" }.Select(n => "device " + n + " = " + DemoDevice.Parameter(frame, variables.FindIndex(v => v.Item1 == n))[0])) + "\n";
            frame.CloseFunction(ui);
            return text;
        }

        /// <summary>
        /// As rcct4concentrationwrite, with the RCCT3 standard function (part 220; the RCCT3 device's AFP.config names it
        /// for 7000) on the device model's function adaptor: it writes the reference temperature and the coefficients
        /// to 2000 to 2006 of RCCT3StdParameters.xml. Prints the function's check (2002, EDFKO) and the values as the
        /// device holds them. Input as for rcct4concentrationwrite (the RCCT3 writes no set).
        /// </summary>
        public static string Rcct3ConcentrationWrite(Frame frame, string[] input)
        {
            var variables = ConcentrationVariables(frame, "RCCT3StdParameters.xml", "RCCT3CommonParameters.xml");
            var invokeId = Guid.NewGuid();
            var function = OpenRcct3Function(frame, new Welbetor.IA.Rcct4.Dtm.Function.Concentration.RCCT3StandardDtmFunction());
            var write = StandardWrite(function, invokeId, "RCCT3", input);
            var text = Rcct3ReadBack(function, invokeId, int.Parse(input[0]), write.HasError, write.ErrorInformation) + "device " + DeviceFloats(frame, variables, 0, 7) + "\n";
            frame.Stop();
            return text;
        }

        /// <summary>
        /// Has the standard concentration function fit the density of the carrier and of the product over temperature
        /// and write the coefficients to the set. Input as for rcct4concentrationwrite.
        /// </summary>
        private static WriteStandardCoefficientsDtmResponseMessage StandardWrite(IYDtmFunction function, Guid invokeId, string revision, string[] input)
        {
            var request = new Rcct4StandardCalculationRequestMessage
            {
                Revision = revision, XUnit = EnumUnit.kUnitDegC, YUnit = EnumUnit.kUnitKgCum,
                ReferenceTemperature = decimal.Parse(input[2], CultureInfo.InvariantCulture),
            };
            var fluids = string.Join(" ", input.Skip(3)).Split('/');
            for (int i = 0; i < fluids.Length; i++)
            {
                request.IDReferences.Add(new IDReference { ID = i, Label = i == 0 ? "Carrier" : "Product" });
                request.CalculationData.Add(new Calculation(RcctJobs.Pairs(fluids[i].Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))) { ID = i });
            }
            var result = (Rcct4StandardCalculationResponseMessage)((ConcentrationDtmResponseMessage)Frame.SendToFunction(function, new ConcentrationDtmRequestMessage(invokeId, request))).RcctBaseResponseMessage;
            var coefficients = result.Results.Select(r => new StandardCoefficientInfo(r.CoefA, r.CoefB, r.ReferenceDensity)).ToList();
            return (WriteStandardCoefficientsDtmResponseMessage)Frame.SendToFunction(function, new WriteStandardCoefficientsDtmRequestMessage(invokeId,
                new SetInfoArgs(int.Parse(input[0]), input[1]), (float)request.ReferenceTemperature, new StandardCoefficientArgs(coefficients[0], coefficients[coefficients.Count - 1])));
        }

        /// <summary>
        /// Opens the advanced concentration function 7001 online: fits the concentration over the density at each
        /// temperature, writes the coefficients to a set of the device and reads them back. Input: the set number, its
        /// name, then for each temperature, separated by "/": the temperature (degC), the reference density (kg/m3) and
        /// density:concentration pairs (kg/m3:%).
        /// </summary>
        public static string Rcct4AdvancedConcentrationWrite(Frame frame, string[] input)
        {
            var variables = ConcentrationVariables(frame, "RCCT4AdvParameters.xml", "RCCT4CommonParameters.xml");
            UserInterfaceFunctionComponent ui;
            var function = frame.OpenOnlineFunction(7001, out ui);
            var write = AdvancedWrite(function, ui.InvokeId, "RCCT4", input);
            return ConcentrationReadBack(frame, function, ui, int.Parse(input[0]), variables, write.HasError, write.ErrorInformation);
        }

        /// <summary>
        /// As rcct4advancedconcentrationwrite, with the RCCT3 advanced function (part 220; the RCCT3 device's AFP.config
        /// names it for 7001) on the device model's function adaptor: for each temperature it selects the temperature's
        /// index (13009 of RCCT3AdvParameters.xml), then writes its values (13010 to 13014), which the device holds for
        /// each index. Prints the function's check (13011, of the temperature selected last) and the values of each
        /// index as the device holds them. Input as for rcct4advancedconcentrationwrite (the RCCT3 writes no set).
        /// </summary>
        public static string Rcct3AdvancedConcentrationWrite(Frame frame, string[] input)
        {
            var variables = ConcentrationVariables(frame, "RCCT3AdvParameters.xml", "RCCT3CommonParameters.xml");
            var numbers = Enumerable.Range(0, 6).Select(DemoDevice.Number).ToArray();
            frame.Device.DefineHartRecords(DemoDevice.ParameterReadCommand, numbers[0], numbers.Skip(1).ToArray());
            var invokeId = Guid.NewGuid();
            var function = OpenRcct3Function(frame, new Welbetor.IA.Rcct4.Dtm.Function.Concentration.RCCT3AdvancedDtmFunction());
            var write = AdvancedWrite(function, invokeId, "RCCT3", input);
            var text = Rcct3ReadBack(function, invokeId, int.Parse(input[0]), write.HasError, write.ErrorInformation);
            byte[] data;
            for (byte index = 0; index < string.Join(" ", input.Skip(2)).Split('/').Length; index++)
            {
                frame.Device.Hart(DemoDevice.ParameterWriteCommand, numbers[0].Concat(new[] { index }).ToArray(), out data);
                text += string.Format("device {0} = {1}: ", variables[0].Item1, index) + DeviceFloats(frame, variables, 1, 5) + "\n";
            }
            frame.Stop();
            return text;
        }

        /// <summary>Goes online and initializes the RCCT3 function on the device model's function adaptor.</summary>
        private static IYDtmFunction OpenRcct3Function(Frame frame, IYDtmFunction function)
        {
            frame.Start(DatasetState.DatasetCreate);
            frame.GoOnline();
            function.Initialize(((DeviceDtm.Dtm.YDtmFunctionsManager)frame.Model.DtmFunctionsManager).GetYFunctionAdaptor);
            return function;
        }

        /// <summary>Prints the write's result and the RCCT3 function's check of the coefficients.</summary>
        private static string Rcct3ReadBack(IYDtmFunction function, Guid invokeId, int set, bool hasError, ErrorInformation error)
        {
            var check = (ReadCoefficientDtmResponseMessage)Frame.SendToFunction(function, new ReadCoefficientDtmRequestMessage(invokeId, set));
            return string.Format("function: {0}\nwrite: {1}\nread: has coefficients: {2}\n", function.GetType().FullName,
                hasError ? "failed " + (error == null ? "" : error.Message.Split('\n')[0]) : "ok", check == null ? "no answer" : check.HasCoefficient.ToString());
        }

        /// <summary>The float variables of the given indexes (from 0) as the device holds them: "name = value, ...".</summary>
        private static string DeviceFloats(Frame frame, List<Tuple<string, ValueType, uint>> variables, int start, int count)
        {
            return string.Join(", ", Enumerable.Range(start, count).Select(i => string.Format(CultureInfo.InvariantCulture, "{0} = {1}",
                variables[i].Item1, BitConverter.ToSingle(DemoDevice.Parameter(frame, i).Reverse().ToArray(), 0))));
        }

        /// <summary>
        /// Has the advanced concentration function fit the concentration over the density at each temperature and write
        /// the coefficients to the set. Input as for rcct4advancedconcentrationwrite.
        /// </summary>
        internal static WriteAdvancedCoefficientsDtmResponseMessage AdvancedWrite(IYDtmFunction function, Guid invokeId, string revision, string[] input)
        {
            var request = new Rcct4AdvancedCalculationRequestMessage { Revision = revision, XUnit = EnumUnit.kUnitDegC, YUnit = EnumUnit.kUnitKgCum };
            var temperatures = string.Join(" ", input.Skip(2)).Split('/').Select(t => t.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)).ToList();
            for (int i = 0; i < temperatures.Count; i++)
            {
                // The temperatures are numbered from 1, as the concentration UI (part 028) numbers its columns.
                request.IDReferences.Add(new IDReference { ID = i + 1, Label = temperatures[i][0] });
                request.CalculationData.Add(new Calculation(RcctJobs.Pairs(temperatures[i].Skip(2))) { ID = i + 1, ReferenceDensity = decimal.Parse(temperatures[i][1], CultureInfo.InvariantCulture) });
            }
            var result = (Rcct4AdvancedCalculationResponseMessage)((ConcentrationDtmResponseMessage)Frame.SendToFunction(function, new ConcentrationDtmRequestMessage(invokeId, request))).RcctBaseResponseMessage;
            var coefficients = result.Results.Select(r => new AdvancedCoefficientArgs(request.IDReferences.First(d => d.ID == r.ID), r.CoefA, r.CoefB, r.CoefC, r.CoefD)).ToList();
            return (WriteAdvancedCoefficientsDtmResponseMessage)Frame.SendToFunction(function, new WriteAdvancedCoefficientsDtmRequestMessage(invokeId,
                new Rcct4AdvancedDownloadRequestMessage(new SetInfoArgs(int.Parse(input[0]), input[1]), coefficients, EnumUnit.kUnitDegC, EnumUnit.kUnitKgCum, EnumUnit.kUnitConcWtPerc)));
        }

        /// <summary>
        /// Gives the frame's DD and device the variables of the concentration function's parameter table and of the
        /// common table (as the function loads them) and returns them in their order.
        /// </summary>
        internal static List<Tuple<string, ValueType, uint>> ConcentrationVariables(Frame frame, params string[] tables)
        {
            var variables = tables.SelectMany(t => ParametersConfigUtility.GetParams<RcctParameterConfiguration>("Welbetor.IA.Rcct4.Dtm.Parameters.ParameterConfig." + t).Parameters)
                .Select(p => Variable(p.Parameter.ID, p.DataType)).ToList();
            DemoDevice.AddParameters(frame, variables.ToArray());
            return variables;
        }

        /// <summary>
        /// Prints the write's result, then reads back: the function's check of the set's coefficients, the set names it
        /// reads, and the set's values as the device holds them (those written: the variables of the set that are not 0).
        /// </summary>
        private static string ConcentrationReadBack(Frame frame, IYDtmFunction function, UserInterfaceFunctionComponent ui, int set, List<Tuple<string, ValueType, uint>> variables, bool hasError, ErrorInformation error)
        {
            return string.Format("function {0}: {1}\nwrite: {2}\n", function is Welbetor.IA.Rcct4.Dtm.Function.Concentration.StandardDtmFunction ? 7000 : 7001, function.GetType().FullName,
                hasError ? "failed " + (error == null ? "" : error.Message.Split('\n')[0]) : "ok") + ConcentrationRead(frame, function, ui, set, variables);
        }

        /// <summary>The read back of ConcentrationReadBack; closes the function.</summary>
        internal static string ConcentrationRead(Frame frame, IYDtmFunction function, UserInterfaceFunctionComponent ui, int set, List<Tuple<string, ValueType, uint>> variables)
        {
            var text = "";
            var check = (ReadCoefficientDtmResponseMessage)Frame.SendToFunction(function, new ReadCoefficientDtmRequestMessage(ui.InvokeId, set));
            var sets = (ReadSetInfoDtmResponseMessage)Frame.SendToFunction(function, new ReadSetInfoDtmRequestMessage(ui.InvokeId));
            text += string.Format("read: set {0} has coefficients: {1}; set names: {2}\n", set, check == null ? "no answer" : check.HasCoefficient.ToString(),
                sets == null ? "no answer" : string.Join(", ", sets.SetInfo.Select(s => s.SetNumber + " " + s.SetName)));
            for (int i = 0; i < variables.Count; i++)
            {
                var value = DemoDevice.Parameter(frame, i);
                if (variables[i].Item1.EndsWith("_set" + set) && value.Any(b => b != 0))
                {
                    text += string.Format(CultureInfo.InvariantCulture, "device {0} = {1}\n", variables[i].Item1, variables[i].Item2 == ValueType.FLOAT ? (object)BitConverter.ToSingle(value.Reverse().ToArray(), 0)
                        : variables[i].Item2 == ValueType.ASCII ? System.Text.Encoding.ASCII.GetString(value).TrimEnd('\0', ' ') : value[0]);
                }
            }
            frame.CloseFunction(ui);
            return text;
        }

        /// <summary>
        /// Opens the event management function 7006 online and has it read the events of a type from the device (status
        /// bit, NE107 status, device behaviour, acknowledge behaviour, event setting), write the changed settings and
        /// read the events again. The frame's DD and device hold the variables of the function's event table.
        /// Input: the event type (SystemAlarm, ProcessAlarm, SettingsAlarm, Warning, Information), device values
        /// (variable=hex bytes), then changes (alarm id.DeviceBehavior|AckBehavior|EventSetting=value).
        /// </summary>
        public static string Rcct4EventManagement(Frame frame, string[] input)
        {
            return EventManagement(frame, input, 7006, "EventsMngtParameters.xml");
        }

        /// <summary>As rcct4eventmanagement, with the second event management function 7011 and its table EventsMngtParameters2.xml.</summary>
        public static string Rcct4EventManagement2(Frame frame, string[] input)
        {
            return EventManagement(frame, input, 7011, "EventsMngtParameters2.xml");
        }

        private static string EventManagement(Frame frame, string[] input, int functionId, string tableName)
        {
            var table = ParametersConfigUtility.GetParams<RcctEventParametersConfiguration>("Welbetor.IA.Rcct4.Dtm.Parameters.ParameterConfig." + tableName).Parameters.ToList();
            var names = table.SelectMany(e => new[] { e.EventStatusDDVariable, e.NamurStatusDDVariable, e.DeviceBehavior.DDVariable, e.AckBehavior.DDVariable, e.EventSetting.DDVariable }).Distinct().ToList();
            DemoDevice.AddParameters(frame, names.Select(n => table.Any(e => e.EventStatusDDVariable == n) ? Tuple.Create(n, ValueType.BIT_ENUMERATED, (uint)1) : Tuple.Create(n, ValueType.ENUMERATED, (uint)1)).ToArray());
            var changes = input.Skip(1).Where(p => p.Split('=')[0].Contains('.')).ToList();
            foreach (var p in input.Skip(1).Except(changes))
            {
                DemoDevice.SetParameter(frame, names.IndexOf(p.Split('=')[0]), QualeNorJobs.Bytes(p.Split('=')[1]));
            }
            frame.Ui = new FrameDialogs();
            UserInterfaceFunctionComponent ui;
            var function = frame.OpenOnlineFunction(functionId, out ui);
            var eventType = (EventType)Enum.Parse(typeof(EventType), input[0]);
            var read = (EventParameterListResponse)Frame.SendToFunction(function, new EventParameterListRequest(ui.InvokeId, eventType));
            var text = string.Format("function {0}: {1}\n", functionId, function.GetType().FullName) + Events("read", read.HasError, read.ParameterList);
            if (changes.Count > 0)
            {
                foreach (var c in changes)
                {
                    var setting = (EventSettingData)typeof(RCCTEventParametersInfo).GetProperty(c.Split('=')[0].Split('.')[1])
                        .GetValue(read.ParameterList.First(e => e.AlarmID == int.Parse(c.Split('.')[0])));
                    setting.Value = int.Parse(c.Split('=')[1]);
                }
                var write = (EventParametersWriteResponse)Frame.SendToFunction(function, new EventParametersWriteRequest(ui.InvokeId) { Parameters = read.ParameterList });
                text += "write: " + (write.HasError ? "failed " + (write.ErrorDetails ?? "").Split('\n')[0].Trim() : "ok") + "\n";
                read = (EventParameterListResponse)Frame.SendToFunction(function, new EventParameterListRequest(ui.InvokeId, eventType));
                text += Events("read back", read.HasError, read.ParameterList);
            }
            text += "progress: " + string.Join(", ", ((FrameDialogs)frame.Ui).Progress) + "\n";
            frame.CloseFunction(ui);
            return text;
        }

        private static string Events(string step, bool hasError, List<RCCTEventParametersInfo> events)
        {
            return string.Format("{0}: {1}\n", step, hasError ? "failed" : "ok") + string.Concat((events ?? new List<RCCTEventParametersInfo>()).Select(e => string.Format(
                "{0} {1}: status {2}, NE107 {3}, device behaviour {4}, acknowledge {5}, setting {6}\n", e.AlarmID, e.AlarmLabel, e.Status ? "on" : "off",
                e.NE107Status, e.DeviceBehavior.Value, e.AckBehavior.Value, e.EventSetting.Value)));
        }


        /// <summary>The DD variable the frame's device holds for a parameter of the given type: a float, a one-byte enumeration, unsigned or integer, else text.</summary>
        private static Tuple<string, ValueType, uint> Variable(string name, Datatype type)
        {
            return type == Datatype.Float ? Tuple.Create(name, ValueType.FLOAT, (uint)4) : type == Datatype.Enumerator ? Tuple.Create(name, ValueType.ENUMERATED, (uint)1)
                : type == Datatype.UInt ? Tuple.Create(name, ValueType.UNSIGNED, (uint)1) : type == Datatype.Int ? Tuple.Create(name, ValueType.INTEGER, (uint)1) : Tuple.Create(name, ValueType.ASCII, (uint)16);
        }
    }
}
