using System;
using System.Linq;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Dtm.EJX910.ErrorLogView.BL.HART.Command;
using Xunit;
using DrsService = Welbetor.IA.DRS.Service.Datatypes.Parameter;

namespace Welbetor.Tests
{
    /// <summary>
    /// HART command frames of the service and error-log functions. Command 238 reads device
    /// memory: the request is a 3-byte address (most significant first), the length and four
    /// padding bytes; the reply is the response code, the device status, the echoed address and
    /// length, then the data (most significant byte first). Command 208 reads one error-log
    /// record by its number.
    /// </summary>
    public class HartCommandFrameTests
    {
        private static byte[] Bytes(DataValue value)
        {
            return Assert.IsType<BinaryByteArrayValue>(value).Value;
        }

        // ---- 046 ----

        [Fact]
        public void Command238AsksForTheAddressAndLengthAndReturnsTheFieldInHostOrder()
        {
            // "A-16" of the DRS service table: two bytes from offset 0 of the 4-byte block at 0x200264.
            var command = new DrsService.Hart238ReadCommand(0x200264, 4, 0, 2);

            Assert.Equal(new byte[] { 0x20, 0x02, 0x64, 4, 0, 0, 0, 0 }, Bytes(command.GetSendData()));

            var reply = new BinaryByteArrayValue(new byte[] { 0, 0x40, 0x20, 0x02, 0x64, 4, 0x12, 0x34, 0x56, 0x78 });
            Assert.Equal(new byte[] { 0x34, 0x12 }, Bytes(command.ParseResponseData(reply)));
        }

        [Theory]
        [InlineData(new byte[] { 5, 0, 0x20, 0x02, 0x64, 4, 1, 2, 3, 4 })]   // response code not 0
        [InlineData(new byte[] { 0, 0, 0x20, 0x02, 0x65, 4, 1, 2, 3, 4 })]   // another address echoed
        [InlineData(new byte[] { 0, 0, 0x20, 0x02, 0x64, 2, 1, 2, 3, 4 })]   // another length echoed
        [InlineData(new byte[] { 0, 0, 0x20 })]                               // cut short
        public void Command238RejectsAReplyThatIsNotTheEchoOfItsRequest(byte[] reply)
        {
            var command = new DrsService.Hart238ReadCommand(0x200264, 4);

            Assert.Null(command.ParseResponseData(new BinaryByteArrayValue(reply)));
            Assert.Null(command.ParseResponseData(new FloatValue(1f)));
        }

        [Fact]
        public void Command232GivesTheFieldOnlyForAReplyWithoutAnErrorCode()
        {
            // Command 232's reply is the response code, one more byte, then the data.
            var command = new DrsService.Hart232ReadCommand(0, 2);

            Assert.Equal(new byte[] { 1, 2 }, Bytes(command.ParseResponseData(new BinaryByteArrayValue(new byte[] { 0, 0x40, 1, 2, 3 }))));
            Assert.Null(command.ParseResponseData(new BinaryByteArrayValue(new byte[] { 5, 0x40, 1, 2, 3 })));
        }

        // ---- 185 ----

        [Fact]
        public void Command208SendsTheRecordNumberAndKeepsAReplyWithData()
        {
            var command = new Hart208ReadCommand("ExecCommand208", 3, 20);
            var reply = new BinaryByteArrayValue(new byte[] { 0, 0, 3, 0x41, 0x42 });

            Assert.Equal(new byte[] { 3 }, Bytes(command.GetSendData()));
            Assert.Equal(reply.Value, Bytes(command.ParseResponseData(reply)));
        }

        [Fact]
        public void Command208DropsAReplyWithoutDataOrOfAnotherType()
        {
            var command = new Hart208ReadCommand("ExecCommand208", 3, 20);

            Assert.Null(command.ParseResponseData(new BinaryByteArrayValue(new byte[] { 0, 0 })));
            Assert.Null(command.ParseResponseData(new StringValue("abc")));
            Assert.Null(command.ParseResponseData(null));
        }
    }
}
