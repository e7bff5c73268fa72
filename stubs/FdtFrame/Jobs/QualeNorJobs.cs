// Stand-in for the FDT frame application: the jobs of the QualeNor device functions. The FF device status of the
// EJX910 (part 053's devices over 112's FFDevice and 063's variables) and the DYF service panel 1 (part 101 over 144),
// both read through CommInterface of part 075; the loop test's communication data models (002's generic model,
// command 40; 372101's LoopTest2, commands 130/140, part 159); the write protect and the signal characterizer table of
// the device part that 002's view models load by name (022 for device type 375D revision 01); the DYF FF device status
// (035), the EJX910 TORSADEX (089) and FF service panels 1 and 2 (105), the DYF service panel 2 (101), 371201's loop
// test models of its second to fourth output (158) and 371a01's (147); the HART device status of the device part's
// status definition (002's DeviceStatusConfigFile). The plug-in classes
// (IAdvInterface: a WPF FrameworkElement in its signature) and the views and view models of 002 hold WPF types and do
// not load under Mono: the frame does their part.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using DeviceDtm.Dtm.Messages;
using Fdt.Dtm;
using QualeNor.DeviceStatus.Model.FF;
using Welbetor.Dds.Hart;
using Welbetor.Dtm.QualeNor.LoopTestGeneric;
using YDDSHLib;

namespace FdtFrame.Jobs
{
    public static class QualeNorJobs
    {
        /// <summary>
        /// The device status of an EJX910 FF device as part 053's plug-in builds it (its factory CreateDevice: the
        /// device of the revision, EJX910Rev1Device or EJX910Rev2Device, then FFDevice.LoadParameter) and the status
        /// view uploads it (FFDevice.Upload: every variable read from the device): each diagnostic item whose mask is
        /// set in its status word. The plug-in class itself (053 DeviceStatus, an IAdvInterface whose
        /// CreateQualeNorWindow returns a WPF FrameworkElement) does not load under Mono, so the frame takes the
        /// device class its factory names. The device holds every parameter the model reads (0 unless given).
        /// Input: device revision (1 or 2), then status words as the device holds them, NAME=hex bytes (FF bit string:
        /// bit n of the word is bit 7 - n % 8 of byte n / 8, e.g. DEVICE_STATUS_2=00000001 sets mask 0x80000000).
        /// </summary>
        public static string Ejx910Status(Frame frame, string[] input)
        {
            var type = typeof(QualeNor.DeviceStatus.EJX910.EJX910Rev1Device).Assembly.GetType("QualeNor.DeviceStatus.EJX910.EJX910Rev" + input[0] + "Device");
            if (type == null)
                return "device EJX910 revision " + input[0] + ": not supported\n";
            return FfStatus(frame, (FFDevice)Activator.CreateInstance(type), input.Skip(1));
        }

        /// <summary>
        /// The device status of a DYF FF device (part 035's plug-in over 112's FFDevice: its factory CreateDevice gives
        /// DYFRev3Device for device type 9 revision 3, the only one it supports), as Ejx910Status. Input: status words as
        /// the device holds them, NAME=hex bytes (FF bit strings).
        /// </summary>
        public static string DyfStatus(Frame frame, string[] input)
        {
            return FfStatus(frame, new QualeNor.DeviceStatus.DYF.DYFRev3Device(), input);
        }

        private static string FfStatus(Frame frame, FFDevice device, IEnumerable<string> input)
        {
            device.LoadParameter();
            var words = input.ToDictionary(i => i.Split('=')[0], i => i.Split('=')[1]);
            foreach (var variable in device.Variables)
            {
                string hex;
                var value = words.TryGetValue(variable.Name ?? "", out hex) ? Enumerable.Range(0, 4).Select(i => Convert.ToByte(hex.PadLeft(8, '0').Substring(2 * i, 2), 16)).ToArray() : new byte[Math.Max(variable.BytesSize, 1)];
                frame.Device.Define(variable.BlockTag, variable.ParameterName, variable.SubParameterName ?? "", value);
                frame.Device.SetEnumList(variable.BlockTag, variable.ParameterName, variable.SubParameterName ?? "", new FieldDevice.EnumItem[0]);
            }
            CommInterface.SetDevice(frame.Device);
            string text;
            try
            {
                text = string.Format("device: {0} ({1} variables), upload: {2}\n", device.GetType().Name, device.Variables.Count, device.Upload() ? "ok" : "failed");
            }
            finally
            {
                CommInterface.SetDevice(null);
            }
            foreach (var status in device.StatusValues)
                text += string.Format("{0} = {1:X8}\n", status.Name, status.Value);
            foreach (var group in device.DiagnosticGroups)
            {
                var on = group.Value.Where(d => d.Status > QualeNor.DeviceStatus.Status.None).ToList();
                text += string.Format("{0}: {1}\n", group.Key, on.Count == 0 ? "None" : on.Max(d => d.Status).ToString());
                foreach (var item in on)
                    text += string.Format("  {0} {1}: {2}\n", item.Status, item.Alarm, item.Label);
            }
            return text;
        }

