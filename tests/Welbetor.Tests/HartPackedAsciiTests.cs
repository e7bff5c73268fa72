using System;
using Fdt;
using Fdt.Communication.Hart;
using Fdt.Dtm.CommonComponent.Infrastructure;
using System.Text;
using Welbetor.Dds.Hart;
using Xunit;
using YDDSHLib;
using ValueType = Welbetor.Dds.Hart.ValueType;

namespace Welbetor.Tests
{
    /// <summary>
    /// Part 012 (HartManagedManager.Values): a PACKED_ASCII variable is held by the engine as its
    /// text and travels packed. The DD holds the tag (6 bytes on the wire, 8 characters), the
    /// descriptor (12 bytes) and the date of HART command 13 (read) and 18 (write); the field
    /// device stand-in packs and unpacks them as a HART device does.
    /// </summary>
    public class HartPackedAsciiTests
    {
        private const uint TagId = 1003, DescriptorId = 1004, DateId = 1005, ResponseCodeId = 0x4010, DeviceStatusId = 0x4011;

        private static int Variable(uint id, string sym, ValueType type, uint size)
        {
            return YddsHMemory.Struct(new __MIDL___MIDL_itf_yddsH_0001_0064_0013
            {
                id = id, sym_name = YddsHMemory.String(sym), label = YddsHMemory.String(sym), help = YddsHMemory.String(sym),
                type = (uint)type, size = size, unit = YddsHMemory.String(null), enums = YddsHMemory.List<YDDSH_ENUM_VALUE>(),
            });
        }

        private static __MIDL___MIDL_itf_yddsH_0001_0064_0056[] Vars(params uint[] ids)
        {
            return Array.ConvertAll(ids, id => new __MIDL___MIDL_itf_yddsH_0001_0064_0056 { type = (uint)CommandDataType.Reference, var_id = id });
        }

        private static int Command(uint number, CommandType type, __MIDL___MIDL_itf_yddsH_0001_0064_0056[] requests)
        {
            return YddsHMemory.Struct(new __MIDL___MIDL_itf_yddsH_0001_0064_0060
            {
                id = 0x5000 + number, command = number, c_type = (uint)type,
                transactions = YddsHMemory.List(new __MIDL___MIDL_itf_yddsH_0001_0064_0058
                {
                    indexes = YddsHMemory.List<__MIDL___MIDL_itf_yddsH_0001_0064_0051>(),
                    requests = YddsHMemory.List(requests),
                    replies = YddsHMemory.List(Vars(ResponseCodeId, DeviceStatusId, TagId, DescriptorId, DateId)),
                }),
            });
        }

        private static HartManagedManager Connect(FieldDevice.Device device)
        {
            var dd = new YddsHDd();
            dd.AddItem(TagId, "tag", (uint)ItemType.VARIABLE, Variable(TagId, "tag", ValueType.PACKED_ASCII, 6));
            dd.AddItem(DescriptorId, "descriptor", (uint)ItemType.VARIABLE, Variable(DescriptorId, "descriptor", ValueType.PACKED_ASCII, 12));
            dd.AddItem(DateId, "date", (uint)ItemType.VARIABLE, Variable(DateId, "date", ValueType.DATE, 3));
            dd.AddItem(ResponseCodeId, "response_code", (uint)ItemType.VARIABLE, Variable(ResponseCodeId, "response_code", ValueType.ENUMERATED, 1));
            dd.AddItem(DeviceStatusId, "device_status", (uint)ItemType.VARIABLE, Variable(DeviceStatusId, "device_status", ValueType.BIT_ENUMERATED, 1));
            dd.AddItem(0x5013, "read_tag_descriptor_date", (uint)ItemType.COMMAND, Command(13, CommandType.Read, Vars()));
            dd.AddItem(0x5018, "write_tag_descriptor_date", (uint)ItemType.COMMAND, Command(18, CommandType.Write, Vars(TagId, DescriptorId, DateId)));
            dd.CommandsOfVariable[TagId] = YddsHMemory.Struct(new __MIDL___MIDL_itf_yddsH_0001_0064_0055
            {
                id = TagId,
                commands = YddsHMemory.List(
                    new __MIDL___MIDL_itf_yddsH_0001_0064_0053 { command = 13, type = (uint)CommandType.Read },
                    new __MIDL___MIDL_itf_yddsH_0001_0064_0053 { command = 18, type = (uint)CommandType.Write }),
            });
            string path = "/dd/" + Guid.NewGuid().ToString("N") + "/0018.fm8";
            YddsH.DdFiles[path] = dd;

            var channel = new ParentCommunicationChannel(device).Communication;
            var connect = channel.EndConnect(channel.BeginConnect(new HartConnectRequest(Guid.Empty, Guid.NewGuid(), null), null, null, null, null));
            var manager = new HartManagedManager();
            manager.Init(path, HostThredingModel.iamSTA);
            manager.CallBackDefine.hartCommunication = (int command, short sendSize, ref byte[] send, ref short size, ref byte[] reply, uint errorCode) =>
            {
                var request = new HartTransactionRequest((byte)command) { CommunicationData = send };
                var response = (HartTransactionResponse)channel.EndCommunicationRequest(channel.BeginCommunicationRequest(new FdtList<Fdt.Communication.TransactionRequest>(request), connect.CommunicationReference, null, null, null))[0];
                reply = new byte[response.CommunicationData.Length + 2];
                reply[0] = response.Status.CommandStatus ?? 0;
                reply[1] = response.Status.DeviceStatus;
                Array.Copy(response.CommunicationData, 0, reply, 2, response.CommunicationData.Length);
                size = (short)reply.Length;
                return 0;
            };
            manager.CreateDevice("");
            return manager;
        }

        [Fact]
        public void TheTagIsReadAsTheDevicesTextAndAWrittenTagReachesTheDevicePacked()
        {
            var device = new FieldDevice.Device { Tag = "PT-101", Descriptor = "INLET PRESSURE" };
            var manager = Connect(device);
            int errorCode;
            byte[] value;
            manager.GetItemValue("tag", out errorCode, out value);
            Assert.Equal(0, errorCode);
            Assert.Equal("PT-101  ", Encoding.ASCII.GetString(value));

            manager.SetItemValue(new[] { new Request("tag", Encoding.ASCII.GetBytes("ft-202")) });
            Assert.Equal(0u, manager.ReturnCode);
            Assert.Equal("FT-202  ", device.Tag);                       // upper case, padded to 8 characters
            Assert.Equal("INLET PRESSURE  ", device.Descriptor);       // the held descriptor goes back packed too

            manager.ClearStoredList();
            manager.GetItemValue("tag", out errorCode, out value);
            Assert.Equal("FT-202  ", Encoding.ASCII.GetString(value));
        }
    }
}
