// Stand-in for the frame's side of the device: the field device stand-in set up as the device of the device type the
// frame starts (its HART identity and process values), and the small HART DD of that device type that the DD engine
// stand-in serves (YddsH.DdFiles under the path the DTM opens): the tag, the response code and device status that
// every reply carries, the final assembly number with its read (16) and write (19) commands, a self test method, and
// the universal variables that the advanced functions read by name: device_type, transmitter_revision and device_id
// from command 0 and tag from command 13 (HART 7 layout; the reply bytes this DD names no variable for are skipped
// as one-byte constants; its date is the offline image's variable date), and transducer_serial_number of command 14,
// which the device refuses. AddParameters gives it the numbered parameters of the advanced-function jobs (commands
// 150/151), SetEnums the enumeration of one.
using System;
using System.Collections.Generic;
using System.Linq;
using Fdt.Dtm.CommonComponent.Contract.Configuration;
using Welbetor.Dds.Hart;
using YDDSHLib;
using ValueType = Welbetor.Dds.Hart.ValueType;

namespace FdtFrame
{
    public static partial class DemoDevice
    {
        public const uint TagId = 0x4004, ResponseCodeId = 0x4010, DeviceStatusId = 0x4011, FanId = 0x4020, ReadCmdId = 0x5016, WriteCmdId = 0x5019, SelfTestId = 0x6001;
        /// <summary>The command pair of the numbered parameters that AddParameters gives the DD.</summary>
        public const int ParameterReadCommand = 150, ParameterWriteCommand = 151;
        public const uint DeviceTypeId = 0x4001, TransmitterRevisionId = 0x4002, DeviceIdId = 0x4003, IdentityCmdId = 0x5000, TagCmdId = 0x5013;
        /// <summary>The transducer serial number, read with command 14, which the field device does not implement (it answers 64).</summary>
        public const uint TransducerSerialId = 0x4005, TransducerCmdId = 0x5014;
        /// <summary>The date of command 13 (day, month, year - 1900), a variable of the offline image.</summary>
        public const uint DateId = 20019;

        /// <summary>The device of the type: its HART identity from the type configuration, a PV of 12.5 kPa.</summary>
        public static FieldDevice.Device Create(TypeConfiguration type)
        {
            var item = new DeviceDtm.Dtm.Configuration.DtmConfigurationList();
            string devId;
            IdentityInfo identity;
            item.GetIdentityInfo(type.Identity.Id, out devId, out identity);
            var device = new FieldDevice.Device
            {
                ManufacturerId = Convert.ToUInt16(Vendor(type.Identity.Id), 16),
                DeviceType = Convert.ToUInt16(devId, 16),
                DeviceRevision = Convert.ToByte(type.Identity.Version, 16),
                DeviceId = 0x000123,
                Tag = "PT-101",
                FinalAssemblyNumber = 0x000102,
            };
            device.PV.Unit = 12;   // kPa
            device.PV.Value = 12.5f;
            device.SV.Unit = 32;   // degC
            device.SV.Value = 21.0f;
            UseOfflineImage(device, type);
            return device;
        }

        private static string Vendor(Guid typeId)
        {
            DeviceDtm.Dtm.Configuration.DtmConfigurationItem configurationItem;
            new DeviceDtm.Dtm.Configuration.DtmConfigurationList().GetItem(typeId, out configurationItem);
            return configurationItem.VendorId;
        }

        /// <summary>The folder the DTM's DD engine opens: Program Files\Welbetor\DTM\DTMev\EV\HART.</summary>
        public static string DdPath
        {
            get { return Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles) + @"\Welbetor\DTM\DTMev\EV\HART"; }
        }

