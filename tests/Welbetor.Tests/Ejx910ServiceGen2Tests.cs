/*
 * Drives the second-generation EJX910 service function through its message handler. It uses an
 * adaptor that reports itself online, whose HART device answers each command with a canned reply
 * keyed by command name. The constructor loads the replies before Initialize. Read sends a read
 * request that makes the function query the device, and Values then fetches the decoded values by
 * parameter ID. Switching the adaptor's OnlineState shows that reads are refused offline.
 */
using System.Collections.Generic;
using System.Linq;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Dtm.AdvanceFunction.Interface;
using Welbetor.IA.Dtm.EJX910.Service.BL.Hart;
using Welbetor.IA.EJX910.Service.Datatypes.UIDataAccessMessages;
using Xunit;

namespace Welbetor.Tests
{
    /// <summary>
    /// Part 017: the second-generation EJX910 service function reads its parameter list from an
    /// online device with HART commands (178 for the style number at data byte 21, 177 for the
    /// serial number in packed ASCII, 198 with a table code for the flow coefficients); every
    /// reply starts with the response code and the device status before the data.
    /// </summary>
    public class Ejx910ServiceGen2Tests
    {
        /// <summary>
        /// The adaptor acts as its own online-state source, and OnlineState starts as Online. The
        /// change event drops every subscription, so a state change is seen only by reading
        /// OnlineState.
        /// </summary>
        private sealed class OnlineAdaptor : DataAccessAdaptor<HartCommandDevice>, IDtmOnlineState2
        {
            public Welbetor.IA.Dtm.AdvanceFunction.DataTypes.DtmOnlineState OnlineState { get; set; } = Welbetor.IA.Dtm.AdvanceFunction.DataTypes.DtmOnlineState.Online;
            public override IDtmOnlineState DtmOnlineState => this;
            public event Welbetor.IA.Dtm.AdvanceFunction.DtmOnlineStateChanged OnDtmOnlineStateChanged { add { } remove { } }
        }

        private readonly OnlineAdaptor adaptor = new OnlineAdaptor();
        private readonly Service2DtmFunctionGen2 function = new Service2DtmFunctionGen2();

        public Ejx910ServiceGen2Tests()
        {
            // The reply is two status bytes plus 25 data bytes. The style number fills data bytes
            // 21 to 24, the last four of the reply.
            var cmd178 = new byte[2 + 25];
            new byte[] { 0x00, 0x01, 0xE2, 0x40 }.CopyTo(cmd178, 2 + 21);   // style number 123456
            adaptor.Device.Replies["ExecCommand178"] = cmd178;
            // "ABCD" four times, packed six bits a character.
            adaptor.Device.Replies["ExecCommand177"] = new byte[] { 0, 0 }
                .Concat(Enumerable.Repeat(new byte[] { 0x04, 0x20, 0xC4 }, 4).SelectMany(b => b)).ToArray();
            // After the two status bytes come the byte 18 and four zero bytes. The last four
            // bytes, 0x3F800000 (1.0 as a big-endian IEEE single), are what Flow_Coefficient_20
            // returns.
            adaptor.Device.Replies["ExecCommand198"] = new byte[] { 0, 0, 18, 0, 0, 0, 0, 0x3F, 0x80, 0x00, 0x00 };
            function.Initialize(adaptor);
        }

        private ReadParameterResponseMessage Read(params string[] names)
        {
            // IsType fails the test if the handler answers with any other message type.
            return Assert.IsType<ReadParameterResponseMessage>(
                function.HandlerManager.ProcessMessage(new ReadParameterRequestMessage { Parameters = names.ToList() }));
        }

        private Dictionary<string, DataValue> Values(params string[] names)
        {
            var response = Assert.IsType<GetParameterValueResponseMessage>(
                function.HandlerManager.ProcessMessage(new GetParameterValueRequestMessage { Parameters = names.ToList() }));
            Assert.True(response.IsSucceed);
            return response.Values.ToDictionary(v => v.Parameter.ID, v => v.Value);
        }

        // ---- 017 ----

        [Fact]
        public void TheGen2ParametersAreReadFromTheirCommandReplies()
        {
            Assert.True(Read("Style_No", "Serial_No", "Flow_Coefficient_20").IsSucceed);

            // Style_No keeps its raw bytes. Serial_No is unpacked into 16 characters from 12
            // bytes, since 96 bits at six bits a character gives 16.
            var values = Values("Style_No", "Serial_No", "Flow_Coefficient_20");
            Assert.Equal(new byte[] { 0x00, 0x01, 0xE2, 0x40 }, Assert.IsType<BinaryByteArrayValue>(values["Style_No"]).Value);
            Assert.Equal("ABCDABCDABCDABCD", Assert.IsType<StringValue>(values["Serial_No"]).Value);
            Assert.Equal(new byte[] { 0x3F, 0x80, 0x00, 0x00 }, Assert.IsType<BinaryByteArrayValue>(values["Flow_Coefficient_20"]).Value);
        }

        [Fact]
        public void ANameOutsideTheGen2ListOrAnOfflineDeviceIsAFailedRead()
        {
            Assert.False(Read("Not_A_Parameter").IsSucceed);

            adaptor.OnlineState = Welbetor.IA.Dtm.AdvanceFunction.DataTypes.DtmOnlineState.Offline;
            Assert.False(Read("Style_No").IsSucceed);
            // Sent is checked after both failed reads, so it shows that neither the unknown name
            // nor the offline read sent a command.
            Assert.Empty(adaptor.Device.Sent);
        }
    }
}