        /// <summary>
        /// The DYF service panel 1 (part 101) as its view model runs it (Service1ViewModel: InitializeService,
        /// UploadAllVariables, CloseService, over DYFRev3Service1 and 144's DeviceService, through CommInterface of part
        /// 075): opening enables service writes (TB.TEST_1 = "SV", inside a TB block mode change), the signal
        /// processing control is read as one batch on the service's worker, closing puts TB.TEST_1 back. The plug-in
        /// class Service1 (an IAdvInterface whose CreateQualeNorWindow returns a WPF FrameworkElement) does not load
        /// under Mono. The device holds every parameter the batch reads (0 unless given). Input: TB parameters as
        /// NAME=hex bytes (e.g. TEST_3=02).
        /// </summary>
        public static string DyfService1(Frame frame, string[] input)
        {
            var service = new QualeNor.Service.DYF.Model.DYFRev3Service1();
            frame.Device.Define("TB", "MODE_BLK", "TARGET", new byte[] { 0x10 });
            frame.Device.Define("TB", "TEST_1", "", new byte[] { 0x12, 0x34 });
            var given = input.ToDictionary(i => i.Split('=')[0], i => Bytes(i.Split('=')[1]));
            foreach (var variable in service.SignalProcessingControl)
            {
                byte[] value;
                frame.Device.Define(variable.BlockTag, variable.ParameterName, variable.SubParameterName ?? "", given.TryGetValue(variable.ParameterName, out value) ? value : new byte[Math.Max(variable.BytesSize, 1)]);
                frame.Device.SetEnumList(variable.BlockTag, variable.ParameterName, variable.SubParameterName ?? "", new FieldDevice.EnumItem[0]);
            }
            return OnFfDevice(frame, () =>
            {
                var text = "open: " + (service.InitializeService() ? "ok" : "failed") + ", TB.TEST_1 " + Program.Hex(Stored(frame, "TEST_1")) + "\n";
                var done = new System.Threading.ManualResetEvent(false);
                Exception error = null;
                service.RunWorkerCompleted = (sender, e) => { error = e.Error; done.Set(); };
                text += "read signal processing control: " + (service.ReadSignalProcessingControl() && done.WaitOne(30000) && error == null && !service.HasCommError ? "ok" : "failed") + "\n";
                foreach (var variable in service.SignalProcessingControl)
                    text += string.Format("{0} ({1}.{2}) = {3}\n", variable.Label ?? variable.Name, variable.BlockTag, variable.ParameterName, variable.DisplayValue);
                service.CloseService();
                text += "close: TB.TEST_1 " + Program.Hex(Stored(frame, "TEST_1")) + ", TB.MODE_BLK.TARGET " + Program.Hex(Stored(frame, "MODE_BLK", "TARGET")) + "\n";
                return text;
            });
        }

        /// <summary>
        /// TORSADEX of the EJX910 (part 089) as its plug-in runs it (EJX910TORSADEX: the view's Loaded event starts
        /// TORSADEXViewModel.UploadAllVariables): every readable variable of TORSADEXVariables read from the device on the
        /// upload worker (OnUploadVariables, here on the frame's thread: the worker's completion handler names WPF's
        /// CommandManager), then Refresh: the diag mode, the diag option and alarm summary check boxes (bits of FF bit
        /// strings), the sensitivity that matches the device model's threshold table, the dpavg limits scaled by the PV
        /// span and the alert items of diag_err/diag_applicable. With "sensitivity=High|Medium|Low|Custom" the frame picks
        /// that item (SelectedSensitivityItem: the table's values go into the DIAG_LIM variables) and downloads the edited
        /// variables as DownloadEditedVariables builds them (DIAG_LIM may only change while diagnostics are stopped: the
        /// stop_diag_mode write first, diag_mode last; the frame builds that list: DownloadEditedVariables names WPF's
        /// MessageBox, TORSADEXViewModel.cs:425, and does not compile under Mono), on the frame's thread
        /// (OnDownnloadVariables). The plug-in class and the view are WPF. The device holds every parameter the model reads (0 unless given).
        /// Input: the device model string (MODEL, 16 characters; characters 4-6 choose the threshold table), then
        /// variables as name=hex bytes as the device holds them (e.g. diag_mode=01, diag_err=0010), then the sensitivity.
        /// </summary>
        public static string Torsadex(Frame frame, string[] input)
        {
            var model = new QualeNor.TORSADEX.EJX910.ViewModel.TORSADEXViewModel();
            var given = input.Skip(1).Where(i => !i.StartsWith("sensitivity=")).ToDictionary(i => i.Split('=')[0], i => Bytes(i.Split('=')[1]));
            given["device_model"] = System.Text.Encoding.ASCII.GetBytes(input[0].PadRight(16));
            foreach (var variable in model.Variables.Select(v => v.Variable).Where(v => v != null).OrderBy(v => given.ContainsKey(v.Name)))
            {
                byte[] value;
                frame.Device.Define(variable.BlockTag, variable.ParameterName, variable.SubParameterName ?? "", given.TryGetValue(variable.Name, out value) ? value : new byte[Math.Max(variable.BytesSize, 1)]);
                frame.Device.SetEnumList(variable.BlockTag, variable.ParameterName, variable.SubParameterName ?? "", new FieldDevice.EnumItem[0]);
            }
            CommInterface.SetDevice(frame.Device);
            try
            {
                var readable = model.Variables.Where(v => (v.Access & QualeNor.TORSADEX.EJX910.Model.TORSADEXAccessType.Readable) != 0 && v.Variable != null).Select(v => v.Variable).ToList();
                var text = string.Format("upload {0} variables: {1}\n", readable.Count, Work(model, "OnUploadVariables", readable) ? "ok" : "failed");
                // The view's bindings create the check box lists before the upload ends (RefreshDiagOption walks the field).
                model.DiagOptionItems.Count();
                model.Refresh();
                var sensitivity = input.FirstOrDefault(i => i.StartsWith("sensitivity="));
                if (sensitivity != null)
                {
                    model.SelectedSensitivityItem = model.SensitivityItems.First(i => i.Label == sensitivity.Substring(12));
                    var edited = model.Variables.Where(v => (v.Access & QualeNor.TORSADEX.EJX910.Model.TORSADEXAccessType.Writable) != 0 && v.Variable != null && !v.Variable.IsConstant && v.Variable.Modified && v.Variable != model.DiagMode.Variable).ToList();
                    var download = edited.Select(v => v.Variable).ToList();
                    if (edited.Any(v => (v.Access & QualeNor.TORSADEX.EJX910.Model.TORSADEXAccessType.WritableOnStopDiagMode) != 0))
                    {
                        download.Insert(0, model.StopDiagMode.Variable);
                        download.Add(model.DiagMode.Variable);
                    }
                    text += string.Format("download {0}: {1}\n", string.Join(", ", download.Select(v => v.Name)), Work(model, "OnDownnloadVariables", download) ? "ok" : "failed");
                    text += string.Format("upload: {0}\n", Work(model, "OnUploadVariables", readable) ? "ok" : "failed");
                    model.Refresh();
                }
                text += string.Format("diag mode: {0}\n", model.SelectedDiagModeItem == null ? "(none)" : model.SelectedDiagModeItem.Label);
                text += string.Format("diag option: {0}\n", string.Join(", ", model.DiagOptionItems.Where(i => i.IsChecked).Select(i => i.Label)));
                text += string.Format("diag alarm disabled: {0}\n", model.AlarmSummaryDisabledItem.IsChecked);
                text += string.Format("sensitivity: {0} ({1})\n", model.SelectedSensitivityItem.Label, string.Join(", ", model.SensitivitySymbols.Select(n => n + " " + model.Variables.First(v => v.Name == n).Variable.DisplayValue)));
                text += string.Format("dpavg: min {0}, max {1}, current {2}, reference {3}\n", model.DpavgminValue, model.DpavgmaxValue, model.DpavgCurValue, model.DpavgRefValue);
                foreach (var alert in model.AlertItems)
                    text += string.Format("  {0}: {1}\n", alert.Label, alert.Status);
                return text;
            }
            finally
            {
                CommInterface.SetDevice(null);
            }
        }

