// Jobs of the device DTM's offline parameter view (function 2, part 111's OfflineParameterMainViewControl over part
// 163's EddlOfflineBlockViewModel). The view is WPF: the frame sends its requests in its order on its function.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using DeviceDtm.Dtm;
using DeviceDtm.Dtm.Messages;
using Fdt.Dtm;
using Fdt.Dtm.CommonComponent.Contract;
using Fdt.Dtm.CommonComponent.Infrastructure;
using Welbetor.Dds.Hart;

namespace FdtFrame.Jobs
{
    public static class OfflineParameterJobs
    {
        /// <summary>The offline image's function that the view reads through (GenericDeviceModel.OfflineParameterRefFunctionId).</summary>
        private const int OfflineRefFunctionId = 3002;

        /// <summary>
        /// Offline download and upload as the view runs them. The view opens (custom information, the device
        /// created, its block from root 1003 of the offline image dragonX_2.xml); each value given (name=value) is
        /// edited into the offline data set (PreSetItemValue, SetDatasetValue). Download: write_protect read through
        /// the offline image (GetItemValue on 3002 with useDragonX: command 15); a write-protected device gets nothing.
        /// (The view creates the offline images only; the DD engine that its upload reads through is created as the
        /// online functions create it, CreateDevice of function 1.)
        /// Else the block's changed items (data set edit value other than its value) are written with
        /// SetItemValueRequestMessage on function 2 (103's SetItemValue: the image's write commands, then read
        /// back), and the block uploads its variables from the device (GetItemValue on 3002, through the DD) into the
        /// data set. Input: [protect] [fcwsave with the fcwsave job's input: the wizard saves first] name=value...
        /// </summary>
        public static string OfflineDownload(Frame frame, string[] input)
        {
            var text = "";
            frame.Device.WriteProtected = input.Contains("protect");
            input = input.Where(a => a != "protect").ToArray();
            if (input.Length > 0 && input[0] == "fcwsave")
            {
                text += FcwJobs.FcwSave(frame, input.Skip(1).Take(8).ToArray());
                input = input.Skip(9).ToArray();
                frame.Start(DatasetState.DatasetLoad);
            }
            else
            {
                frame.Start(DatasetState.DatasetCreate);
                frame.SelectDefaultRevision();
            }
            frame.GoOnline();
            var view = frame.Open(KnownFunctions.OfflineParameters.Id, new FrameUi());
            Frame.Send<GetCustomInfoResponseMessage>(view, new GetCustomInfoRequestMessage());
            Frame.Send<CreateDeviceResponseMessage>(view, new CreateDeviceRequestMessage(KnownFunctions.OfflineParameters.Id));
            Frame.Send<CreateDeviceResponseMessage>(view, new CreateDeviceRequestMessage(KnownFunctions.OnlineParameters.Id));
            var root = (IMenu)Item(view, 1003, "");
            var block = root.items.Select(i => (IVariable)Item(view, i.id, "")).ToList();
            foreach (var pair in input.Select(a => a.Split(new[] { '=' }, 2)))
            {
                var data = Program.Bytes((IVariable)Item(view, 0, pair[0]), pair[1]);
                Frame.Send<PreSetItemValueResponseMessage>(view, new PreSetItemValueRequestMessage(KnownFunctions.OfflineParameters.Id, pair[0], data));
                Frame.Send<SetDatasetValueResponseMessage>(view, new SetDatasetValueRequestMessage(pair[0], data));
            }

            var protect = Frame.Send<GetItemValueResponseMessage>(view, new GetItemValueRequestMessage(OfflineRefFunctionId, new List<string> { "write_protect" }, true)).Results;
            byte[] code;
            protect.TryGetValue("write_protect", out code);
            text += "write_protect: " + Program.Hex(code) + "\n";
            if (code != null && code.Length > 0 && code[0] != 0)
            {
                text += "device write protected: nothing written\n";
            }
            else
            {
                var names = block.Select(v => v.sym_name).ToList();
                var dataset = Frame.Send<GetDatasetValueResponseMessage>(view, new GetDatasetValueRequestMessage(OfflineRefFunctionId, names, DatasetType.Offline));
                var changed = names.Where(n => dataset.OfflineResults.ContainsKey(n) && dataset.OfflineResults[n] != null
                    && !(dataset.Results[n] ?? new byte[0]).SequenceEqual(dataset.OfflineResults[n])).ToDictionary(n => n, n => dataset.OfflineResults[n]);
                var set = Frame.Send<SetItemValueResponseMessage>(view, new SetItemValueRequestMessage(KnownFunctions.OfflineParameters.Id, changed));
                var uploaded = Frame.Send<GetItemValueResponseMessage>(view, new GetItemValueRequestMessage(OfflineRefFunctionId, names, false)).Results;
                var stored = Frame.Send<GetDatasetValueResponseMessage>(view, new GetDatasetValueRequestMessage(OfflineRefFunctionId, names, DatasetType.Offline));
                text += string.Format("download: {0} (result {1})\n", changed.Count, set.Result);
                foreach (var variable in block.Where(v => changed.ContainsKey(v.sym_name)))
                {
                    byte[] back, up;
                    set.ResultData.TryGetValue(variable.sym_name, out back);
                    uploaded.TryGetValue(variable.sym_name, out up);
                    text += string.Format("{0}: downloaded {1}, read back {2}, uploaded {3}, data set {4}\n", variable.sym_name,
                        Show(variable, changed[variable.sym_name]) + " (" + Program.Hex(changed[variable.sym_name]) + ")", Show(variable, back), Show(variable, up), Show(variable, stored.Results[variable.sym_name]));
                }
            }
            frame.Host.CloseUserInterface(view);
            frame.Stop();
            return text;
        }