        public static void LoadDd(TypeConfiguration type)
        {
            var dd = new YddsHDd();
            dd.AddItem(TagId, "tag", (uint)ItemType.VARIABLE, Variable(TagId, "tag", "Tag", ValueType.PACKED_ASCII, 6));
            dd.AddItem(ResponseCodeId, "response_code", (uint)ItemType.VARIABLE, Variable(ResponseCodeId, "response_code", "Response code", ValueType.ENUMERATED, 1));
            dd.AddItem(DeviceStatusId, "device_status", (uint)ItemType.VARIABLE, Variable(DeviceStatusId, "device_status", "Device status", ValueType.BIT_ENUMERATED, 1));
            dd.AddItem(FanId, "final_assembly_number", (uint)ItemType.VARIABLE, Variable(FanId, "final_assembly_number", "Final assembly number", ValueType.UNSIGNED, 3));
            dd.AddItem(DeviceTypeId, "device_type", (uint)ItemType.VARIABLE, Variable(DeviceTypeId, "device_type", "Device type", ValueType.ENUMERATED, 2));
            dd.AddItem(TransmitterRevisionId, "transmitter_revision", (uint)ItemType.VARIABLE, Variable(TransmitterRevisionId, "transmitter_revision", "Field device revision", ValueType.UNSIGNED, 1));
            dd.AddItem(DeviceIdId, "device_id", (uint)ItemType.VARIABLE, Variable(DeviceIdId, "device_id", "Device ID", ValueType.UNSIGNED, 3));
            dd.AddItem(TransducerSerialId, "transducer_serial_number", (uint)ItemType.VARIABLE, Variable(TransducerSerialId, "transducer_serial_number", "Transducer serial number", ValueType.UNSIGNED, 3));
            dd.AddItem(TransducerCmdId, "read_transducer_information", (uint)ItemType.COMMAND, Command(TransducerCmdId, 14, CommandType.Read, new __MIDL___MIDL_itf_yddsH_0001_0064_0056[0], Var(TransducerSerialId)));
            dd.AddItem(ReadCmdId, "read_final_assembly_number", (uint)ItemType.COMMAND, Command(ReadCmdId, 16, CommandType.Read, new __MIDL___MIDL_itf_yddsH_0001_0064_0056[0], Var(FanId)));
            dd.AddItem(WriteCmdId, "write_final_assembly_number", (uint)ItemType.COMMAND, Command(WriteCmdId, 19, CommandType.Write, new[] { Var(FanId) }, Var(FanId)));
            // command 0: 254, device type, preambles, universal revision, device revision, software revision,
            // hardware revision/signaling, flags, device id (the rest of the reply is not named here)
            dd.AddItem(IdentityCmdId, "read_unique_identifier", (uint)ItemType.COMMAND, Command(IdentityCmdId, 0, CommandType.Read, new __MIDL___MIDL_itf_yddsH_0001_0064_0056[0],
                Const(254), Var(DeviceTypeId), Const(0), Const(0), Var(TransmitterRevisionId), Const(0), Const(0), Const(0), Var(DeviceIdId)));
            dd.AddItem(TagCmdId, "read_tag_descriptor_date", (uint)ItemType.COMMAND, Command(TagCmdId, 13, CommandType.Read, new __MIDL___MIDL_itf_yddsH_0001_0064_0056[0],
                new[] { Var(TagId) }.Concat(Enumerable.Repeat(Const(0), 12)).Concat(new[] { Var(DateId) }).ToArray()));
            foreach (var id in new[] { DeviceTypeId, TransmitterRevisionId, DeviceIdId, TagId, TransducerSerialId })
            {
                dd.CommandsOfVariable[id] = YddsHMemory.Struct(new __MIDL___MIDL_itf_yddsH_0001_0064_0055
                {
                    id = id,
                    commands = YddsHMemory.List(new __MIDL___MIDL_itf_yddsH_0001_0064_0053 { command = id == TagId ? 13u : id == TransducerSerialId ? 14u : 0u, type = (uint)CommandType.Read }),
                });
            }
            dd.CommandsOfVariable[FanId] = YddsHMemory.Struct(new __MIDL___MIDL_itf_yddsH_0001_0064_0055
            {
                id = FanId,
                commands = YddsHMemory.List(
                    new __MIDL___MIDL_itf_yddsH_0001_0064_0053 { command = 16, type = (uint)CommandType.Read },
                    new __MIDL___MIDL_itf_yddsH_0001_0064_0053 { command = 19, type = (uint)CommandType.Write }),
            });
            dd.AddItem(SelfTestId, "device_self_test", (uint)ItemType.METHOD, YddsHMemory.Struct(new __MIDL___MIDL_itf_yddsH_0001_0064_0046
            {
                id = SelfTestId,
                sym_name = YddsHMemory.String("device_self_test"),
                label = YddsHMemory.String("Self test"),
                help = YddsHMemory.String("Self test"),
            }));
            AddOfflineImage(dd, type);
            YddsH.DdFiles[DdPath] = dd;
        }