        /// <summary>Runs a view model's worker body (DoWork handler) on the frame's thread, its sender a worker as
        /// BackgroundWorker passes itself (the body reads CancellationPending), and gives its result.</summary>
        private static bool Work(object model, string handler, object argument)
        {
            var args = new System.ComponentModel.DoWorkEventArgs(argument);
            Frame.Call(model, handler, new System.ComponentModel.BackgroundWorker { WorkerSupportsCancellation = true }, args);
            return args.Result is bool && (bool)args.Result;
        }

        internal static byte[] Bytes(string hex)
        {
            return Enumerable.Range(0, hex.Length / 2).Select(n => Convert.ToByte(hex.Substring(2 * n, 2), 16)).ToArray();
        }

        /// <summary>
        /// The EJX910 service panel 2 (part 105) as its plug-in runs it (Service2: the view's Loaded event calls
        /// Service2ViewModel.InitializeService and UploadAllVariables; the read buttons ReadMemory and ClearRecoverCount,
        /// over EJX910Service2 and 144's DeviceService, through CommInterface of part 075): every operation runs on the
        /// service's worker inside the factory mode (STB.MODE_BLK.TARGET set to 1, put back afterwards, with TEST_KEY1.1 and
        /// TEST_1 cleared); the history records are read by writing their keys to STB.TEST_KEY1 and reading TEST_KEY2/3
        /// (the device keeps one plain record); memory by the memory read STB.TEST_4 ("FM" first to TEST_1). Reads the
        /// internal data (the Read button of that group) or, with "upload", all variables (slow: each operation waits
        /// 200 ms), then prints the diagnosis text (CreateServiceInfo without its time stamp line). The plug-in class and
        /// the view are WPF. The device holds every parameter the model reads (0 unless given). Input: parameters as
        /// BLOCK.PARAM[.ELEMENT]=hex (from the parameter's start), memory as @address=hex (address hex), then optionally
        /// "upload", "memory=address" (hex, 4 bytes) and "clear" (the recover count).
        /// </summary>
        public static string Ejx910FfService2(Frame frame, string[] input)
        {
            var service = new QualeNor.Service.EJX910.Model.EJX910Service2();
            Ejx910Parameters(frame, service, input);
            return OnFfDevice(frame, () =>
            {
                var text = "open: " + (service.InitializeService() ? "ok" : "failed") + "\n";
                if (input.Contains("upload"))
                    text += "upload: " + Run(service, service.ReadAllVariables) + "\n";
                else
                    text += "read internal data: " + Run(service, service.ReadInternalData) + ", STB.TEST_KEY1 " + Program.Hex(Stored(frame, "TEST_KEY1", "1", "STB")) + " " + Program.Hex(Stored(frame, "TEST_KEY1", "2", "STB")) + "\n";
                text += "factory mode left: STB.MODE_BLK.TARGET " + Program.Hex(Stored(frame, "MODE_BLK", "TARGET", "STB")) + ", STB.TEST_1 " + Program.Hex(Stored(frame, "TEST_1", "", "STB")) + "\n";
                text += string.Join("\n", service.CreateServiceInfo().Replace("\r\n", "\n").Split('\n').Skip(1)).Trim('\n') + "\n";
                var memory = input.FirstOrDefault(i => i.StartsWith("memory="));
                if (memory != null)
                {
                    service.ReadMemoryInfo.EditingAddress = memory.Substring(7);
                    text += string.Format("read memory {0}: {1}, {2} = {3}\n", memory.Substring(7), Run(service, service.ReadMemory), service.ReadMemoryInfo.DataLabel, service.ReadMemoryInfo.Variable.DisplayValue);
                }
                if (input.Contains("clear"))
                    text += string.Format("clear recover count: {0}, {1} = {2}\n", Run(service, service.ClearRecoverCount), service.AutoRecoverCount.Label, service.AutoRecoverCount.DisplayValue);
                return text;
            });
        }

