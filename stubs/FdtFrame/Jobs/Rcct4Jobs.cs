// Stand-in for the FDT frame application: the jobs of the Rcct4 advanced functions of the device type's AFP.config:
// concentration (part 220, calculation of parts 054/123), Reynolds compensation (223), verification (224), backup
// (219) and download (221), each opened as a user interface and handed its requests (YDeviceModel.ProcessUiMessage).
// The device parameters that a function reads or writes by name are given to the frame's HART DD and to the field
// device stand-in as one read and one write command by a two-byte parameter number (a write/read pair).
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
using Welbetor.IA.Rcct.Common.Utilities;
using Welbetor.IA.Rcct.Dtm.Message;
using Welbetor.IA.Rcct.Dtm.Message.BackupRestore.Request;
using Welbetor.IA.Rcct.Dtm.Message.BackupRestore.Response;
using Welbetor.IA.Rcct.Dtm.Message.ReynoldsCompensation.Request;
using Welbetor.IA.Rcct.Dtm.Message.ReynoldsCompensation.Response;
using Welbetor.IA.Rcct.Dtm.Message.Verification.Request;
using Welbetor.IA.Rcct.Dtm.Message.Verification.Response;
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
                text += string.Format(CultureInfo.InvariantCulture, "device {0} = {1}\n", names[i], BitConverter.ToSingle(Device(frame, i).Reverse().ToArray(), 0));
            }
            frame.CloseFunction(ui);
            return text;
        }

        /// <summary>
        /// Opens the verification function 7013 online and has it read the Tu/HC current result number in service mode
        /// (PROTECTION_key_code 21325, then 0). Input: the current result number the device holds.
        /// </summary>
        public static string Rcct4Verification(Frame frame, string[] input)
        {
            DemoDevice.AddParameters(frame, Tuple.Create("PROTECTION_key_code", ValueType.UNSIGNED, (uint)2), Tuple.Create("TUHC_RESULT_current_result_number", ValueType.UNSIGNED, (uint)1));
            frame.Device.SetHartData(DemoDevice.ParameterReadCommand, new byte[] { 0, 1 }, new byte[] { 0, 1, 0, 0 });
            frame.Device.SetHartData(DemoDevice.ParameterReadCommand, new byte[] { 0, 2 }, new byte[] { 0, 2, Convert.ToByte(input[0]) });
            UserInterfaceFunctionComponent ui;
            var function = frame.OpenOnlineFunction(7013, out ui);
            var invokeId = ui.InvokeId;
            var response = (ReadCurrentResultNoResponseMessage)Frame.SendToFunction(function, new ReadCurrentResultNoRequestMessage(invokeId));
            var key = Device(frame, 0);
            var text = string.Format("function {0}: {1}\n", 7013, function.GetType().FullName);
            // The function takes the number from an FF integer value; the HART device model gives an unsigned one (UIntValue), which it reads as 0.
            text += string.Format("read: {0}, current result number {1}\ndevice PROTECTION_key_code = {2} after {3} writes\n", response.IsSuccessed ? "ok" : "failed", response.TuHCCurrentResultNumber, key[0] << 8 | key[1], frame.Device.ConfigChangeCounter);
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
            var key = Device(frame, 0);
            frame.CloseFunction(ui);
            return string.Format("function {0}: {1}\nrestore: {2} {3}\ndevice PROTECTION_key_code = {4}\n", 7004, function.GetType().FullName,
                response.IsSucessuful ? "ok" : "failed", (response.Details ?? "").Split('\n')[0], key[0] << 8 | key[1]);
        }




        /// <summary>The value of the variable of the given index (from 0) as the device holds it.</summary>
        internal static byte[] Device(Frame frame, int index)
        {
            byte[] data;
            frame.Device.Hart(DemoDevice.ParameterReadCommand, new[] { (byte)((index + 1) >> 8), (byte)(index + 1) }, out data);
            return data.Skip(2).ToArray();
        }
    }
}