        private static int Variable(uint id, string sym, string label, ValueType type, uint size)
        {
            return YddsHMemory.Struct(new __MIDL___MIDL_itf_yddsH_0001_0064_0013
            {
                id = id,
                sym_name = YddsHMemory.String(sym),
                label = YddsHMemory.String(label),
                help = YddsHMemory.String(label),
                validity = 1,
                handling = (uint)Handling.Read,
                type = (uint)type,
                size = size,
                unit = YddsHMemory.String(null),
                display = YddsHMemory.String(""),
                scale = 1,
                enums = YddsHMemory.List<YDDSH_ENUM_VALUE>(),
            });
        }

        private static __MIDL___MIDL_itf_yddsH_0001_0064_0056 Var(uint id)
        {
            return new __MIDL___MIDL_itf_yddsH_0001_0064_0056 { type = (uint)CommandDataType.Reference, var_id = id };
        }

        private static __MIDL___MIDL_itf_yddsH_0001_0064_0056 Const(uint value)
        {
            return new __MIDL___MIDL_itf_yddsH_0001_0064_0056 { type = (uint)CommandDataType.Const, iconst = value };
        }

        /// <summary>A command of one transaction whose reply is the response code, the device status and the given data.</summary>
        private static int Command(uint id, uint number, CommandType type, __MIDL___MIDL_itf_yddsH_0001_0064_0056[] requests, params __MIDL___MIDL_itf_yddsH_0001_0064_0056[] replies)
        {
            return YddsHMemory.Struct(new __MIDL___MIDL_itf_yddsH_0001_0064_0060
            {
                id = id,
                command = number,
                c_type = (uint)type,
                transactions = YddsHMemory.List(new __MIDL___MIDL_itf_yddsH_0001_0064_0058
                {
                    transaction = 0,
                    indexes = YddsHMemory.List<__MIDL___MIDL_itf_yddsH_0001_0064_0051>(),
                    requests = YddsHMemory.List(requests),
                    replies = YddsHMemory.List(new[] { Var(ResponseCodeId), Var(DeviceStatusId) }.Concat(replies).ToArray()),
                }),
            });
        }

        /// <summary>
        /// Gives the frame's HART DD the variables (number 1, 2, ... in order), each read by command 150 and written by
        /// command 151 with its two-byte number, and makes the device pair the two commands (its values start at 0).
        /// Unsigned and integer variables show without decimals as ".0f": the device model prints a written value in its
        /// display format, an integer one through msvcrt.dll swprintf, which crashes under Mono.
        /// </summary>
        public static void AddParameters(Frame frame, params Tuple<string, ValueType, uint>[] variables)
        {
            var dd = YddsH.DdFiles[DdPath];
            var reads = new List<__MIDL___MIDL_itf_yddsH_0001_0064_0058>();
            var writes = new List<__MIDL___MIDL_itf_yddsH_0001_0064_0058>();
            for (uint n = 1; n <= variables.Length; n++)
            {
                uint id = 0x4100 + n;
                var v = variables[n - 1];
                dd.AddItem(id, v.Item1, (uint)ItemType.VARIABLE, YddsHMemory.Struct(new __MIDL___MIDL_itf_yddsH_0001_0064_0013
                {
                    id = id, sym_name = YddsHMemory.String(v.Item1), label = YddsHMemory.String(v.Item1), help = YddsHMemory.String(v.Item1),
                    type = (uint)v.Item2, size = v.Item3, unit = YddsHMemory.String(null), display = YddsHMemory.String(v.Item2 == ValueType.UNSIGNED || v.Item2 == ValueType.INTEGER ? ".0f" : ""), scale = 1,
                    enums = YddsHMemory.List<YDDSH_ENUM_VALUE>(),
                }));
                var number = new[] { Packet(CommandDataType.Const, 0, n >> 8), Packet(CommandDataType.Const, 0, n & 0xFF) };
                var replies = YddsHMemory.List(new[] { Packet(CommandDataType.Reference, ResponseCodeId, 0), Packet(CommandDataType.Reference, DeviceStatusId, 0) }
                    .Concat(number).Concat(new[] { Packet(CommandDataType.Reference, id, 0) }).ToArray());
                reads.Add(new __MIDL___MIDL_itf_yddsH_0001_0064_0058 { transaction = n, indexes = YddsHMemory.List<__MIDL___MIDL_itf_yddsH_0001_0064_0051>(), requests = YddsHMemory.List(number), replies = replies });
                writes.Add(new __MIDL___MIDL_itf_yddsH_0001_0064_0058 { transaction = n, indexes = YddsHMemory.List<__MIDL___MIDL_itf_yddsH_0001_0064_0051>(), requests = YddsHMemory.List(number.Concat(new[] { Packet(CommandDataType.Reference, id, 0) }).ToArray()), replies = replies });
                dd.CommandsOfVariable[id] = YddsHMemory.Struct(new __MIDL___MIDL_itf_yddsH_0001_0064_0055
                {
                    id = id,
                    commands = YddsHMemory.List(
                        new __MIDL___MIDL_itf_yddsH_0001_0064_0053 { command = ParameterReadCommand, transaction = n, type = (uint)CommandType.Read, indexes = YddsHMemory.List<__MIDL___MIDL_itf_yddsH_0001_0064_0051>() },
                        new __MIDL___MIDL_itf_yddsH_0001_0064_0053 { command = ParameterWriteCommand, transaction = n, type = (uint)CommandType.Write, indexes = YddsHMemory.List<__MIDL___MIDL_itf_yddsH_0001_0064_0051>() }),
                });
                SetParameter(frame, (int)n - 1, new byte[v.Item3]);
            }
            dd.AddItem(0x5150, "read_parameter", (uint)ItemType.COMMAND, CommandOf(0x5150, ParameterReadCommand, CommandType.Read, reads));
            dd.AddItem(0x5151, "write_parameter", (uint)ItemType.COMMAND, CommandOf(0x5151, ParameterWriteCommand, CommandType.Write, writes));
            frame.Device.WriteReadPairs[ParameterWriteCommand] = ParameterReadCommand;
        }

