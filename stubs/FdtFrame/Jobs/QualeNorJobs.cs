// Stand-in for the FDT frame application: the jobs of the QualeNor device functions. The FF device status of the
// EJX910 (part 053's devices over 112's FFDevice and 063's variables) and the DYF service panel 1 (part 101 over 144),
// both read through CommInterface of part 075; the loop test's communication data models (002's generic model,
// command 40; 372101's LoopTest2, commands 130/140, part 159); the write protect and the signal characterizer table of
// the device part that 002's view models load by name (022 for device type 375D revision 01). The plug-in classes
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
            var device = (FFDevice)Activator.CreateInstance(type);
            device.LoadParameter();
            var words = input.Skip(1).ToDictionary(i => i.Split('=')[0], i => i.Split('=')[1]);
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
            var given = input.ToDictionary(i => i.Split('=')[0], i => Enumerable.Range(0, i.Split('=')[1].Length / 2).Select(n => Convert.ToByte(i.Split('=')[1].Substring(2 * n, 2), 16)).ToArray());
            foreach (var variable in service.SignalProcessingControl)
            {
                byte[] value;
                frame.Device.Define(variable.BlockTag, variable.ParameterName, variable.SubParameterName ?? "", given.TryGetValue(variable.ParameterName, out value) ? value : new byte[Math.Max(variable.BytesSize, 1)]);
                frame.Device.SetEnumList(variable.BlockTag, variable.ParameterName, variable.SubParameterName ?? "", new FieldDevice.EnumItem[0]);
            }
            CommInterface.SetDevice(frame.Device);
            var context = System.Threading.SynchronizationContext.Current;
            System.Threading.SynchronizationContext.SetSynchronizationContext(null);
            try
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
            }
            finally
            {
                System.Threading.SynchronizationContext.SetSynchronizationContext(context);
                CommInterface.SetDevice(null);
            }
        }

        private static byte[] Stored(Frame frame, string parameter, string element = "")
        {
            byte[] value;
            frame.Device.Read("TB", parameter, element, out value);
            return value;
        }

        /// <summary>
        /// The loop test as 002's LoopTestViewModel drives the communication data model that the device data model
        /// gives (LoopTestCommunicationDataModel): check the test mode (KeyReadTestMode), switch the test mode on
        /// (KeyWriteTestMode), set the output (KeyWriteTestValue, float most significant byte first), then read the
        /// test mode and output back. "generic": 002's model, command 40, read back by command 2 (loop current);
        /// "372101": 372101's LoopTest2 (commands 130/140; the device answers 130 with what 140 wrote), read back by
        /// command 130. The device data models (LoopTestDataModel, LoopTest2DataModel) that create these hold a WPF
        /// ImageSource field and do not load under Mono, so the frame creates the communication data model itself.
        /// Input: the model, the output value (mA).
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
                text += string.Format(CultureInfo.InvariantCulture, "output: {0} mA\n", Float(last, 10));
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
            Variables(frame, names.Select(n => IsPoint(n) ? Tuple.Create(n, Welbetor.Dds.Hart.ValueType.FLOAT, 4u) : Tuple.Create(n, Welbetor.Dds.Hart.ValueType.UNSIGNED, 1u)).ToArray());
            frame.Device.SetHartData(150, new byte[] { 0, (byte)names.Count }, new byte[] { 0, (byte)names.Count, Convert.ToByte(input.Last(), 16) });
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
            var info = (ReadDeviceInformationResponseMessage)Frame.Call(frame.Model, "ProcessReadDeviceInfo", new ReadDeviceInformationRequestMessage(Guid.Empty));
            uint deviceType = Convert.ToUInt32(info.DeviceTypeId, 16);
            var identity = (GetItemValueResponseCommandMessage)Frame.Call(frame.Model, "GetItemValueCommand", new GetItemValueRequestCommandMessage(Guid.Empty, 0, null));
            string name = "Welbetor.Dtm.QualeNor._" + deviceType.ToString("x4") + identity.ResponseData[7].ToString("x2");
            string path = Path.Combine(Path.GetDirectoryName(typeof(Welbetor.Dtm.QualeNor.ClassFactoryQualeNorView).Assembly.Location), @"Config\HART\000037", deviceType.ToString("x4"), name + ".dll");
            return Activator.CreateInstance(Assembly.LoadFrom(path).GetType(name + "." + className));
        }

        /// <summary>
        /// Gives the frame's HART DD the variables (number 1, 2, ... in order), each read by command 150 and written by
        /// command 151 with its two-byte number, and makes the device pair the two commands (its values start at 0).
        /// Unsigned ones show as ".0f" (an integer display format goes through msvcrt.dll swprintf, not under Mono).
        /// </summary>
        private static void Variables(Frame frame, params Tuple<string, Welbetor.Dds.Hart.ValueType, uint>[] variables)
        {
            var dd = YddsH.DdFiles[DemoDevice.DdPath];
            var reads = new List<__MIDL___MIDL_itf_yddsH_0001_0064_0058>();
            var writes = new List<__MIDL___MIDL_itf_yddsH_0001_0064_0058>();
            for (uint n = 1; n <= variables.Length; n++)
            {
                uint id = 0x4200 + n;
                var v = variables[n - 1];
                dd.AddItem(id, v.Item1, (uint)Welbetor.Dds.Hart.ItemType.VARIABLE, YddsHMemory.Struct(new __MIDL___MIDL_itf_yddsH_0001_0064_0013
                {
                    id = id, sym_name = YddsHMemory.String(v.Item1), label = YddsHMemory.String(v.Item1), help = YddsHMemory.String(v.Item1),
                    type = (uint)v.Item2, size = v.Item3, unit = YddsHMemory.String(null), display = YddsHMemory.String(v.Item2 == Welbetor.Dds.Hart.ValueType.UNSIGNED ? ".0f" : ""), scale = 1,
                    enums = YddsHMemory.List<YDDSH_ENUM_VALUE>(),
                }));
                var number = new[] { Packet(CommandDataType.Const, 0, n >> 8), Packet(CommandDataType.Const, 0, n & 0xFF) };
                var replies = YddsHMemory.List(new[] { Packet(CommandDataType.Reference, DemoDevice.ResponseCodeId, 0), Packet(CommandDataType.Reference, DemoDevice.DeviceStatusId, 0) }
                    .Concat(number).Concat(new[] { Packet(CommandDataType.Reference, id, 0) }).ToArray());
                reads.Add(new __MIDL___MIDL_itf_yddsH_0001_0064_0058 { transaction = n, indexes = YddsHMemory.List<__MIDL___MIDL_itf_yddsH_0001_0064_0051>(), requests = YddsHMemory.List(number), replies = replies });
                writes.Add(new __MIDL___MIDL_itf_yddsH_0001_0064_0058 { transaction = n, indexes = YddsHMemory.List<__MIDL___MIDL_itf_yddsH_0001_0064_0051>(), requests = YddsHMemory.List(number.Concat(new[] { Packet(CommandDataType.Reference, id, 0) }).ToArray()), replies = replies });
                dd.CommandsOfVariable[id] = YddsHMemory.Struct(new __MIDL___MIDL_itf_yddsH_0001_0064_0055
                {
                    id = id,
                    commands = YddsHMemory.List(
                        new __MIDL___MIDL_itf_yddsH_0001_0064_0053 { command = 150, transaction = n, type = (uint)CommandType.Read, indexes = YddsHMemory.List<__MIDL___MIDL_itf_yddsH_0001_0064_0051>() },
                        new __MIDL___MIDL_itf_yddsH_0001_0064_0053 { command = 151, transaction = n, type = (uint)CommandType.Write, indexes = YddsHMemory.List<__MIDL___MIDL_itf_yddsH_0001_0064_0051>() }),
                });
                frame.Device.SetHartData(150, new[] { (byte)(n >> 8), (byte)n }, new[] { (byte)(n >> 8), (byte)n }.Concat(new byte[v.Item3]).ToArray());
            }
            dd.AddItem(0x5250, "read_sc_parameter", (uint)Welbetor.Dds.Hart.ItemType.COMMAND, YddsHMemory.Struct(new __MIDL___MIDL_itf_yddsH_0001_0064_0060 { id = 0x5250, command = 150, c_type = (uint)CommandType.Read, transactions = YddsHMemory.List(reads.ToArray()) }));
            dd.AddItem(0x5251, "write_sc_parameter", (uint)Welbetor.Dds.Hart.ItemType.COMMAND, YddsHMemory.Struct(new __MIDL___MIDL_itf_yddsH_0001_0064_0060 { id = 0x5251, command = 151, c_type = (uint)CommandType.Write, transactions = YddsHMemory.List(writes.ToArray()) }));
            frame.Device.WriteReadPairs[151] = 150;
        }

        private static __MIDL___MIDL_itf_yddsH_0001_0064_0056 Packet(CommandDataType type, uint id, uint value)
        {
            return new __MIDL___MIDL_itf_yddsH_0001_0064_0056 { type = (uint)type, var_id = id, iconst = value };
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
    }
}
