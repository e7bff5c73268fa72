/*
 * Checks how the EJX service panel builds its parameter list and decodes reply bytes into it.
 * EjxReader fills a ParameterInfoList in table order, and SetParameterData gathers the entries
 * that one reply answers, along with a buffer of their summed byte lengths.
 * DTMDataConverter.CopyToParInfo reads an entry's ByteLength bytes from an offset, interprets them
 * by the entry's Type, stores Value and updates Status; CopyToByteArray goes the other way from
 * EditValue. BelneDor.EJXHartCmm has its own CopyToParInfo, which takes an integer's width from
 * the entry's byte length.
 */
using System;
using System.Linq;
using RalnoRix;
using ServiceCommonUtils;
using Xunit;

namespace Welbetor.Tests
{
    /// <summary>
    /// Part 093 (RalnoRix, the EJX service panel) builds its parameter list from EjxReader's table
    /// through 151 (ServiceCommonUtils), then decodes the device's reply bytes into it with
    /// DTMDataConverter.CopyToParInfo: integers and floats most significant byte first, packed
    /// ASCII four 6-bit characters in three bytes.
    /// </summary>
    public class ServiceParameterDecodingTests
    {
        /// <summary>
        /// Builds a fresh list each call, so no test sees another's decoded values.
        /// </summary>
        private static ParameterInfoList EjxParameters()
        {
            var list = new ParameterInfoList();
            new EjxReader().PopulateParamList(list);
            return list;
        }

        /// <summary>
        /// Starts the entry as edited, in error and viewed, so a test can see which flags decoding
        /// clears. ByteLength sets how many bytes are consumed.
        /// </summary>
        private static ParameterInfo Info(TValueType type, int length)
        {
            return new ParameterInfo("p", TStatusType.PS_EDITED | TStatusType.PS_ERROR | TStatusType.STS_VIEWED, "", type) { ByteLength = length };
        }

        // ---- 093 ----

        [Fact]
        public void TheEjxTableBecomesTheParameterListInTableOrder()
        {
            var list = EjxParameters();

            // 34 entries means valid indexes 0 to 33; index 33 is the last entry in the table.
            Assert.Equal(34, list.Size);
            Assert.Equal("Style No.", list[0].Label);
            Assert.Equal(TValueType.VALTYPE_UINT32, list[0].Type);
            Assert.Equal(4, list[0].ByteLength);
            Assert.Equal(TValueType.VALTYPE_DATEANDTIME, list.GetItemByID("Mftr. Date").Type);
            Assert.Equal(7, list.GetItemByID("Mftr. Date").ByteLength);
            Assert.Equal("read_memory_data", list[33].NameID);
        }

        [Fact]
        public void EntriesAnsweredByOneTestKeyReplyShareOneReplyBuffer()
        {
            var reader = new EjxReader();
            reader.PopulateParamList(new ParameterInfoList());
            var info = new BaseDeviceReader.CommDeviceInfo();

            // Index 4 selects the "Cap sn" entry, and the entries answered by the same reply come
            // with it.
            reader.SetParameterData(ref info, 4);   // "Cap sn": Cap sn 16 + date 4 + rev 4 + info 8

            // 16 + 4 + 4 + 8 = 32 bytes, one buffer for all four entries.
            Assert.Equal(32, info.replyData.Length);
            Assert.Equal(new[] { "Cap sn", "Cap date", "Cap rev", "Cap info" },
                info.replyPaket.Cast<ParameterInfo>().Select(p => p.Label));

            // Reusing the same info shows that the buffer and the packet are replaced rather than
            // appended to: 4 bytes and one entry.
            reader.SetParameterData(ref info, 0);   // "Style No." alone
            Assert.Equal(4, info.replyData.Length);
            Assert.Equal("Style No.", info.replyPaket.Cast<ParameterInfo>().Single().Label);
        }

        // ---- 151 ----

        [Fact]
        public void LookupByLabelIgnoresCaseAndAnUnknownNameGivesNothing()
        {
            var list = EjxParameters();

            // Assert.Same shows both lookups return the same list object, and the label match
            // ignores case.
            Assert.Same(list.GetItemByID("Amp rev"), list.GetItemByLabel("AMP REV"));
            Assert.Null(list.GetItemByID("No such"));
            Assert.Null(list.GetItemByLabel(null));
            // Index 34 is one past the last entry and gives null rather than throwing.
            Assert.Null(list[34]);
        }

