/*
 * Builds a DD with tag, descriptor, date, response code, device status and final assembly number
 * variables, plus command items 13/18 and 16/19, and checks that values set and read through
 * HartManagedManager reach a FieldDevice.Device as HART transactions. Connect opens a connection
 * on a ParentCommunicationChannel, then installs a hartCommunication callback that sends each
 * command over it and rebuilds the reply as response code, device status and data. Only then does
 * it call CreateDevice. Between a write and a read, the tests call ClearStoredList so the value
 * must come from the device again. Values handed to the engine are little-endian, as Machine
 * builds them.
 */
using System;
using System.Linq;
using System.Text;
using Fdt;
using Fdt.Communication.Hart;
using Fdt.Dtm.CommonComponent.Infrastructure;
using Welbetor.Dds.Hart;
using Xunit;
using YDDSHLib;
using ValueType = Welbetor.Dds.Hart.ValueType;

namespace Welbetor.Tests
{
    /// <summary>
    /// Part 012 (HartManagedManager.Values): a device value written through the DD engine goes to
    /// the device with the variable's write command and is read back with its read command once
    /// the engine's stored values are cleared. The DD holds the final assembly number (3-byte
    /// unsigned) with HART command 16 (read) and 19 (write); the replies carry the response code
    /// and the field device status first, as in a HART DD. Commands reach the field device
    /// stand-in through the HART channel, wrapped as the DTM's communication controller does:
    /// the reply handed to the engine is [response code, device status, data...].
    /// </summary>
    public class HartValueTransferTests
    {
        /// <summary>
        /// ResponseCodeId and DeviceStatusId head every reply built by Command, matching the two
        /// bytes the callback puts in front of the data.
        /// </summary>
        private const uint TagId = 1003, DescriptorId = 1004, DateId = 1005, ResponseCodeId = 0x4010, DeviceStatusId = 0x4011, FanId = 0x4020, ReadCmdId = 0x5016, WriteCmdId = 0x5019;

        /// <summary>
        /// Label and help are both the symbol name; there is no unit and the enumeration list is
        /// empty.
        /// </summary>
        private static int Variable(uint id, string sym, ValueType type, uint size)
        {
            return YddsHMemory.Struct(new __MIDL___MIDL_itf_yddsH_0001_0064_0013
            {
                id = id,
                sym_name = YddsHMemory.String(sym),
                label = YddsHMemory.String(sym),
                help = YddsHMemory.String(sym),
                type = (uint)type,
                size = size,
                unit = YddsHMemory.String(null),
                enums = YddsHMemory.List<YDDSH_ENUM_VALUE>(),
            });
        }

        /// <summary>
        /// A request or reply entry that refers to a variable by id, rather than holding a
        /// constant.
        /// </summary>
        private static __MIDL___MIDL_itf_yddsH_0001_0064_0056 Var(uint id)
        {
            return new __MIDL___MIDL_itf_yddsH_0001_0064_0056 { type = (uint)CommandDataType.Reference, var_id = id };
        }