        /// <summary>
        /// The DYF service panel 2 (part 101) as its view model runs it (Service2ViewModel: InitializeService,
        /// UploadAllVariables, the write buttons, CloseService, over DYFRev3Service2 and 144's DeviceService, through
        /// CommInterface of part 075): opening reads the DYF key (TB.TEST_27) and writes "FM" there, inside a TB block
        /// mode change; every operation batch runs on the service's worker inside the same mode change; the sensor serial
        /// number is written and read back, the vortex frequency simulation written, as WriteSensorSerialNumber and
        /// WriteVortexFrequencySimulation do for a valid value (the frame runs their batches: both methods name WPF's
        /// MessageBox for an invalid value, DYFRev3Service2.cs:257/281, and do not compile under Mono); closing puts the
        /// key back. The cyclic read of the check flow data (every 10 s
        /// after the upload) is not started. The plug-in class Service2 (a WPF FrameworkElement) does not load under Mono.
        /// The device holds every parameter the service reads (0 unless given). Input: TB/AI1 parameters as
        /// PARAM[.ELEMENT]=hex bytes (e.g. VORTEX_FREQUENCY=42C80000), then optionally serial=text and simulation=Hz.
        /// </summary>
        public static string DyfService2(Frame frame, string[] input)
        {
            var service = new QualeNor.Service.DYF.Model.DYFRev3Service2();
            frame.Device.Define("TB", "MODE_BLK", "TARGET", new byte[] { 0x10 });
            frame.Device.Define("TB", "TEST_27", "", new byte[] { 0x12, 0x34 });
            var given = input.Where(i => i.Contains("=") && !i.StartsWith("serial=") && !i.StartsWith("simulation=")).ToDictionary(i => i.Split('=')[0], i => Bytes(i.Split('=')[1]));
            foreach (var variable in service.VariableTable.Variables.Concat(service.VariableTable.Variables.Where(v => v.Unit != null).Select(v => v.Unit)))
            {
                byte[] value;
                string name = variable.ParameterName + (string.IsNullOrEmpty(variable.SubParameterName) ? "" : "." + variable.SubParameterName);
                frame.Device.Define(variable.BlockTag, variable.ParameterName, variable.SubParameterName ?? "", given.TryGetValue(name, out value) ? value : new byte[Math.Max(variable.BytesSize, 1)]);
                frame.Device.SetEnumList(variable.BlockTag, variable.ParameterName, variable.SubParameterName ?? "", new FieldDevice.EnumItem[0]);
            }
            return OnFfDevice(frame, () =>
            {
                var text = "open: " + (service.InitializeService() ? "ok" : "failed") + ", TB.TEST_27 " + Program.Hex(Stored(frame, "TEST_27")) + ", TB.MODE_BLK.TARGET " + Program.Hex(Stored(frame, "MODE_BLK", "TARGET")) + "\n";
                text += "upload: " + Run(service, service.ReadAllVariables) + "\n";
                var serial = input.FirstOrDefault(i => i.StartsWith("serial="));
                if (serial != null)
                {
                    service.SensorSerialNumber.DisplayValue = serial.Substring(7);
                    text += "write sensor serial number: " + Run(service, () => service.WriteVariables(new List<QualeNor.Model.Variables.Variable> { service.SensorSerialNumber }, true)) + ", TB.SENSOR_SN " + System.Text.Encoding.ASCII.GetString(Stored(frame, "SENSOR_SN")).TrimEnd('\0', ' ') + "\n";
                }
                var simulation = input.FirstOrDefault(i => i.StartsWith("simulation="));
                if (simulation != null)
                {
                    service.VortexFrequencySimulation.DisplayValue = simulation.Substring(11);
                    text += "write vortex frequency simulation: " + Run(service, () => service.ExcuteOperations(new List<QualeNor.Service.Operations.IOperation> { service.VariableTable.FindWriteOperation(service.VortexFrequencySimulation), new QualeNor.Service.DYF.Model.ClearVariableModifiedOperation { Variable = service.VortexFrequencySimulation } })) + ", TB.TEST_56 " + Program.Hex(Stored(frame, "TEST_56")) + "\n";
                }
                foreach (var variable in new[] { service.VortexFrequencySimulation, service.SensorSerialNumber }.Concat(service.CheckFlowData))
                    text += string.Format("{0} ({1}.{2}) = {3}{4}\n", variable.Label, variable.BlockTag, variable.ParameterName, variable.DisplayValue, string.IsNullOrEmpty(variable.ParameterInfo.FixedUnit) ? "" : " " + variable.ParameterInfo.FixedUnit);
                service.CloseService();
                text += "close: TB.TEST_27 " + Program.Hex(Stored(frame, "TEST_27")) + ", TB.MODE_BLK.TARGET " + Program.Hex(Stored(frame, "MODE_BLK", "TARGET")) + "\n";
                return text;
            });
        }

        /// <summary>
        /// The EJX910 service panel 1 (part 105) as its plug-in runs it (Service1: Service1ViewModel.InitializeService and
        /// UploadAllVariables over EJX910Service1 and 144's DeviceService, through CommInterface of part 075): every
        /// variable read on the service's worker inside the factory mode (each operation waits 200 ms, each memory read
        /// 1 s more), then the diagnosis text the panel shows (CreateServiceInfo: device information, the error records
        /// decoded with their time intervals, the counters, ranges and maxima; without its time stamp line). The plug-in
        /// class and the view are WPF. Input: as Ejx910FfService2 (BLOCK.PARAM[.ELEMENT]=hex, @address=hex).
        /// </summary>
        public static string Ejx910FfService1(Frame frame, string[] input)
        {
            var service = new QualeNor.Service.EJX910.Model.EJX910Service1();
            Ejx910Parameters(frame, service, input);
            return OnFfDevice(frame, () =>
            {
                var text = "open: " + (service.InitializeService() ? "ok" : "failed") + "\n";
                text += "upload: " + Run(service, service.ReadAllVariables) + "\n";
                return text + string.Join("\n", service.CreateServiceInfo().Replace("\r\n", "\n").Split('\n').Skip(1)).Trim('\n') + "\n";
            });
        }

