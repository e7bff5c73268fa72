// Stand-in for the FDT frame application: runs one job of the frame with the DTM of this project and prints its
// result. Usage: FdtFrame.exe <job> [device type] [input...]; the device type is the name of a type the DTM
// configuration offers (default: the first one).
using System;
using System.Collections.Generic;
using System.Linq;
using DeviceDtm.Dtm;
using DeviceDtm.Dtm.Messages;
using Fdt.Dtm;
using Fdt.Dtm.CommonComponent.Contract;

namespace FdtFrame
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            try
            {
                Console.Write(Run(args));
                return 0;
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine(ex);
                return 1;
            }
        }

        public static string Run(params string[] args)
        {
            string job = args.Length > 0 ? args[0] : "types";
            if (job == "types")
            {
                return string.Concat(new DeviceDtm.Dtm.Configuration.DtmConfiguration().GetDeviceTypes(null)
                    .Select(t => string.Format("{0}\t{1}\t{2}\trevision {3}\t{4}\n", t.Identity.Name, t.Identity.Vendor, t.Identity.Id, t.Identity.Version, t.DatasetFormatId.Value)));
            }
            string typeName = args.Length > 1 ? args[1] : new DeviceDtm.Dtm.Configuration.DtmConfiguration().GetDeviceTypes(null).First().Identity.Name;
            var input = args.Skip(2).ToArray();
            var frame = new Frame(typeName);
            switch (job)
            {
                case "read":
                    return Read(frame, input);
                case "write":
                    return Write(frame, input[0], input[1]);
                case "protect":
                    return Protect(frame, input.Length > 0 && input[0] == "on");
                case "status":
                    return Status(frame, Convert.ToByte(input[0], 16), input.Skip(1).Select(b => Convert.ToByte(b, 16)).ToArray());
                case "method":
                    return Method(frame, input);
                case "dataset":
                    return Dataset(frame);
                case "report":
                    return Report(frame, input.Length > 0 ? input[0] : System.IO.Path.GetTempPath());
                default:
                    // The jobs of the advanced functions stand in Jobs/*.cs: a public static method named after the job.
                    var method = typeof(Program).Assembly.GetTypes().Where(t => t.Namespace == "FdtFrame.Jobs")
                        .Select(t => t.GetMethod(job, System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.IgnoreCase))
                        .FirstOrDefault(m => m != null);
                    if (method == null)
                    {
                        throw new ArgumentException("Unknown job " + job);
                    }
                    try
                    {
                        return (string)method.Invoke(null, new object[] { frame, input });
                    }
                    catch (System.Reflection.TargetInvocationException ex)
                    {
                        System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
                        throw;
                    }
            }
        }

        internal static string Hex(byte[] bytes)
        {
            return bytes == null ? "(none)" : BitConverter.ToString(bytes);
        }

        /// <summary>Creates a new DTM instance (its instance data is saved in the dataset), then opens the saved dataset in a second instance.</summary>
        public static string Dataset(Frame frame)
        {
            frame.Start(DatasetState.DatasetCreate);
            var text = "saved: " + string.Join(", ", ((Fdt.Dtm.CommonComponent.Infrastructure.DtmDataset)frame.Dataset).Keys) + "\n";
            frame.Host.Release(false);
            var second = new Frame(frame.DeviceType.Identity.Name, frame.Device, frame.Dataset);
            second.Start(DatasetState.DatasetLoad);
            var model = (Fdt.Dtm.Infrastructure.DeviceModelProxy)second.Host.DeviceModel;
            text += "loaded: " + string.Join(", ", ((Fdt.Dtm.CommonComponent.Infrastructure.DtmDataset)second.Dataset).Keys) + "\n";
            second.Host.Release(false);
            return text;
        }

        /// <summary>Generates the report of the given id (1 online, 2 offline parameters) into a folder and prints its file.</summary>
        public static string Report(Frame frame, string folder)
        {
            frame.Start(DatasetState.DatasetCreate);
            var reporting = frame.Host.DeviceModel.Reporting;
            var file = reporting.EndGenerateReport(reporting.BeginGenerateReport(2, new Uri(System.IO.Path.GetFullPath(folder)), (p, s) => { }, null, null));
            frame.Host.Release(false);
            return "report: " + file + "\n" + System.IO.File.ReadAllText(System.IO.Path.Combine(folder, file));
        }

        /// <summary>
        /// Goes online and creates the DD device as the device model does (ProcessCreateDevice: the DD engine of part 012
        /// on the HART channel, device information by command 0), reads the dynamic variables (command 3, sent to the
        /// open user interfaces as an event) and the DD variables named by symbol (GetItemValue: the DD engine reads
        /// each with its read command).
        /// </summary>
        public static string Read(Frame frame, string[] symbols)
        {
            var text = Online(frame);
            var ui = new FrameUi();
            var online = frame.Open(KnownFunctions.OnlineParameters.Id, ui);
            Frame.Call(frame.Controller, "ReadDynamicVariables");
            frame.Host.CloseUserInterface(online);
            var dynamic = ui.Events.OfType<ReadDynamicVariablesEventMessage>().Single();
            text += string.Format("loop current {0} mA, PV {1} {2}, SV {3} {4}\n", dynamic.LOOP_CURRENT, dynamic.PV, dynamic.PV_UNIT, dynamic.SV, dynamic.SV_UNIT);
            text += Values(frame, symbols);
            frame.Stop();
            return text;
        }

        /// <summary>
        /// Writes a DD variable from its text (converted with the byte layout of part 103's AFPDataConverter for the
        /// variable's type) as the device model writes an online parameter (the controller's SetItemValue: the DD
        /// engine sends the variable's write command), then reads it back as the device model does after a write
        /// (ClearStoredList, GetItemValue).
        /// </summary>
        public static string Write(Frame frame, string symbol, string value)
        {
            var text = Online(frame);
            var variable = (Welbetor.Dds.Hart.IVariable)Frame.Call(frame.Controller, "ReadEddlItem", KnownFunctions.OnlineParameters.Id, symbol);
            var bytes = Bytes(variable, value);
            Frame.Call(frame.Controller, "SetItemValue", new Dictionary<string, byte[]> { { symbol, bytes } });
            text += string.Format("write {0} = {1} ({2}): response code {3}\n", symbol, value, Hex(bytes), frame.Controller.DdsDrv.ResponseCode);
            Frame.Call(frame.Model, "ProcessClearStoredList", new ClearStoredListRequestMessage(KnownFunctions.OnlineParameters.Id));
            text += Values(frame, new[] { symbol });
            frame.Stop();
            return text;
        }

        /// <summary>
        /// Reads the write protection (command 15) through the device model's handler GetWriteProtectValue; the
        /// device's write-protect switch is the input.
        /// </summary>
        public static string Protect(Frame frame, bool writeProtected)
        {
            frame.Device.WriteProtected = writeProtected;
            var text = Online(frame);
            var protect = (GetWriteProtectValueResponseMessage)Frame.Call(frame.Model, "GetWriteProtectValue", new GetWriteProtectValueRequestMessage(Guid.Empty));
            text += string.Format("write protect: {0} (response code {1}, device status {2:X2})\n", protect.WriteProtect, protect._ResponseCode, protect._DeviceStatus);
            frame.Stop();
            return text;
        }

        /// <summary>
        /// The condensed status of the device: the status bits of the device type's condensed status file (part 113's
        /// CondensedStatusConfigFile, YKHTNE107Def.csv in the device configuration folder) against the field device
        /// status byte and the additional device status bytes read by command 48 (status byte 0 is the field device
        /// status, file byte n is status byte n + 1; GetItemValueCommand). The field device status and the command 48
        /// bytes (hex) are the input.
        /// </summary>
        public static string Status(Frame frame, byte fieldDeviceStatus, byte[] additionalStatus)
        {
            frame.Device.FieldDeviceStatus = fieldDeviceStatus;
            frame.Device.SetHartData(48, new byte[0], additionalStatus);
            var text = Online(frame);
            var file = new Welbetor.Dtm.CondensedStatus.Infrastructure.CondensedStatusConfigFile(new System.IO.DirectoryInfo(frame.Model.CreateDeviceConfigFolderPath()));
            text += "config file: " + file.Initialize() + "\n";
            var status = (GetItemValueResponseCommandMessage)Frame.Call(frame.Model, "GetItemValueCommand", new GetItemValueRequestCommandMessage(Guid.Empty, 48, null));
            text += string.Format("command 48: response code {0}, device status {1:X2}, data {2}\n", status.ResponseCode, status.DeviceStatus, Hex(status.ResponseData.Skip(2).ToArray()));
            var map = status.ResponseData.Skip(1).ToArray();
            foreach (var bit in file.CondensedStatusConfigFileData.CondensedStatusList)
            {
                bool on = bit.StatusByte < map.Length && (map[bit.StatusByte] & bit.StatusBit) != 0;
                text += string.Format("byte {0} bit {1:X2} {2} {3}: {4}\n", bit.StatusByte, bit.StatusBit, bit.Map, bit.Label, on ? "ON" : "off");
            }
            frame.Stop();
            return text;
        }

        /// <summary>
        /// Runs an EDDL method as the device model does (ProcessStartMethod: the controller's ExecuteMethod writes the
        /// start and finish audit entries around the DD engine's ExecMethod). The DD engine stand-in runs no method
        /// body: it answers success for a method the DD holds.
        /// </summary>
        public static string Method(Frame frame, string[] symbols)
        {
            var text = Online(frame);
            Frame.Call(frame.Model, "ProcessStartMethod", new StartMethodRequestMessage(Guid.Empty, symbols));
            text += "engine result: " + frame.Controller.DdsDrv.ReturnCode + "\n";
            foreach (var entry in frame.AuditTrail.Entries)
            {
                var start = entry.Key as Fdt.Frame.AuditTrail.FunctionStartNotification;
                var end = entry.Key as Fdt.Frame.AuditTrail.FunctionEndNotification;
                text += entry.Value + ": " + (start != null ? start.FunctionDescription : end != null ? end.FunctionDescription + " " + end.ResultState : entry.Key.GetType().Name) + "\n";
            }
            frame.Stop();
            return text;
        }

        /// <summary>Starts a new DTM instance, goes online and creates the DD device (ProcessCreateDevice).</summary>
        private static string Online(Frame frame)
        {
            frame.Start(DatasetState.DatasetCreate);
            frame.GoOnline();
            var created = (CreateDeviceResponseMessage)Frame.Call(frame.Model, "ProcessCreateDevice", new CreateDeviceRequestMessage(KnownFunctions.OnlineParameters.Id));
            var info = (ReadDeviceInformationResponseMessage)Frame.Call(frame.Model, "ProcessReadDeviceInfo", new ReadDeviceInformationRequestMessage(Guid.Empty));
            return string.Format("create device: {0}\ndevice: {1} type {2} ({3}) revision {4} vendor {5} ({6})\n", created.result, info.Model, info.DeviceType, info.DeviceTypeId, info.DeviceRevision, info.Vendor, info.VendorId);
        }

        /// <summary>
        /// Reads the variables (GetItemValue) and shows each as the advanced functions of part 103 take it
        /// (AFPDataConverter.ConvertStrEachType); the device model's own GetValue prints integers through msvcrt.dll
        /// swprintf, which crashes under Mono.
        /// </summary>
        private static string Values(Frame frame, string[] symbols)
        {
            var values = (GetItemValueResponseMessage)Frame.Call(frame.Model, "GetItemValue", new GetItemValueRequestMessage(KnownFunctions.OnlineParameters.Id, symbols.ToList(), false), false);
            var text = "";
            foreach (var symbol in symbols)
            {
                byte[] bytes;
                values.Results.TryGetValue(symbol, out bytes);
                Welbetor.IA.Dtm.AdvanceFunction.DataTypes.DataValue value;
                new AFPDataConverter().ConvertStrEachType((Welbetor.Dds.Hart.IVariable)Frame.Call(frame.Controller, "ReadEddlItem", KnownFunctions.OnlineParameters.Id, symbol), bytes, out value);
                text += string.Format("{0} = {1} ({2})\n", symbol, value == null ? "" : value.Value, Hex(bytes));
            }
            return text;
        }

        internal static byte[] Bytes(Welbetor.Dds.Hart.IVariable variable, string value)
        {
            var converter = new AFPDataConverter();
            int size = (int)variable.type_size.size;
            switch ((Welbetor.Dds.Hart.ValueType)variable.type_size.type)
            {
                case Welbetor.Dds.Hart.ValueType.INTEGER:
                    return (byte[])Frame.Call(converter, "ConvertIntToBytes", value, variable.misc.scale, size);
                case Welbetor.Dds.Hart.ValueType.UNSIGNED:
                    return (byte[])Frame.Call(converter, "ConvertUintToBytes", value, variable.misc.scale, size);
                case Welbetor.Dds.Hart.ValueType.FLOAT:
                    return (byte[])Frame.Call(converter, "ConvertFloatToBytes", value, variable.misc.scale, size);
                case Welbetor.Dds.Hart.ValueType.DOUBLE:
                    return (byte[])Frame.Call(converter, "ConvertDoubleToBytes", value, variable.misc.scale, size);
                case Welbetor.Dds.Hart.ValueType.ENUMERATED:
                case Welbetor.Dds.Hart.ValueType.BIT_ENUMERATED:
                    return (byte[])Frame.Call(converter, "ConvertEnumToBytes", value, size);
                default:
                    return (byte[])Frame.Call(converter, "ConvertStrToBytes", value, size);
            }
        }
    }
}