        [Fact]
        public void ReplyBytesAreDecodedByTypeFromTheirOffset()
        {
            // Byte 0 (0xEE) is never read. The layout is u32 at 1–4, the float at 5–8, u16 at 9–10
            // and packed ASCII at 11–13.
            byte[] reply = { 0xEE, 0x12, 0x34, 0x56, 0x78, 0x41, 0x20, 0x00, 0x00, 0x01, 0x02, 0x04, 0x20, 0xC4 };
            var u32 = Info(TValueType.VALTYPE_UINT32, 4);
            var f = Info(TValueType.VALTYPE_SINGLE, 4);
            var u16 = Info(TValueType.VALTYPE_UINT16, 2);
            var text = Info(TValueType.VALTYPE_PACKEDASCII, 3);

            DTMDataConverter.CopyToParInfo(reply, u32, 1);
            DTMDataConverter.CopyToParInfo(reply, f, 5);
            DTMDataConverter.CopyToParInfo(reply, u16, 9);
            DTMDataConverter.CopyToParInfo(reply, text, 11);

            Assert.Equal(0x12345678u, u32.Value);
            // 0x41200000 has sign 0, exponent 130 (that is, 2^3) and mantissa 1.25, so it is 1.25
            // * 8 = 10.
            Assert.Equal(10.0f, f.Value);            // 0x41200000
            Assert.Equal((ushort)0x0102, u16.Value);
            // 0x04 0x20 0xC4 is 00000100 00100000 11000100. Split into 6-bit groups that gives 1,
            // 2, 3 and 4, and in HART packed ASCII code 1 is 'A'.
            Assert.Equal("ABCD", text.Value);         // 000001 000010 000011 000100
        }

        [Fact]
        public void ADecodedValueIsNoLongerEditedOrInError_AndAMissingParameterIsLeftAlone()
        {
            var read = Info(TValueType.VALTYPE_BYTE, 1);
            var missing = Info(TValueType.VALTYPE_BYTE, 1);
            // PS_NOTEXIST marks a parameter the device does not have.
            missing.Status |= TStatusType.PS_NOTEXIST;

            DTMDataConverter.CopyToParInfo(new byte[] { 7 }, read, 0);
            DTMDataConverter.CopyToParInfo(new byte[] { 7 }, missing, 0);

            Assert.Equal((byte)7, read.Value);
            // Decoding clears PS_EDITED and PS_ERROR and keeps only STS_VIEWED.
            Assert.Equal(TStatusType.STS_VIEWED, read.Status);
            Assert.Null(missing.Value);
            // The missing entry keeps its null value and its flags, so the same bytes are ignored
            // for it.
            Assert.True(missing.Status.HasFlag(TStatusType.PS_EDITED));
        }

        [Fact]
        public void ASignedInt32IsDecodedMostSignificantByteFirst()
        {
            var i32 = Info(TValueType.VALTYPE_INT32, 4);

            // 0xFFFFFE0C read high byte first is the two's complement of 0x1F4, which is 500, so
            // the result is -500.
            DTMDataConverter.CopyToParInfo(new byte[] { 0xFF, 0xFF, 0xFE, 0x0C }, i32, 0);

            Assert.Equal(-500, i32.Value);
        }

        [Fact]
        public void ADateIsWrittenInTheByteOrderItIsReadIn()
        {
            var date = Info(TValueType.VALTYPE_DATE, 3);
            date.EditValue = 0x00630C1Fu;   // day 31, month 12, year 1900+99
            byte[] request = new byte[3];

            // Unlike the integers, the date goes out lowest byte first (day, month, year), and
            // reading it back restores the same value.
            DTMDataConverter.CopyToByteArray(ref request, date, 0);
            DTMDataConverter.CopyToParInfo(request, date, 0);

            Assert.Equal(new byte[] { 0x1F, 0x0C, 0x63 }, request);
            Assert.Equal(0x00630C1Fu, date.Value);
        }

        // ---- 148 ----

        [Fact]
        public void AHartReplyIntegerIsDecodedFromItsOwnByteLength()
        {
            // Both entries are typed VALTYPE_INT32, but they decode with different widths. u16
            // takes 2 bytes because of its length of 2.
            var u16 = new BelneDor.ParInfo("u16", BelneDor.TStatusType.PS_READABLE, "", BelneDor.TValueType.VALTYPE_INT32, "DD_UINT16", 2);
            var s32 = new BelneDor.ParInfo("s32", BelneDor.TStatusType.PS_READABLE, "", BelneDor.TValueType.VALTYPE_INT32, "DD_INT32", 4);
            byte[] reply = { 0x12, 0x34, 0xFF, 0xFF, 0xFE, 0x0C };

            new BelneDor.EJXHartCmm().CopyToParInfo(reply, u16, 0);
            new BelneDor.EJXHartCmm().CopyToParInfo(reply, s32, 2);

            // Bytes 0x12 0x34 give 0x1234. s32 starts at offset 2, so it reads 0xFFFFFE0C, which
            // is -500.
            Assert.Equal(0x1234, u16.Value);
            Assert.Equal(-500, s32.Value);
        }
    }
}