        /// <summary>
        /// The EJX910 device as the FF service panels read it: every variable of the service's table (0; a parameter
        /// read as an array holds all its elements; the history records 100 bytes), block mode, the factory keys, the
        /// memory read STB.TEST_4 (data from byte 7); then the given parameters (BLOCK.PARAM[.ELEMENT]=hex, from the
        /// parameter's start) and memory (@address=hex).
        /// </summary>
        private static void Ejx910Parameters(Frame frame, QualeNor.Service.DeviceService service, string[] input)
        {
            // A parameter read as an array (its elements from one read of the whole parameter) holds all its elements.
            foreach (var parameter in service.VariableTable.Variables.GroupBy(v => Tuple.Create(v.BlockTag, v.ParameterName)))
                foreach (var variable in parameter)
                    frame.Device.Define(variable.BlockTag, variable.ParameterName, variable.SubParameterName ?? "", new byte[variable.ParameterName.StartsWith("TEST_KEY") ? 100 : string.IsNullOrEmpty(variable.SubParameterName) ? parameter.Sum(v => v.BytesSize) : variable.BytesSize]);
            frame.Device.Define("STB", "MODE_BLK", "TARGET", new byte[] { 0x10 });
            frame.Device.Define("STB", "TEST_1", "", new byte[2]);
            frame.Device.Define("STB", "TEST_KEY1", "1", new byte[2]);
            frame.Device.Define("STB", "TEST_KEY1", "2", new byte[2]);
            frame.Device.Define("STB", "TEST_4", "", new byte[39]);
            frame.Device.DefineMemoryRead("STB", "TEST_4", "", 7);
            foreach (var data in input.Where(i => i.Contains("=") && !i.StartsWith("memory=")))
            {
                var bytes = Bytes(data.Split('=')[1]);
                var key = data.Split('=')[0];
                if (key.StartsWith("@"))
                    for (int i = 0; i < bytes.Length; i++)
                        frame.Device.Memory[Convert.ToUInt32(key.Substring(1), 16) + (uint)i] = bytes[i];
                else
                {
                    // Given bytes fill the parameter from its start (the rest as defined: 0).
                    byte[] stored;
                    frame.Device.Read(key.Split('.')[0], key.Split('.')[1], key.Split('.').Length > 2 ? key.Split('.')[2] : "", out stored);
                    frame.Device.Define(key.Split('.')[0], key.Split('.')[1], key.Split('.').Length > 2 ? key.Split('.')[2] : "", bytes.Concat((stored ?? new byte[0]).Skip(bytes.Length)).ToArray());
                }
            }
        }

        /// <summary>Starts an operation of a 144 device service and waits for its worker, as the view model's completion handler does.</summary>
        private static string Run(QualeNor.Service.DeviceService service, Action start)
        {
            var done = new System.Threading.ManualResetEvent(false);
            Exception error = null;
            service.RunWorkerCompleted = (sender, e) => { error = e.Error; done.Set(); };
            start();
            return done.WaitOne(60000) && error == null && !service.HasCommError ? "ok" : "failed" + (error == null ? "" : " (" + error.Message + ")");
        }

        private static byte[] Stored(Frame frame, string parameter, string element = "", string block = "TB")
        {
            byte[] value;
            frame.Device.Read(block, parameter, element, out value);
            return value;
        }

        /// <summary>
        /// The loop test as 002's LoopTestViewModel drives the communication data model that the device data model
        /// gives (LoopTestCommunicationDataModel): check the test mode (KeyReadTestMode), switch the test mode on
        /// (KeyWriteTestMode), set the output (KeyWriteTestValue, float most significant byte first), then read the
        /// test mode and output back. "generic": 002's model, command 40, read back by command 2 (loop current);
        /// "372101": 372101's LoopTest2 (commands 130/140; the device answers 130 with what 140 wrote), read back by
        /// command 130; "371201:LoopTest2|LoopTest3|LoopTest4": 371201's models of the second, third and fourth output
        /// (commands 130/140: the output's simulate value, nonzero while its test mode is on); "371a01": 371a01's LoopTest2 (test mode bit 2048 of the
        /// register 0x332F, read by 136 and written by 178; the test value 0x3397 written by 182, read back by 140, the
        /// model's read-test-value command). The device data models (LoopTestDataModel,
        /// LoopTest2DataModel, ...) that create these hold a WPF ImageSource field and do not load under Mono, so the
        /// frame creates the communication data model itself. Input: the model, the output value (mA).
        /// </summary>
        public static string QualeNorLoopTest(Frame frame, string[] input)
        {
            float value = Convert.ToSingle(input[1], CultureInfo.InvariantCulture);
            LoopTestCommunicationDataModel model;
            if (input[0] == "372101")
            {
                frame.Device.UsePairs(new Dictionary<int, int> { { 140, 130 } });
                // Device answer to 130 (REC_IO_SIMULATE 0/10): AO test mode off, AO values 4 mA, DO fields 0.
                frame.Device.SetHartData(130, new byte[] { 0, 10 }, new byte[] { 0, 10, 0, 0 }.Concat(Big(4f)).Concat(Big(4f)).Concat(new byte[8]).ToArray());
                model = new Welbetor.Dtm.QualeNor._372101.LoopTest2CommunicationDataModel372101(null);
            }
            else if (input[0] == "371a01")
            {
                frame.Device.UsePairs(new Dictionary<int, int> { { 178, 136 }, { 182, 140 } });
                // Device answers to 136 (test mode register 0x332F: 0) and 140 (test value 0x3397: 4 mA).
                frame.Device.SetHartData(136, new byte[] { 0x33, 0x2F }, new byte[] { 0x33, 0x2F, 0, 0, 0, 0 });
                frame.Device.SetHartData(140, new byte[] { 0x33, 0x97 }, new byte[] { 0x33, 0x97 }.Concat(Big(4f)).ToArray());
                model = new Welbetor.Dtm.QualeNor._371a01.LoopTest2CommunicationDataModel371a01(null);
            }
            else if (input[0].StartsWith("371201"))
            {
                frame.Device.UsePairs(new Dictionary<int, int> { { 140, 130 } });
                // Device answer to 130 (REC_IO_SIMULATE 0/1): the four AO simulate values (0: off), DO fields 0.
                frame.Device.SetHartData(130, new byte[] { 0, 1 }, new byte[] { 0, 1 }.Concat(new byte[16]).Concat(new byte[4]).ToArray());
                // Created by name through a compiled call: reflection would load the WPF-bound LoopTestDataModel type to check the null.
                model = input[0] == "371201:LoopTest4" ? new Welbetor.Dtm.QualeNor._371201.LoopTest4CommunicationDataModel371201(null)
                    : input[0] == "371201:LoopTest3" ? new Welbetor.Dtm.QualeNor._371201.LoopTest3CommunicationDataModel371201(null)
                    : new Welbetor.Dtm.QualeNor._371201.LoopTest2CommunicationDataModel371201(null);
            }
            else
            {
                model = new LoopTestCommunicationDataModel();
            }
            frame.Start(DatasetState.DatasetCreate);
            frame.GoOnline();
            ILoopTestCommunicationData read = null, mode = null, output = null;
            bool hasRead = model.GetCommunicationData(LoopTestCommunicationDataModel.KeyReadTestMode, ref read);
            string text = "";
            if (hasRead)
                text += string.Format("check test mode: {0}, test mode {1}\n", Send(frame, read, true), model.IsCurrentTestModeState() ? "on" : "off");
            if (model.GetCommunicationData(LoopTestCommunicationDataModel.KeyWriteTestMode, ref mode))
            {
                mode.CreateRequestData(BitConverter.GetBytes(true));
                text += "test mode on: " + Send(frame, mode, false) + "\n";
            }
            model.GetCommunicationData(LoopTestCommunicationDataModel.KeyWriteTestValue, ref output);
            output.CreateRequestData(Big(value));
            text += string.Format(CultureInfo.InvariantCulture, "set output {0} mA: {1}\n", value, Send(frame, output, false));
            if (hasRead)
            {
                text += string.Format("read back: {0}, test mode {1}, previous test mode {2}\n", Send(frame, read, true), model.IsCurrentTestModeState() ? "on" : "off", model.IsPreviousTestModeState() ? "on" : "off");
                ILoopTestCommunicationData testValue = null;
                if (model.GetCommunicationData(LoopTestCommunicationDataModel.KeyReadTestValue, ref testValue))
                {
                    if (testValue.CreateRequestData != null)
                        testValue.CreateRequestData(null);
                    text += "read test value: " + Send(frame, testValue, false) + "\n";
                }
                text += string.Format(CultureInfo.InvariantCulture, "output: {0} mA\n", Float(last, testValue != null ? 4 : input[0] == "371201:LoopTest4" ? 16 : input[0] == "371201:LoopTest3" ? 12 : input[0] == "371201:LoopTest2" ? 8 : 10));
            }
            else
            {
                var loop = (GetItemValueResponseCommandMessage)Frame.Call(frame.Model, "GetItemValueCommand", new GetItemValueRequestCommandMessage(Guid.Empty, 2, null));
                text += string.Format(CultureInfo.InvariantCulture, "read back (command 2): loop current {0} mA\n", Float(loop.ResponseData, 2));
            }
            frame.Stop();
            return text;
        }

