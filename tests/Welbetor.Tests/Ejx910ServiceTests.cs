/*
 * Checks the EJX910 error record decoder on hand-built ErrRec values, and the factory-mode
 * operations on a FieldDevice.Device installed as the shared connection. The decoder cases fill
 * the alarm words, write point, intervals and runtimes directly, then compare the text that comes
 * back. The operation cases define the STB parameters an operation uses, run Excute, then inspect
 * the bytes left on the device with Stored. The constructor defines STB.TEST_1 because every
 * operation writes to it first.
 */
using System;
using System.Linq;
using QualeNor.Model.Variables;
using QualeNor.Service.EJX910.Model;
using QualeNor.Service.EJX910.Model.Operations;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.EJX910.Service.Datatypes.Parameter;
using Welbetor.IA.EJX910.Service.Datatypes.Parameter.DataAccess;
using Xunit;
using Device = FieldDevice.Device;

namespace Welbetor.Tests
{
    /// <summary>
    /// Part 105, the EJX910 FF service: the error record decoder (word A the upper, word B the
    /// lower 32 bits of a 64-bit alarm code, one line per known bit; history slots found through
    /// the write point; intervals with their sampling and turn-off flags), and the factory-mode
    /// operations on the FF device stand-in through 075's CommInterface: every one first writes
    /// "FM" (0x46 0x4D) to STB.TEST_1. Part 099 shows an 8-byte error record with the decoder.
    /// </summary>
    [Collection("Field device connection")]
    public class Ejx910ServiceTests : IDisposable
    {
        /// <summary>
        /// This is the line for bit 31 of word A, the top bit of the 64-bit code. Each alarm line
        /// starts with two spaces.
        /// </summary>
        private const string CSensor = "  AL.01 C sensor frequency(fc) is out of range";
        private readonly Device device = new Device();

        public Ejx910ServiceTests()
        {
            // TEST_1 starts as two zero bytes, so the tests can see it change to 0x46 0x4D.
            device.Define("STB", "TEST_1", "", new byte[2]);
            CommInterface.SetDevice(device);
        }

        public void Dispose()
        {
            // Detaching keeps the next test in the collection from reaching this device.
            CommInterface.SetDevice(null);
        }

        private byte[] Stored(string parameter, string element = "")
        {
            byte[] value;
            device.Read("STB", parameter, element, out value);
            return value;
        }

        // ---- error record decoder ----

        [Theory]
        [InlineData(0x80000000UL, 0UL, CSensor + "\r\n")]
        [InlineData(0x80000000UL, 0x00100000UL, CSensor + "\r\n  AL.50 P.SPAN trim value is out of range\r\n")]
        [InlineData(0UL, 0UL, "  No Error\r\n")]
        [InlineData(0UL, 0x00000001UL, "")]   // a bit without a message
        public void TheCurrentErrorGivesOneLinePerSetAlarmBit(ulong wordA, ulong wordB, string expected)
        {
            // Starting from "old" shows that decodeRec replaces the text: even the bit with no
            // message leaves it empty.
            string text = "old";

            // Record -1 selects the current error words. Word B 0x00100000 adds the AL.50 line,
            // and no bits at all give the No Error line, with each line ending in CR LF.
            new ErrorRecordDecoder().decodeRec(-1, new ErrRec { CurrentErrorA = wordA, CurrentErrorB = wordB }, ref text);

            Assert.Equal(expected, text);
        }

        [Theory]
        [InlineData(2, 0, 2)]
        [InlineData(2, 1, 7)]
        [InlineData(0, 5, 5)]
        public void ARecordIsTakenFromTheSlotItsWritePointGives(int record, int writePoint, int slot)
        {
            // Per the cases, record 2 reads slot 2 at write point 0 but slot 7 at write point 1,
            // and record 0 at write point 5 reads slot 5. Only that slot's word A is set, so the C
            // sensor line proves which slot was read.
            var rec = new ErrRec { ReqRec = record, ErrRecPoint = writePoint };
            rec.ErrRecA[slot] = 0x80000000UL;
            string text = "";

            // Mode 2 decodes the chosen history slot and returns 0 on success.
            Assert.Equal(0, new ErrorRecordDecoder().decodeData(2, rec, ref text));

            Assert.Equal(CSensor + "\r\n", text);
        }

        [Theory]
        [InlineData(1, 0x4003, "1day 0hour 0min 0sec (sample: 8 hours) (with Turn-off)")]   // 3 x 8 h
        [InlineData(1, 0x803D, "1min 1sec")]
        [InlineData(0, 0, "1hour 0min 0sec")]                                                  // runtime since the latest error
        public void AnIntervalIsShownWithItsSamplingAndTurnOffFlags(int record, int interval, string expected)
        {
            // Record 0 shows Runtime minus RuntimeErr: 5000 - 1400 = 3600 s, which is 1hour 0min
            // 0sec. Record 1 decodes Interval[1] instead.
            var rec = new ErrRec { ReqRec = record, Runtime = 5000, RuntimeErr = 1400 };
            // 0x4003 gives 3 samples of 8 hours, 24 h or 1 day, with both notes appended. 0x803D
            // gives its low bits 0x3D as 61 plain seconds with no notes.
            rec.Interval[1] = interval;
            string text = "";

            Assert.Equal(0, new ErrorRecordDecoder().decodeData(3, rec, ref text));

            Assert.Equal(expected, text);
        }

