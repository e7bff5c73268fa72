// Jobs of the device DTM's offline parameter view (function 2, part 111's OfflineParameterMainViewControl over part
// 163's EddlOfflineBlockViewModel). The view is WPF: the frame sends its requests in its order on its function.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using DeviceDtm.Dtm;
using DeviceDtm.Dtm.Messages;
using Fdt.Dtm;
using Fdt.Dtm.CommonComponent.Contract;
using Fdt.Dtm.CommonComponent.Infrastructure;
using Welbetor.Dds.Hart;
using ValueType = Welbetor.Dds.Hart.ValueType;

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
            var root = (IMenu)Read(view, KnownFunctions.OfflineParameters.Id, 1003, "");
            var block = root.items.Select(i => (IVariable)Read(view, KnownFunctions.OfflineParameters.Id, i.id, "")).ToList();
            foreach (var pair in input.Select(a => a.Split(new[] { '=' }, 2)))
            {
                var data = Program.Bytes((IVariable)Read(view, KnownFunctions.OfflineParameters.Id, 0, pair[0]), pair[1]);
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
        /// The trees that the parameter views start from, built as their view models build them. Part 163's view models
        /// do not load under Mono (EddlViewModelBase holds its view in a ContentControl field, and IEddlBaseItem.Create
        /// takes one), so the frame does their part, following their code, with the requests the views send
        /// (ReadEddlItemInformation by id, as YWpfFunction sends it). Online (function 1, OnlineParameterMainViewControl):
        /// the root menu 1000, labelled MenuRootLabel and given the enhanced menus 1020, 1018, 1019 and 1026 as items;
        /// MenuTreeViewModel's nodes (a menu, dialog or window lists its valid menus other than groups and pages), each
        /// node's menu area as MenuTreeViewModel.Load builds it (1000 is the dashboard) with ClassFactoryEddlView's view
        /// model for each valid item, whose variables the view's Upload reads one by one after ClearStoredList
        /// (MenuAreaViewModel, GetItemValue); a variable the device refuses shows its response code. Offline (function 2,
        /// OfflineParameterMainViewControl):
        /// EddlOfflineBlockViewModel.Load of root 1003 (ReadEddlItemInformationOffline of the image 3002 and the
        /// function, custom information; hidden rows stay, collapsed), a row for each variable that
        /// ClassFactoryEddlOfflineView gives a view, with the view model of that view, then its rows' data set value and
        /// edit value (GetDatasetValue; input name=value sets edit values as the view's edit does: a date through
        /// DateUtility, as EddlOfflineDateVariableViewModel converts it).
        /// </summary>
        public static string ParameterViews(Frame frame, string[] input)
        {
            frame.Start(DatasetState.DatasetCreate);
            frame.SelectDefaultRevision();
            frame.GoOnline();
            var online = frame.Open(KnownFunctions.OnlineParameters.Id, new FrameUi());
            Frame.Send<CreateDeviceResponseMessage>(online, new CreateDeviceRequestMessage(KnownFunctions.OnlineParameters.Id));
            var root = (IMenu)Read(online, KnownFunctions.OnlineParameters.Id, DemoDevice.RootMenuId);
            root.label = DeviceDtm.Gui.Properties.Resources.MenuRootLabel;
            root.items = new[] { 1020u, 1018u, 1019u, 1026u }.Select(id => new MENU_ITEM { id = id, type = ItemType.MENU, user_string = "" }).ToArray();
            var text = "online:\n" + Node(online, root, "  ");
            frame.Host.CloseUserInterface(online);

            var offline = frame.Open(KnownFunctions.OfflineParameters.Id, new FrameUi());
            Frame.Send<CreateDeviceResponseMessage>(offline, new CreateDeviceRequestMessage(KnownFunctions.OfflineParameters.Id));
            foreach (var pair in input.Select(a => a.Split(new[] { '=' }, 2)))
            {
                var variable = (IVariable)Read(offline, KnownFunctions.OfflineParameters.Id, 0, pair[0]);
                var data = (ValueType)variable.type_size.type == ValueType.DATE ? Welbetor.Dtm.EddlViewControl.DateUtility.ConvertDateStrToByte(pair[1], (int)variable.type_size.size)
                    : Program.Bytes(variable, pair[1]);
                Frame.Send<SetDatasetValueResponseMessage>(offline, new SetDatasetValueRequestMessage(pair[0], data));
            }
            var block = (IMenu)Read(offline, KnownFunctions.OfflineParameters.Id, DemoDevice.OfflineRootMenuId, "");
            var ids = block.items.Where(i => i.qual != QualifierType.ROWBREAK_ITEM && i.qual != QualifierType.COLUMNBREAK_ITEM && i.qual != QualifierType.SEPARATOR_ITEM && i.qual != QualifierType.STRING_ITEM).Select(i => i.id).ToArray();
            var items = Frame.Send<ReadEddlItemInformationOfflineResponseMessage>(offline, new ReadEddlItemInformationOfflineRequestMessage(new[] { OfflineRefFunctionId, KnownFunctions.OfflineParameters.Id }, ids));
            var custom = Frame.Send<GetCustomInfoResponseMessage>(offline, new GetCustomInfoRequestMessage()).CustomInfo;
            var rows = block.items.Select(m => items.BaseItem1.FirstOrDefault(r => r.id == m.id)).OfType<IVariable>()
                .Where(v => items.BaseItem2.Any(e => e.id == v.id && e is IVariable) && OfflineViewModel(v) != null).ToList();
            var dataset = Frame.Send<GetDatasetValueResponseMessage>(offline, new GetDatasetValueRequestMessage(KnownFunctions.OfflineParameters.Id, rows.Select(v => v.sym_name).ToList(), DatasetType.Offline));
            text += "offline: " + block.label + "\n";
            foreach (var v in rows)
            {
                byte[] value, edit;
                dataset.Results.TryGetValue(v.sym_name, out value);
                dataset.OfflineResults.TryGetValue(v.sym_name, out edit);
                var hidden = custom.CustomItems.Any(c => c.sym_name == v.sym_name && !c.Visible) ? " (hidden)" : "";
                text += "    " + v.label + " (" + OfflineViewModel(v) + ") = " + Display(v, value) + ", edit " + Display((IVariable)items.BaseItem2.First(e => e.id == v.id), edit) + hidden + "\n";
            }
            frame.Host.CloseUserInterface(offline);
            frame.Stop();
            return text;
        }

        /// <summary>
        /// The view model of the view that ClassFactoryEddlOfflineView.CreateVariableInstance creates for the variable's
        /// type (the view's CreateInstance creates it); null for a time value, which gets no view.
        /// </summary>
        private static string OfflineViewModel(IVariable v)
        {
            switch ((ValueType)v.type_size.type)
            {
                case ValueType.ASCII:
                case ValueType.PASSWORD:
                    return "EddlOfflineStrVariableViewModel";
                case ValueType.FLOAT:
                case ValueType.DOUBLE:
                case ValueType.INTEGER:
                case ValueType.UNSIGNED:
                    return "EddlOfflineNumericVariableViewModel";
                case ValueType.ENUMERATED:
                    return "EddlOfflineEnumVariableViewModel";
                case ValueType.BIT_ENUMERATED:
                    return "EddlOfflineBitEnumVariableViewModel";
                case ValueType.DATE:
                    return "EddlOfflineDateVariableViewModel";
                case ValueType.TIME_VALUE:
                    return null;
                default:
                    return "EddlOfflineVariableViewModelBase";
            }
        }

        /// <summary>A node of MenuTreeViewModel with its menu area, and the nodes under it.</summary>
        private static string Node(UserInterfaceFunctionComponent view, IMenu menu, string indent)
        {
            var text = indent + menu.label + (menu.id == DemoDevice.RootMenuId ? " (dashboard)" : "") + "\n";
            var areaItems = menu.id == DemoDevice.RootMenuId ? new IItemBaseInformation[0]
                : menu.items.Select(i => Read(view, KnownFunctions.OnlineParameters.Id, i.id)).Where(i => i != null && i.validity != 0).ToArray();
            if (menu.id != DemoDevice.RootMenuId)
                Frame.Send<ClearStoredListResponseMessage>(view, new ClearStoredListRequestMessage(KnownFunctions.OnlineParameters.Id));
            foreach (var item in areaItems)
            {
                var variable = item as IVariable;
                if (variable == null || (variable.handling & Handling.READ) == 0)
                {
                    text += indent + "    " + item.label + "\n";
                    continue;
                }
                var answer = Frame.Send<GetItemValueResponseMessage>(view, new GetItemValueRequestMessage(KnownFunctions.OnlineParameters.Id, new List<string> { variable.sym_name }, false));
                byte[] value;
                byte code;
                answer.Results.TryGetValue(variable.sym_name, out value);
                answer.ResponseCodes.TryGetValue(variable.sym_name, out code);
                text += indent + "    " + variable.label + " = " + (code != 0 ? "(response code " + code + ")" : Display(variable, value)) + "\n";
            }
            if (menu.style != MenuStyle.MENU && menu.style != MenuStyle.DIALOG && menu.style != MenuStyle.WINDOW)
                return text;
            foreach (var child in menu.items.Where(i => i.type == ItemType.MENU).Select(i => Read(view, KnownFunctions.OnlineParameters.Id, i.id) as IMenu))
            {
                if (child != null && child.style != MenuStyle.GROUP && child.style != MenuStyle.PAGE && child.validity != 0)
                    text += Node(view, child, indent + "  ");
            }
            return text;
        }

        /// <summary>
        /// The value a variable's view model shows (its Upload), by the view model that the view factory gives its type:
        /// text (ASCII, packed ASCII, password) up to the first zero byte, trimmed; a number (float, double, integer,
        /// unsigned) in the display format (printf, as the view model formats it through msvcrt.dll) times the scale;
        /// an enumeration as its value; a date (day, month, year - 1900) in the culture's short date format, empty for a
        /// zero day or month or a date that does not exist. No value shows empty. The other kinds' view models (bit
        /// enumeration, time value), which the frame's menus do not hold, are not followed.
        /// </summary>
        private static string Display(IVariable v, byte[] bytes)
        {
            if (bytes == null)
                return "";
            var size = (int)v.type_size.size;
            var aligned = new byte[((size - 1) / 4 + 1) * 4];
            Array.Copy(bytes, aligned, Math.Min(size, bytes.Length));
            switch ((ValueType)v.type_size.type)
            {
                case ValueType.ASCII:
                case ValueType.PACKED_ASCII:
                case ValueType.PASSWORD:
                    return new string(bytes.TakeWhile(b => b != 0).Select(b => (char)b).ToArray()).Trim();
                case ValueType.FLOAT:
                    return Printf("%" + (string.IsNullOrEmpty(v.display) ? "g" : v.display), BitConverter.ToSingle(bytes, 0) * v.misc.scale);
                case ValueType.DOUBLE:
                    return Printf("%" + (string.IsNullOrEmpty(v.display) ? "g" : v.display), BitConverter.ToDouble(bytes, 0) * v.misc.scale);
                case ValueType.INTEGER:
                    return Printf(Format(v.display, "d"), Convert.ToInt32(BitConverter.ToInt32(aligned, 0) * v.misc.scale));
                case ValueType.UNSIGNED:
                    return Printf(Format(v.display, "u"), Convert.ToUInt32(BitConverter.ToUInt32(aligned, 0) * v.misc.scale));
                case ValueType.ENUMERATED:
                    return BitConverter.ToUInt32(aligned, 0).ToString(CultureInfo.InvariantCulture);
                case ValueType.DATE:
                    if (bytes[0] == 0 || bytes[1] == 0)
                        return "";
                    try
                    {
                        return new DateTime(bytes[2] + 1900, bytes[1], bytes[0]).ToShortDateString();
                    }
                    catch (ArgumentOutOfRangeException)
                    {
                        return "";
                    }
                default:
                    return "";
            }
        }

        /// <summary>The integer display format as the view model builds it (BuildFormat): the given one if it formats one integer, else the default.</summary>
        private static string Format(string display, string defaultSpec)
        {
            return "%" + (display != null && Regex.IsMatch(display, @"^[-+ #0]*[0-9]{0,2}(\.[0-9]{0,2})?[hl]?[diouxX]$") ? display : defaultSpec);
        }

        /// <summary>One printf conversion (flags, width, precision, length; d i u o x X f F e E g G) of a number.</summary>
        private static string Printf(string format, double value)
        {
            var m = Regex.Match(format, @"^%([-+ #0]*)([0-9]*)(?:\.([0-9]*))?[hlL]?([diouxXfFeEgG])$");
            if (!m.Success)
                return format;
            var flags = m.Groups[1].Value;
            var precision = m.Groups[3].Success ? (m.Groups[3].Value == "" ? 0 : int.Parse(m.Groups[3].Value)) : 6;
            var conversion = m.Groups[4].Value[0];
            string text;
            switch (char.ToLowerInvariant(conversion))
            {
                case 'f':
                    text = value.ToString("F" + precision, CultureInfo.InvariantCulture);
                    break;
                case 'e':
                    text = Exponent(value.ToString((conversion == 'e' ? "e" : "E") + precision, CultureInfo.InvariantCulture));
                    break;
                case 'g':
                    var p = precision == 0 ? 1 : precision;
                    var exponent = value == 0 ? 0 : (int)Math.Floor(Math.Log10(Math.Abs(value)));
                    text = exponent < -4 || exponent >= p
                        ? Exponent(value.ToString((conversion == 'g' ? "e" : "E") + (p - 1), CultureInfo.InvariantCulture))
                        : value.ToString("F" + Math.Max(0, p - 1 - exponent), CultureInfo.InvariantCulture);
                    if (!flags.Contains("#") && text.Contains("."))
                    {
                        var mantissa = Regex.Match(text, "^[^eE]*").Value;
                        text = mantissa.TrimEnd('0').TrimEnd('.') + text.Substring(mantissa.Length);
                    }
                    break;
                case 'x':
                    text = ((long)value).ToString(conversion == 'x' ? "x" : "X");
                    break;
                case 'o':
                    text = Convert.ToString((long)value, 8);
                    break;
                default:
                    text = ((long)value).ToString(CultureInfo.InvariantCulture);
                    break;
            }
            if (flags.Contains("+") && value >= 0)
                text = "+" + text;
            var width = m.Groups[2].Value == "" ? 0 : int.Parse(m.Groups[2].Value);
            return flags.Contains("-") ? text.PadRight(width) : flags.Contains("0") && !text.StartsWith("-") ? text.PadLeft(width, '0') : text.PadLeft(width);
        }

        /// <summary>A .NET exponent (e+006) as printf writes it (e+06).</summary>
        private static string Exponent(string text)
        {
            return Regex.Replace(text, @"([eE][+-])0*([0-9]{2,})$", "$1$2");
        }

        /// <summary>An item of a function, as the views read it (ReadEddlItemInformation: by id, or by symbol with id 0).</summary>
        private static IItemBaseInformation Read(UserInterfaceFunctionComponent view, int functionId, uint id, string symbol = "")
        {
            return Frame.Send<ReadEddlItemInformationResponseMessage>(view, new ReadEddlItemInformationRequestMessage(functionId, id, symbol)).BaseItem;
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