        /// <summary>
        /// Write protect as 002's WriteProtectView runs it for the device: WriteProtectViewModel.LoadAsm loads the device
        /// part by name (Config\HART\000037\&lt;device type&gt;\Welbetor.Dtm.QualeNor._&lt;type&gt;&lt;revision&gt;.dll beside
        /// part 002, WriteProtect.WriteProtectDataModel: for 375D revision 01 part 022) and reads its variable and method
        /// names; the write protection is read (the view reads the DD variable write_protect; the frame's DD holds none,
        /// so it is read with command 15 through the device model, GetWriteProtectValue); releasing it takes an
        /// 8-character password (EnableWrt10MinWindowViewModel.EnableWrt10min), then the data model's method
        /// method_write_enable_10min runs (ProcessStartMethod; the DD engine stand-in runs no method body, so the device
        /// keeps its switch). WriteProtectViewModel holds WPF Visibility fields and does not load under Mono: the frame
        /// does its part. Input: the device's write-protect switch (on/off), the password.
        /// </summary>
        public static string QualeNorWriteProtect(Frame frame, string[] input)
        {
            frame.Device.WriteProtected = input[0] == "on";
            frame.Start(DatasetState.DatasetCreate);
            Online(frame);
            var model = DevicePart(frame, "WriteProtect.WriteProtectDataModel");
            var variables = (Dictionary<string, string>)model.GetType().GetProperty("VariableList").GetValue(model, null);
            var methods = (Dictionary<string, string>)model.GetType().GetProperty("MethodList").GetValue(model, null);
            var text = string.Format("data model: {0}\nvariables: {1}\nmethods: {2}\n", model.GetType().FullName, string.Join(", ", variables.Values), string.Join(", ", methods.Values));
            text += "write protect: " + WriteProtect(frame) + "\n";
            bool valid = new Welbetor.Dtm.QualeNor.WriteProtect.EnableWrt10MinWindowViewModel { EnterPassword = input.Length > 1 ? input[1] : "" }.EnableWrt10min() == true;
            text += "password: " + (valid ? "accepted" : "refused (8 characters required)") + "\n";
            if (valid)
            {
                var method = methods["method_write_enable_10min"];
                var dd = YDDSHLib.YddsH.DdFiles[DemoDevice.DdPath];
                dd.AddItem(0x6101, method, (uint)Welbetor.Dds.Hart.ItemType.METHOD, YDDSHLib.YddsHMemory.Struct(new YDDSHLib.__MIDL___MIDL_itf_yddsH_0001_0064_0046
                {
                    id = 0x6101, sym_name = YDDSHLib.YddsHMemory.String(method), label = YDDSHLib.YddsHMemory.String(method), help = YDDSHLib.YddsHMemory.String(method),
                }));
                Frame.Call(frame.Model, "ProcessStartMethod", new StartMethodRequestMessage(Guid.Empty, new[] { method }));
                text += string.Format("method {0}: engine result {1}\nwrite protect: {2}\n", method, frame.Controller.DdsDrv.ReturnCode, WriteProtect(frame));
            }
            frame.Stop();
            return text;
        }