        /// <summary>
        /// One transaction, number 0, with no indexes. Every reply begins with response_code and
        /// device_status, then the data variables in the order given. For example, command 16's
        /// reply is response_code, device_status, final_assembly_number.
        /// </summary>
        private static int Command(uint id, uint number, CommandType type, __MIDL___MIDL_itf_yddsH_0001_0064_0056[] requests, params uint[] data)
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
                    replies = YddsHMemory.List(new[] { Var(ResponseCodeId), Var(DeviceStatusId) }.Concat(data.Select(Var)).ToArray()),
                }),
            });
        }

        private static string NewDd()
        {
            var dd = new YddsHDd();
            dd.AddItem(TagId, "tag", (uint)ItemType.VARIABLE, Variable(TagId, "tag", ValueType.PACKED_ASCII, 6));
            dd.AddItem(DescriptorId, "descriptor", (uint)ItemType.VARIABLE, Variable(DescriptorId, "descriptor", ValueType.PACKED_ASCII, 12));
            dd.AddItem(DateId, "date", (uint)ItemType.VARIABLE, Variable(DateId, "date", ValueType.DATE, 3));
            dd.AddItem(ResponseCodeId, "response_code", (uint)ItemType.VARIABLE, Variable(ResponseCodeId, "response_code", ValueType.ENUMERATED, 1));
            dd.AddItem(DeviceStatusId, "device_status", (uint)ItemType.VARIABLE, Variable(DeviceStatusId, "device_status", ValueType.BIT_ENUMERATED, 1));
            // A 3-byte unsigned variable, so Machine gives it 3 bytes, low byte first.
            dd.AddItem(FanId, "final_assembly_number", (uint)ItemType.VARIABLE, Variable(FanId, "final_assembly_number", ValueType.UNSIGNED, 3));
            dd.AddItem(ReadCmdId, "read_final_assembly_number", (uint)ItemType.COMMAND,
                Command(ReadCmdId, 16, CommandType.Read, new __MIDL___MIDL_itf_yddsH_0001_0064_0056[0], FanId));
            dd.AddItem(WriteCmdId, "write_final_assembly_number", (uint)ItemType.COMMAND,
                Command(WriteCmdId, 19, CommandType.Write, new[] { Var(FanId) }, FanId));
            dd.AddItem(0x5013, "read_tag_descriptor_date", (uint)ItemType.COMMAND,
                Command(0x5013, 13, CommandType.Read, new __MIDL___MIDL_itf_yddsH_0001_0064_0056[0], TagId, DescriptorId, DateId));
            dd.AddItem(0x5018, "write_tag_descriptor_date", (uint)ItemType.COMMAND,
                Command(0x5018, 18, CommandType.Write, new[] { Var(TagId), Var(DescriptorId), Var(DateId) }, TagId, DescriptorId, DateId));
            // Maps each variable to its read and write command numbers; the engine picks the
            // command from here.
            dd.CommandsOfVariable[TagId] = YddsHMemory.Struct(new __MIDL___MIDL_itf_yddsH_0001_0064_0055
            {
                id = TagId,
                commands = YddsHMemory.List(
                    new __MIDL___MIDL_itf_yddsH_0001_0064_0053 { command = 13, type = (uint)CommandType.Read },
                    new __MIDL___MIDL_itf_yddsH_0001_0064_0053 { command = 18, type = (uint)CommandType.Write }),
            });
            dd.CommandsOfVariable[FanId] = YddsHMemory.Struct(new __MIDL___MIDL_itf_yddsH_0001_0064_0055
            {
                id = FanId,
                commands = YddsHMemory.List(
                    new __MIDL___MIDL_itf_yddsH_0001_0064_0053 { command = 16, type = (uint)CommandType.Read },
                    new __MIDL___MIDL_itf_yddsH_0001_0064_0053 { command = 19, type = (uint)CommandType.Write }),
            });
            // A unique path, so each Connect or Init opens its own DD entry.
            string path = "/dd/" + Guid.NewGuid().ToString("N") + "/0016.fm8";
            YddsH.DdFiles[path] = dd;
            return path;
        }

        /// <summary>The engine on the DD with its HART communication going through the channel to the device.</summary>
        private static HartManagedManager Connect(FieldDevice.Device device)
        {
            var channel = new ParentCommunicationChannel(device).Communication;
            // EndConnect waits on the BeginConnect result. Its CommunicationReference is needed
            // for every later request on this connection.
            var connect = channel.EndConnect(channel.BeginConnect(new HartConnectRequest(Guid.Empty, Guid.NewGuid(), null), null, null, null, null));

            var manager = new HartManagedManager();
            manager.Init(NewDd(), HostThredingModel.iamSTA);
            // Sends the command number and data as one HartTransactionRequest and waits for the
            // single response. It rebuilds the reply as [response code, device status, data...],
            // with the full length returned in size and 0 as the result.
            manager.CallBackDefine.hartCommunication = (int command, short sendSize, ref byte[] send, ref short size, ref byte[] reply, uint errorCode) =>
            {
                var request = new HartTransactionRequest((byte)command) { CommunicationData = send };
                var responses = channel.EndCommunicationRequest(channel.BeginCommunicationRequest(new FdtList<Fdt.Communication.TransactionRequest>(request), connect.CommunicationReference, null, null, null));
                var response = (HartTransactionResponse)responses[0];
                reply = new byte[response.CommunicationData.Length + 2];
                // A missing command status is reported as response code 0.
                reply[0] = response.Status.CommandStatus ?? 0;
                reply[1] = response.Status.DeviceStatus;
                Array.Copy(response.CommunicationData, 0, reply, 2, response.CommunicationData.Length);
                size = (short)reply.Length;
                return 0;
            };
            // The callback has to be in place before CreateDevice, so the device is created with
            // communication available.
            manager.CreateDevice("");
            Assert.Equal(0u, manager.ReturnCode);
            return manager;
        }

        /// <summary>
        /// Little-endian: 0x123456 becomes {0x56, 0x34, 0x12}, while the device stores the number
        /// it received in big-endian order.
        /// </summary>
        private static byte[] Machine(uint value)
        {
            return new[] { (byte)value, (byte)(value >> 8), (byte)(value >> 16) };
        }

        [Fact]
        public void ACommandOfTheDdComesWithTheCommandItemType()
        {
            var manager = new HartManagedManager();
            // Init alone is enough for item lookups; no device or callback is needed.
            manager.Init(NewDd(), HostThredingModel.iamSTA);

            IItemBaseInformation item;
            manager.GetItemBaseInformation(ReadCmdId, out item);

            Assert.IsAssignableFrom<ICommand>(item);
            Assert.Equal(ItemType.COMMAND, item.type);
        }

        [Fact]
        public void AWrittenValueReachesTheDeviceAndIsReadBackFromIt()
        {
            // The starting value 0x000102 differs from the written one, so a write that never
            // arrives shows.
            var device = new FieldDevice.Device { FinalAssemblyNumber = 0x000102 };
            var manager = Connect(device);

            manager.SetItemValue(new[] { new Request("final_assembly_number", Machine(0x123456)) });
            Assert.Equal(0u, manager.ReturnCode);
            Assert.Equal(0x123456u, device.FinalAssemblyNumber);   // big-endian on the wire

            // Clears the engine's stored values, so the read has to send command 16 and cannot
            // return the value just written.
            manager.ClearStoredList();
            int errorCode;
            byte[] value;
            manager.GetItemValue("final_assembly_number", out errorCode, out value);

            Assert.Equal(0, errorCode);
            Assert.Equal(Machine(0x123456), value);
        }

        [Fact]
        public void AWriteToAWriteProtectedDeviceIsAnsweredWithResponseCode7AndChangesNothing()
        {
            var device = new FieldDevice.Device { FinalAssemblyNumber = 0x000102, WriteProtected = true };
            var manager = Connect(device);

            manager.SetItemValue(new[] { new Request("final_assembly_number", Machine(0x123456)) });

            // The device refuses the write with response code 7, which ResponseCode reports.
            Assert.Equal(7, (int)manager.ResponseCode);
            Assert.Equal(0x000102u, device.FinalAssemblyNumber);

            manager.ClearStoredList();
            int errorCode;
            byte[] value;
            manager.GetItemValue("final_assembly_number", out errorCode, out value);
            // The read-back is the unchanged 0x000102, that is, {0x02, 0x01, 0x00}.
            Assert.Equal(Machine(0x000102), value);
        }

        [Fact]
        public void AValueWithoutADeviceToAnswerIsNotRead()
        {
            // No hartCommunication callback is set, so a read has nothing to send through.
            var manager = new HartManagedManager();
            manager.Init(NewDd(), HostThredingModel.iamSTA);
            manager.CreateDevice("");

            int errorCode;
            byte[] value;
            manager.GetItemValue("final_assembly_number", out errorCode, out value);

            Assert.NotEqual(0, errorCode);
            // A failed read gives a non-zero error code and no value.
            Assert.Null(value);
        }

        /// <summary>
        /// A PACKED_ASCII variable is held by the engine as its text and travels packed (the tag: 6 bytes on the wire,
        /// 8 characters; commands 13 and 18 carry it with the descriptor and the date).
        /// </summary>
        [Fact]
        public void TheTagIsReadAsTheDevicesTextAndAWrittenTagReachesTheDevicePacked()
        {
            var device = new FieldDevice.Device { Tag = "PT-101", Descriptor = "INLET PRESSURE" };
            var manager = Connect(device);
            int errorCode;
            byte[] value;
            // The first read of the tag goes through command 13, which also fills in the
            // descriptor and date the engine holds.
            manager.GetItemValue("tag", out errorCode, out value);
            Assert.Equal(0, errorCode);
            // 6 packed bytes unpack to 8 characters, so "PT-101" comes back padded with two
            // spaces.
            Assert.Equal("PT-101  ", Encoding.ASCII.GetString(value));

            manager.SetItemValue(new[] { new Request("tag", Encoding.ASCII.GetBytes("ft-202")) });
            Assert.Equal(0u, manager.ReturnCode);
            // Packing upper-cases the text and pads it to the variable's 8 characters.
            Assert.Equal("FT-202  ", device.Tag);                       // upper case, padded to 8 characters
            // The descriptor is 12 bytes, or 16 characters, so the 14-character text gains two
            // spaces on its way back through command 18.
            Assert.Equal("INLET PRESSURE  ", device.Descriptor);       // the held descriptor goes back packed too

            // Clears the stored values again, so the final read shows the tag the device now
            // holds.
            manager.ClearStoredList();
            manager.GetItemValue("tag", out errorCode, out value);
            Assert.Equal("FT-202  ", Encoding.ASCII.GetString(value));
        }
    }
}