        /// <summary>The two-byte number of the parameter of the given index (from 0) that AddParameters gave, as commands 150/151 send it.</summary>
        internal static byte[] Number(int index)
        {
            return new[] { (byte)((index + 1) >> 8), (byte)(index + 1) };
        }

        /// <summary>Sets the value the device holds for the parameter of the given index (from 0) that AddParameters gave.</summary>
        public static void SetParameter(Frame frame, int index, byte[] value)
        {
            frame.Device.SetHartData(ParameterReadCommand, Number(index), Number(index).Concat(value).ToArray());
        }

        /// <summary>The value of the parameter of the given index (from 0) that AddParameters gave, as the device holds it.</summary>
        public static byte[] Parameter(Frame frame, int index)
        {
            byte[] data;
            frame.Device.Hart(ParameterReadCommand, Number(index), out data);
            return data.Skip(2).ToArray();
        }

        /// <summary>Gives a variable of the frame's HART DD its enumeration: the values (codes) and their labels.</summary>
        public static void SetEnums(string symbol, params Tuple<uint, string>[] entries)
        {
            var item = YddsH.DdFiles[DdPath].Items.Values.Single(i => i.SymName == symbol);
            var variable = System.Runtime.InteropServices.Marshal.PtrToStructure<__MIDL___MIDL_itf_yddsH_0001_0064_0013>((IntPtr)item.Flat);
            variable.enums = YddsHMemory.List(entries.Select(e => new YDDSH_ENUM_VALUE { value = e.Item1, desc = YddsHMemory.String(e.Item2), help = YddsHMemory.String(e.Item2) }).ToArray());
            item.Flat = YddsHMemory.Struct(variable);
        }

        private static __MIDL___MIDL_itf_yddsH_0001_0064_0056 Packet(CommandDataType type, uint id, uint value)
        {
            return new __MIDL___MIDL_itf_yddsH_0001_0064_0056 { type = (uint)type, var_id = id, iconst = value };
        }

        private static int CommandOf(uint id, uint number, CommandType type, List<__MIDL___MIDL_itf_yddsH_0001_0064_0058> transactions)
        {
            return YddsHMemory.Struct(new __MIDL___MIDL_itf_yddsH_0001_0064_0060 { id = id, command = number, c_type = (uint)type, transactions = YddsHMemory.List(transactions.ToArray()) });
        }
    }
}