        /// <summary>
        /// The trees that the parameter views start from, read through the device model as the views send it
        /// (ReadEddlItemInformation): the online view (function 1) reads the root menu 1000 and builds it of the
        /// enhanced menus 1020, 1018, 1019 and 1026, whose variables are read from the device (GetItemValue); the
        /// offline view (function 2) reads its block root 1003 from the offline image, whose rows show the data set
        /// values (GetDatasetValue; input name=value sets them as the view's edit does). (Part 163's view models hold WPF types and are not created under Mono.)
        /// </summary>
        public static string ParameterViews(Frame frame, string[] input)
        {
            frame.Start(DatasetState.DatasetCreate);
            frame.SelectDefaultRevision();
            frame.GoOnline();
            var online = frame.Open(KnownFunctions.OnlineParameters.Id, new FrameUi());
            Frame.Send<CreateDeviceResponseMessage>(online, new CreateDeviceRequestMessage(KnownFunctions.OnlineParameters.Id));
            var text = "online: " + Read(online, KnownFunctions.OnlineParameters.Id, DemoDevice.RootMenuId).label + "\n";
            foreach (var id in new[] { 1020u, 1018u, 1019u, 1026u })
            {
                var menu = (IMenu)Read(online, KnownFunctions.OnlineParameters.Id, id);
                var variables = menu.items.Select(i => (IVariable)Read(online, KnownFunctions.OnlineParameters.Id, i.id)).ToList();
                var values = Frame.Send<GetItemValueResponseMessage>(online, new GetItemValueRequestMessage(KnownFunctions.OnlineParameters.Id, variables.Select(v => v.sym_name).ToList(), false)).Results;
                text += "  " + menu.label + "\n" + string.Concat(variables.Select(v => "    " + v.label + " = " + Show(v, values[v.sym_name]) + "\n"));
            }
            frame.Host.CloseUserInterface(online);
            var offline = frame.Open(KnownFunctions.OfflineParameters.Id, new FrameUi());
            Frame.Send<CreateDeviceResponseMessage>(offline, new CreateDeviceRequestMessage(KnownFunctions.OfflineParameters.Id));
            var block = (IMenu)Item(offline, DemoDevice.OfflineRootMenuId, "");
            var rows = block.items.Select(i => (IVariable)Item(offline, i.id, "")).ToList();
            foreach (var pair in input.Select(a => a.Split(new[] { '=' }, 2)))
                Frame.Send<SetDatasetValueResponseMessage>(offline, new SetDatasetValueRequestMessage(pair[0], Program.Bytes((IVariable)Item(offline, 0, pair[0]), pair[1])));
            var dataset = Frame.Send<GetDatasetValueResponseMessage>(offline, new GetDatasetValueRequestMessage(OfflineRefFunctionId, rows.Select(v => v.sym_name).ToList(), DatasetType.Offline));
            text += "offline: " + block.label + "\n" + string.Concat(rows.Select(v => "    " + v.label + " = " + (dataset.OfflineResults.ContainsKey(v.sym_name) ? Show(v, dataset.OfflineResults[v.sym_name]) : "(not in the data set)") + "\n"));
            frame.Host.CloseUserInterface(offline);
            frame.Stop();
            return text;
        }

        private static IItemBaseInformation Read(UserInterfaceFunctionComponent view, int functionId, uint id)
        {
            return Frame.Send<ReadEddlItemInformationResponseMessage>(view, new ReadEddlItemInformationRequestMessage(functionId, id, "")).BaseItem;
        }

        /// <summary>An item of the view's function, as the view reads it (ReadEddlItemInformation: by id, or by symbol with id 0).</summary>
        private static IItemBaseInformation Item(UserInterfaceFunctionComponent view, uint id, string symbol)
        {
            return Frame.Send<ReadEddlItemInformationResponseMessage>(view, new ReadEddlItemInformationRequestMessage(KnownFunctions.OfflineParameters.Id, id, symbol)).BaseItem;
        }

        /// <summary>A value as the advanced functions of part 103 take it (AFPDataConverter).</summary>
        private static string Show(IVariable variable, byte[] bytes)
        {
            if (bytes == null)
            {
                return "(none)";
            }
            Welbetor.IA.Dtm.AdvanceFunction.DataTypes.DataValue value;
            new AFPDataConverter().ConvertStrEachType(variable, bytes, out value);
            object shown = value == null ? null : value.Value is Fdt.Datatypes.EnumEntry ? ((Fdt.Datatypes.EnumEntry)value.Value).Index : value.Value;
            return string.Format(CultureInfo.InvariantCulture, "{0}", shown is string ? ((string)shown).TrimEnd('\0', ' ') : shown);
        }
    }
}
