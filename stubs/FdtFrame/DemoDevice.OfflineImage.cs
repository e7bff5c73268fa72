// Stand-in for the frame's side of the device (continued): the device type's offline parameter image
// (Config\HART\<vendor>\<type>\dragonX_2.xml beside the DTM, part 052's DeviceImage) gives the frame's DD its variables
// and commands, and the frame's device answers its parameter commands: a write command stores the value under the
// parameter's request bytes, its read command gives it back (values start at 0).
using System;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using Fdt.Dtm.CommonComponent.Contract.Configuration;
using Welbetor.Dds.Hart;
using Welbetor.DragonX.Hart;
using YDDSHLib;

namespace FdtFrame
{
    public static partial class DemoDevice
    {
        /// <summary>The offline parameter image of the device type, as the device model opens it (null when the type has none).</summary>
        private static DeviceImage OfflineImage(TypeConfiguration type)
        {
            string devId;
            IdentityInfo identity;
            new DeviceDtm.Dtm.Configuration.DtmConfigurationList().GetIdentityInfo(type.Identity.Id, out devId, out identity);
            var path = Path.Combine(Path.GetDirectoryName(typeof(DeviceDtm.Dtm.YDeviceModel).Assembly.Location), "Config", "HART",
                Convert.ToInt32(Vendor(type.Identity.Id), 16).ToString("X6"), Convert.ToInt32(devId, 16).ToString("X4"), "dragonX_2.xml");
            if (!File.Exists(path))
                return null;
            using (var reader = XmlReader.Create(path))
                return (DeviceImage)new XmlSerializer(typeof(DeviceImage)).Deserialize(reader);
        }

        /// <summary>Pairs each write command of the image with its read command on the device and gives the device each parameter (its request bytes, then zeros).</summary>
        private static void UseOfflineImage(FieldDevice.Device device, TypeConfiguration type)
        {
            var image = OfflineImage(type);
            foreach (var variable in image == null ? new XmlVariable[0] : image.VariableList.Where(v => v.use_command != null))
            {
                var read = variable.use_command.FirstOrDefault(c => c.type == CommandType.Read);
                var write = variable.use_command.FirstOrDefault(c => c.type == CommandType.Write);
                if (read == null || write == null)
                    continue;
                device.WriteReadPairs[(int)write.command] = (int)read.command;
                var request = image.CommandList.First(c => c.command == read.command).transactions.First(t => t.transaction == read.transaction)
                    .requests.Select(p => (byte)p.iconst).ToArray();
                device.SetHartData((int)read.command, request, request.Concat(new byte[variable.type_size.size]).ToArray());
            }
        }

        /// <summary>Gives the DD the image's variables (with their commands) and commands.</summary>
        private static void AddOfflineImage(YddsHDd dd, TypeConfiguration type)
        {
            var image = OfflineImage(type);
            foreach (var v in image == null ? new XmlVariable[0] : image.VariableList)
            {
                dd.AddItem(v.id, v.sym_name, (uint)ItemType.VARIABLE, YddsHMemory.Struct(new __MIDL___MIDL_itf_yddsH_0001_0064_0013
                {
                    id = v.id, sym_name = YddsHMemory.String(v.sym_name), label = YddsHMemory.String(v.label.value), help = YddsHMemory.String(v.help.value),
                    validity = v.validity.value, handling = (uint)v.handling.value, type = v.type_size.type, size = v.type_size.size,
                    unit = YddsHMemory.String(v.misc.unit.value), display = YddsHMemory.String(v.display.value ?? ""), edit = YddsHMemory.String(v.edit.value ?? ""),
                    scale = v.misc.scale.value, enums = YddsHMemory.List<YDDSH_ENUM_VALUE>(),
                }));
                dd.CommandsOfVariable[v.id] = YddsHMemory.Struct(new __MIDL___MIDL_itf_yddsH_0001_0064_0055
                {
                    id = v.id,
                    commands = YddsHMemory.List((v.use_command ?? new COMMAND[0]).Select(c => new __MIDL___MIDL_itf_yddsH_0001_0064_0053
                    {
                        command = c.command, transaction = c.transaction, type = (uint)c.type, indexes = YddsHMemory.List<__MIDL___MIDL_itf_yddsH_0001_0064_0051>(),
                    }).ToArray()),
                });
            }
            foreach (var c in image == null ? new XmlCommand[0] : image.CommandList)
            {
                dd.AddItem(c.id, c.sym_name, (uint)ItemType.COMMAND, CommandOf(c.id, c.command, c.c_type, c.transactions.Select(t => new __MIDL___MIDL_itf_yddsH_0001_0064_0058
                {
                    transaction = t.transaction, indexes = YddsHMemory.List<__MIDL___MIDL_itf_yddsH_0001_0064_0051>(),
                    requests = YddsHMemory.List(t.requests.Select(p => Packet(p.type, p.var_id, p.iconst)).ToArray()),
                    replies = YddsHMemory.List(t.replies.Select(p => Packet(p.type, p.var_id, p.iconst)).ToArray()),
                }).ToList()));
            }
            AddMenus(dd, image);
        }
    }
}