        [Fact]
        public void ARecordNumberOutsideTheEightSlotsIsRefused()
        {
            string text = "";
            // Records 8 and -1 fall outside slots 0 to 7, so both modes return -1.
            Assert.Equal(-1, new ErrorRecordDecoder().decodeData(2, new ErrRec { ReqRec = 8 }, ref text));
            Assert.Equal(-1, new ErrorRecordDecoder().decodeData(3, new ErrRec { ReqRec = -1 }, ref text));
        }

        // ---- 099 ----

        [Fact]
        public void TheServiceScreenShowsAnEightByteErrorRecordAsItsAlarmLines()
        {
            // The converter splits the eight bytes into word A 0x80000000 and word B 0x00100000.
            // It gives the same two lines as the decoder, but without the final line break.
            var parameter = new ServiceParameter("Current error", "error", DisplayFormats.ErrorRecord)
            {
                ParameterValue = new ParameterData { Value = new BinaryByteArrayValue(new byte[] { 0x80, 0, 0, 0, 0, 0x10, 0, 0 }) }
            };

            Assert.Equal(CSensor + "\r\n  AL.50 P.SPAN trim value is out of range",
                ServiceParameterConverter.Convert(DisplayFormats.ErrorRecord, parameter));
        }

        // ---- factory-mode operations ----

        private void DefineRecoverCount(byte count, int length = 32)
        {
            // Both key elements start at 0xFFFF, so the values checked after a read (0x0000 and
            // 0x0007) can only come from the operation.
            device.Define("STB", "TEST_KEY1", "1", new byte[] { 0xFF, 0xFF });
            device.Define("STB", "TEST_KEY1", "2", new byte[] { 0xFF, 0xFF });
            // The bytes run 0, 1, 2, and so on, with the count in the last byte. A reset that
            // keeps the other bytes can thus be told apart from one that rewrites them.
            var record = Enumerable.Range(0, length).Select(i => (byte)i).ToArray();
            record[length - 1] = count;
            device.Define("STB", "TEST_KEY3", "", record);
        }

        [Fact]
        public void TheRecoverCountIsTheLastByteOfTestKey3ReadAfterTheKeysAreSent()
        {
            DefineRecoverCount(5);
            var operation = new ReadRecoverCountOperation();

            Assert.True(operation.Excute());

            Assert.Equal((byte)5, operation.RecoverCount.Value);
            Assert.Equal(new byte[] { 0x46, 0x4D }, Stored("TEST_1"));
            Assert.Equal(new byte[] { 0x00, 0x00 }, Stored("TEST_KEY1", "1"));
            Assert.Equal(new byte[] { 0x00, 0x07 }, Stored("TEST_KEY1", "2"));
        }

        [Fact]
        public void ResettingTheRecoverCountWritesTheRecordBackWithItsLastByteSetTo1()
        {
            DefineRecoverCount(5);

            Assert.True(new ResetRecoverCountOperation().Excute());

            // Only byte 31 changes, from 5 to 1, and bytes 0 to 30 are written back as they were
            // read.
            var expected = Enumerable.Range(0, 32).Select(i => (byte)i).ToArray();
            expected[31] = 1;
            Assert.Equal(expected, Stored("TEST_KEY3"));
        }

        [Fact]
        public void ARecoverCountRecordShorterThan32BytesIsInvalidData()
        {
            DefineRecoverCount(5, length: 16);

            // A 16-byte record makes Excute throw instead of returning false.
            Assert.Throws<VariableInvalidDataException>(() => new ReadRecoverCountOperation().Excute());
        }

        [Fact]
        public void AMemoryReadSendsAddressLengthAndPermitCodeAndShowsTheBytesRead()
        {
            // TEST_4 is 39 bytes, and its first seven are checked below as the request the
            // operation wrote.
            device.Define("STB", "TEST_4", "", new byte[39]);
            device.DefineMemoryRead("STB", "TEST_4", "", 7);
            device.Memory[0x1A00] = 0x12;
            device.Memory[0x1A01] = 0x34;
            // 0x56 lies just past the two requested bytes, so the display text 1234 shows the
            // length is respected.
            device.Memory[0x1A02] = 0x56;
            var info = new ReadMemoryInfo { Variable = new MemoryVariable() };
            info.EditingAddress = "1A00";
            info.EditingLength = "2";

            Assert.True(info.ReadMemoryOperation.Excute());

            Assert.Equal("1234", info.Variable.DisplayValue);
            // The request holds address 0x00001A00 in four big-endian bytes, then length 2, then
            // the two permit-code bytes.
            Assert.Equal(new byte[] { 0x00, 0x00, 0x1A, 0x00, 0x02, 0x52, 0x4C }, Stored("TEST_4").Take(7));
            Assert.Equal(new byte[] { 0x46, 0x4D }, Stored("TEST_1"));
        }

        [Theory]
        [InlineData("EditingAddress", "XYZ")]
        [InlineData("EditingAddress", "123456789")]   // more than 32 bits
        [InlineData("EditingLength", "5")]            // 1 to 4 bytes
        [InlineData("EditingLength", "two")]
        public void AnAddressOrLengthTheMemoryReadCannotTakeIsRefusedAndTheLastGoodOneKept(string property, string text)
        {
            // The test starts from a valid address 0x1A00 and length 2, so each bad text can be
            // shown to leave them in place.
            var info = new ReadMemoryInfo { Variable = new MemoryVariable() };
            info.EditingAddress = "1A00";
            info.EditingLength = "2";

            // Reflection lets one theory set either property by name. "123456789" needs nine hex
            // digits, one more than 32 bits hold.
            typeof(ReadMemoryInfo).GetProperty(property).SetValue(info, text);

            Assert.True(info.HasError);
            Assert.Equal(0x1A00u, info.MemAddress);
            Assert.Equal((byte)2, info.MemLength);
        }
    }
}