        private static string WriteProtect(Frame frame)
        {
            var protect = (GetWriteProtectValueResponseMessage)Frame.Call(frame.Model, "GetWriteProtectValue", new GetWriteProtectValueRequestMessage(Guid.Empty));
            return protect.WriteProtect.ToString();
        }

        /// <summary>
        /// The signal characterizer table as 002's SignalCharacterizerView runs it: SignalCharacterizerViewModel.LoadAsm
        /// loads the device part's SCDataModel by name (for 375D revision 01 part 022), whose VariableList names the DD
        /// variables of the table (x1..x9, y1..y9, num_of_points, ...) and SpecificStatusVariable the status variable;
        /// the edited points are written (Download: the device model's SetItemValue), the table read back (GetItemValue)
        /// and turned into points as SetXYValue does, and the status read as TimerCallback reads it (value 8: AL.60). The
        /// view model holds WPF Visibility fields and does not load under Mono: the frame does its part. The frame's DD
        /// gets the variables the data model names, read by command 150 and written by command 151 with their number
        /// (float x/y values, one-byte others). Input: the points as x:y, then the status value.
        /// </summary>
        public static string QualeNorSignalCharacterizer(Frame frame, string[] input)
        {
            frame.Start(DatasetState.DatasetCreate);
            frame.GoOnline();
            var model = DevicePart(frame, "SCDataModel");
            var variables = (Dictionary<string, string>)model.GetType().GetProperty("VariableList").GetValue(model, null);
            var status = ((Dictionary<string, string>)model.GetType().GetProperty("SpecificStatusVariable").GetValue(model, null)).Values.ToList();
            var names = variables.Values.Concat(status).ToList();
            DemoDevice.AddParameters(frame, names.Select(n => IsPoint(n) ? Tuple.Create(n, Welbetor.Dds.Hart.ValueType.FLOAT, 4u) : Tuple.Create(n, Welbetor.Dds.Hart.ValueType.UNSIGNED, 1u)).ToArray());
            DemoDevice.SetParameter(frame, names.Count - 1, new[] { Convert.ToByte(input.Last(), 16) });
            Frame.Call(frame.Model, "ProcessCreateDevice", new CreateDeviceRequestMessage(DeviceDtm.Dtm.KnownFunctions.OnlineParameters.Id));
            var points = input.Take(input.Length - 1).Select(p => p.Split(':')).ToList();
            var download = new Dictionary<string, byte[]> { { variables["num_of_points"], new[] { (byte)points.Count } } };
            for (int i = 0; i < points.Count; i++)
            {
                download[variables["x" + (i + 1)]] = Big(Convert.ToSingle(points[i][0], CultureInfo.InvariantCulture));
                download[variables["y" + (i + 1)]] = Big(Convert.ToSingle(points[i][1], CultureInfo.InvariantCulture));
            }
            Frame.Call(frame.Controller, "SetItemValue", download);
            var text = string.Format("data model: {0}\ndownload {1} variables: response code {2}\n", model.GetType().FullName, download.Count, frame.Controller.DdsDrv.ResponseCode);
            Frame.Call(frame.Model, "ProcessClearStoredList", new ClearStoredListRequestMessage(DeviceDtm.Dtm.KnownFunctions.OnlineParameters.Id));
            var values = ((GetItemValueResponseMessage)Frame.Call(frame.Model, "GetItemValue", new GetItemValueRequestMessage(DeviceDtm.Dtm.KnownFunctions.OnlineParameters.Id, names, false), false)).Results;
            text += "num_of_points = " + values[variables["num_of_points"]][0] + "\n";
            for (int n = 1; n <= 9; n++)
                text += string.Format("point {0}: x {1}, y {2}\n", n, Float(values[variables["x" + n]], 0), Float(values[variables["y" + n]], 0));
            foreach (var symbol in status)
                text += string.Format("{0} = {1:X2}: {2}\n", symbol, values[symbol][0], values[symbol][0] == 8 ? "Signal Characterizer Config Err!!(AL.60)" : "no error");
            frame.Stop();
            return text;
        }

        /// <summary>
        /// The HART device status as 002's DeviceStatusViewModel shows it for the device part of the device type (for
        /// 375D revision 01 part 022, found as DevicePart finds it): the device status data model reads the status
        /// definition with the five groups the device parts name (DeviceStatusConfigFile on the folder that
        /// QualeNorDeviceIdentResolver gives for the part: HT000037&lt;type&gt;&lt;revision&gt;*EN.cfg, the newest), the view
        /// model sends each command of its [HART_CMD] section once (Observe: GetItemValueCommandConcatenate) and takes each
        /// item's value from the reply (response code, device status, data) at its symbol's offset and size, most
        /// significant byte first (RefreshData); an item is set where its mask meets the value, a warning where the file
        /// marks it WARN, else an error (StatusViewModelItem.ItemValue). Part 022 holds no status data model and the view
        /// model holds WPF fields: the frame does their part. Input: the field device status and the command 48 bytes (hex).
        /// </summary>
        public static string QualeNorStatus(Frame frame, string[] input)
        {
            frame.Device.FieldDeviceStatus = Convert.ToByte(input[0], 16);
            frame.Device.SetHartData(48, new byte[0], input.Skip(1).Select(b => Convert.ToByte(b, 16)).ToArray());
            frame.Start(DatasetState.DatasetCreate);
            Online(frame);
            var resolver = new Welbetor.Dtm.QualeNor.QualeNorDeviceIdentResolver(DevicePartPath(frame));
            resolver.Initialize();
            var file = new Welbetor.Dtm.QualeNor.DeviceStatusConfigFile(resolver.DeviceConfigDirInfo, resolver.StrDevTypeId, resolver.StrDevRev);
            var titles = new[] { "Device Status", "Hardware Failure", "Transducer Status", "Diag Status", "Configuration" };
            var text = string.Format("status file of {0} revision {1}: {2}\n", resolver.StrDevTypeId, resolver.StrDevRev, file.Initialize(titles) ? "read" : "not found");
            var commands = file.ConfigFileData.CommunicationData ?? new List<Welbetor.Dtm.QualeNor.ICommunicationData>();
            var requests = new HashSet<byte[]>(commands.Select(c => BitConverter.GetBytes(c.Cmd)), new Welbetor.Dtm.QualeNor.ByteEqualityComparer());
            var replies = ((GetItemValueResponseCommandConcatenateMessage)Frame.Call(frame.Model, "GetItemValueCommandConcatenate", new GetItemValueRequestCommandConcatenateMessage(Guid.Empty, requests))).ResponseData;
            var values = commands.ToDictionary(c => c.SymName, c => replies[BitConverter.GetBytes(c.Cmd)].Skip((int)c.StartBit).Take((int)c.Size).ToArray());
            foreach (var command in commands)
                text += string.Format("{0}: command {1}, bytes {2}..{3} = {4}\n", command.SymName, command.Cmd, command.StartBit, command.StartBit + command.Size - 1, Program.Hex(values[command.SymName]));
            foreach (var group in file.ConfigFileData.StatusItemsCollection ?? new Dictionary<string, List<Welbetor.Dtm.QualeNor.StatusItem>>())
            {
                var on = group.Value.Where(i => values.ContainsKey(i.SymName) && (values[i.SymName].Aggregate(0u, (v, b) => v << 8 | b) & i.Mask) != 0)
                    .Select(i => new { i.Label, i.Alarm, Status = i.Category == (uint)Welbetor.Dtm.QualeNor.Category.Warn ? Welbetor.Dtm.QualeNor.Status.Warn : Welbetor.Dtm.QualeNor.Status.Error }).ToList();
                text += string.Format("{0}: {1}\n", group.Key, on.Count == 0 ? "None" : on.Max(i => i.Status).ToString());
                foreach (var item in on)
                    text += string.Format("  {0} {1}: {2}\n", item.Status, item.Alarm, item.Label);
            }
            frame.Stop();
            return text;
        }

