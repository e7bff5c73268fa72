// Stand-in for the FDT frame application: the condensed status configuration (function 4000, part 111's
// CondensedStatusConfigurationFunction with part 034's screens) as its screen opens it: the device model (part 103)
// answers GetCondensedStatusConfigData and ReadCondensedStatusProcessVariables from the condensed status model of the
// device type's device part (CondensedStatusConfig.CondensedStatusConfigDataModel, loaded by name from
// Config\HART\000037\<type>; for device type 3713 revision 01 part 117). The screen's views are WPF: the frame sends
// their requests and prints the answers.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using DeviceDtm.Dtm.Messages;
using Fdt.Dtm;
using YDDSHLib;

namespace FdtFrame.Jobs
{
    public static class CondensedStatusJobs
    {
        /// <summary>
        /// Opens function 4000 online (the frame opens only a function that the device type's FunctionInfo offers) and
        /// sends what the screen sends on opening (OnDtmFunctionInit: GetCondensedStatusConfigData) and on its process
        /// variable update (ReadProcessVariables: ReadCondensedStatusProcessVariables): the condensed status entries and
        /// the read and write commands of the model, then the process variables its VariableList names, read from the
        /// device. The frame's DD gets those variables (float, read by command 150), with the unit given. Input: the
        /// device's values as variable=value or variable=value:unit (0 for a variable not given).
        /// </summary>
        public static string CondensedStatusConfig(Frame frame, string[] input)
        {
            var given = input.Select(i => i.Split('=')).ToDictionary(i => i[0], i => i[1].Split(':'));
            frame.Start(DatasetState.DatasetCreate);
            frame.GoOnline();
            // The user opens the function once the DTM has checked the device (its device type check, run on its own
            // worker, reads the device revision by command 0).
            var until = DateTime.Now.AddSeconds(30);
            while (!frame.Model.DeviceRevisionResolved && DateTime.Now < until)
                System.Threading.Thread.Sleep(10);
            var ui = frame.Open(DeviceDtm.Dtm.KnownFunctions.CondensedStatusConfigurationFunction.Id, new FrameUi());
            var config = Frame.Send<GetCondensedStatusConfigDataResponseMessage>(ui, new GetCondensedStatusConfigDataRequestMessage());
            var text = string.Format("condensed status entries: {0}\n", config.CondensedStatusData.Count);
            foreach (var status in config.CondensedStatusData)
                text += string.Format("byte {0} bit {1:X2} {2} {3}: {4}\n", status.StatusByte, status.StatusBit, status.Map, status.Utilization, status.Label);
            foreach (var command in config.CommunicationSetting.CommandList)
                text += string.Format("command {0} {1}: {2}\n", command.Number, command.Operation, string.Join(", ", command.Transactions.Select(t => Program.Hex(t.RequestData))));

            var names = VariableNames(frame);
            DemoDevice.AddParameters(frame, names.Select(n => Tuple.Create(n, Welbetor.Dds.Hart.ValueType.FLOAT, 4u)).ToArray());
            for (int i = 0; i < names.Count; i++)
            {
                string[] value;
                given.TryGetValue(names[i], out value);
                DemoDevice.SetParameter(frame, i, BitConverter.GetBytes(value == null ? 0f : Convert.ToSingle(value[0], CultureInfo.InvariantCulture)).Reverse().ToArray());
                if (value != null && value.Length > 1)
                    SetUnit(names[i], value[1]);
            }
            var read = Frame.Send<ReadCondensedStatusProcessVariablesResponseMessage>(ui, new ReadCondensedStatusProcessVariablesRequestMessage(DeviceDtm.Dtm.KnownFunctions.CondensedStatusConfigurationFunction.Id));
            text += "process variables:\n";
            foreach (var variable in read.ProcessVariables)
                text += string.Format("{0} = {1} {2}\n", variable.Label, variable.Value, variable.Unit);
            frame.CloseFunction(ui);
            return text;
        }

        /// <summary>
        /// The DD variables that the condensed status model of the device part names (its VariableList values), the part
        /// found as part 103 finds it (Config\HART\000037\&lt;type x4&gt;\Welbetor.Dtm.QualeNor._&lt;type x4&gt;&lt;revision&gt;.dll).
        /// </summary>
        private static List<string> VariableNames(Frame frame)
        {
            string module = "Welbetor.Dtm.QualeNor._" + Convert.ToUInt32(frame.Model.DeviceTypeId, 16).ToString("x4") + frame.Model.DeviceRevision;
            string path = Path.Combine(Path.GetDirectoryName(typeof(DeviceDtm.Dtm.YDeviceModel).Assembly.Location), @"Config\HART\000037",
                Convert.ToUInt32(frame.Model.DeviceTypeId, 16).ToString("x4"), module + ".dll");
            var model = Activator.CreateInstance(Assembly.LoadFrom(path).GetType(module + ".CondensedStatusConfig.CondensedStatusConfigDataModel"));
            return ((Dictionary<string, string>)model.GetType().GetProperty("VariableList").GetValue(model, null)).Values.ToList();
        }

        /// <summary>Gives a variable of the frame's HART DD its unit.</summary>
        private static void SetUnit(string symbol, string unit)
        {
            var item = YddsH.DdFiles[DemoDevice.DdPath].Items.Values.Single(i => i.SymName == symbol);
            var variable = System.Runtime.InteropServices.Marshal.PtrToStructure<__MIDL___MIDL_itf_yddsH_0001_0064_0013>((IntPtr)item.Flat);
            variable.unit = YddsHMemory.String(unit);
            item.Flat = YddsHMemory.Struct(variable);
        }
    }
}