        private static bool IsPoint(string name)
        {
            return name.Length == 2 && (name[0] == 'x' || name[0] == 'y') || name.EndsWith("_start") || name.EndsWith("_end");
        }

        /// <summary>Goes online and creates the DD device (ProcessCreateDevice), as the device model does when a function opens.</summary>
        private static void Online(Frame frame)
        {
            frame.GoOnline();
            Frame.Call(frame.Model, "ProcessCreateDevice", new CreateDeviceRequestMessage(DeviceDtm.Dtm.KnownFunctions.OnlineParameters.Id));
        }

        /// <summary>
        /// Creates the class of the device part as 002's view models do (LoadAsm): the device type and revision as
        /// their function controls take them (ReadDeviceInformation; the revision from byte 7 of the command 0 reply,
        /// two lower-case hex digits), the part Config\HART\000037\&lt;type&gt;\Welbetor.Dtm.QualeNor._&lt;type&gt;&lt;revision&gt;.dll
        /// beside part 002, the class &lt;part name&gt;.&lt;class&gt;.
        /// </summary>
        private static object DevicePart(Frame frame, string className)
        {
            string path = DevicePartPath(frame);
            return Activator.CreateInstance(Assembly.LoadFrom(path).GetType(Path.GetFileNameWithoutExtension(path) + "." + className));
        }

        private static string DevicePartPath(Frame frame)
        {
            var info = (ReadDeviceInformationResponseMessage)Frame.Call(frame.Model, "ProcessReadDeviceInfo", new ReadDeviceInformationRequestMessage(Guid.Empty));
            uint deviceType = Convert.ToUInt32(info.DeviceTypeId, 16);
            var identity = (GetItemValueResponseCommandMessage)Frame.Call(frame.Model, "GetItemValueCommand", new GetItemValueRequestCommandMessage(Guid.Empty, 0, null));
            string name = "Welbetor.Dtm.QualeNor._" + deviceType.ToString("x4") + identity.ResponseData[7].ToString("x2");
            return Path.Combine(Path.GetDirectoryName(typeof(Welbetor.Dtm.QualeNor.ClassFactoryQualeNorView).Assembly.Location), @"Config\HART\000037", deviceType.ToString("x4"), name + ".dll");
        }



        /// <summary>Sends the command through the device model (GetItemValueCommand, as the main window's CommunicationDevice does) and checks the reply where the model reads one.</summary>
        private static byte[] last;

        private static string Send(Frame frame, ILoopTestCommunicationData data, bool check)
        {
            var reply = (GetItemValueResponseCommandMessage)Frame.Call(frame.Model, "GetItemValueCommand", new GetItemValueRequestCommandMessage(Guid.Empty, data.Cmd, data.Data));
            last = reply.ResponseData;
            string text = string.Format("command {0} {1} -> response code {2}", data.Cmd, Program.Hex(data.Data), reply.ResponseCode);
            if (check && reply.ResponseCode == 0)
                text += data.CheckResponseData(reply.ResponseData) ? ", reply ok" : ", reply refused";
            return text;
        }

        private static byte[] Big(float value)
        {
            return BitConverter.GetBytes(value).Reverse().ToArray();
        }

        private static string Float(byte[] bytes, int offset)
        {
            return bytes == null || bytes.Length < offset + 4 ? "(none)" : BitConverter.ToSingle(bytes.Skip(offset).Take(4).Reverse().ToArray(), 0).ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Runs a FF job body with CommInterface connected to the frame's device and no synchronization context (the
        /// services' workers then complete on their own threads), and disconnects afterwards.
        /// </summary>
        private static string OnFfDevice(Frame frame, Func<string> body)
        {
            CommInterface.SetDevice(frame.Device);
            var context = System.Threading.SynchronizationContext.Current;
            System.Threading.SynchronizationContext.SetSynchronizationContext(null);
            try
            {
                return body();
            }
            finally
            {
                System.Threading.SynchronizationContext.SetSynchronizationContext(context);
                CommInterface.SetDevice(null);
            }
        }
    }
}
