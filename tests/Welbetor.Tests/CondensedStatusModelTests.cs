/*
 * Checks how the condensed status model turns its list of status bits into the byte layouts sent
 * to a device function, and turns read bytes back into maps, using an in-memory fake of that
 * function. Each test builds bits with Bit, loads them with Model, calls one model operation, then
 * inspects what the fake captured or the maps and flags now held by the bits. The fake keeps the
 * request objects given to ApplyConfig and ApplySimulation and feeds MappingToRead back through
 * ReadMapping; its other members give fixed answers.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using CondensedStatus.BL;
using CondensedStatus.Infrastructure;
using Welbetor.Dtm.CondensedStatus.Infrastructure;
using Xunit;
using Status = Welbetor.Dtm.CondensedStatus.Infrastructure.CondensedStatus;

namespace Welbetor.Tests
{
    /// <summary>
    /// Part 021: CondensedStatusModel turns the status list into the device's map bytes and back.
    /// One byte holds two maps: an even bit position (log2 of the mask) the low nibble, an odd one
    /// the high nibble; a status byte takes four request bytes. Simulation requests are keyed by
    /// the absolute bit number, status byte × 8 + log2(mask).
    /// </summary>
    public class CondensedStatusModelTests
    {
        private sealed class FakeFunction : ICondensedStatusFunction
        {
            /// <summary>
            /// A test sets these bytes to choose what the model decodes when it reads the mapping.
            /// </summary>
            public List<byte> MappingToRead = new List<byte>();
            /// <summary>
            /// These keep references to the model's request objects and stay null until the
            /// matching Apply call is made.
            /// </summary>
            public List<byte> Applied;
            public Dictionary<uint, byte[]> Simulated;

            public void ApplyConfig(ref List<byte> requestData) { Applied = requestData; }
            public void ApplySimulation(ref Dictionary<uint, byte[]> requestData) { Simulated = requestData; }
            public bool ReadStatus(ref byte[] resultData) { return true; }
            /// <summary>
            /// Appends rather than replaces, so bytes already in the caller's list stay ahead of
            /// MappingToRead.
            /// </summary>
            public void ReadMapping(ref List<byte> resultData) { resultData.AddRange(MappingToRead); }
            public void SetDefaultSetting(ref List<byte> resultData) { }
            public void ChangeSimulationBit(int simulationMode, ref byte[] resultData) { }
            public void GetDeviceInformation(out string vendorId, out string devTypeId, out string devRevId, out string deviceTag, out string descriptor, out string message, out string deviceId, out string longTag)
            {
                vendorId = devTypeId = devRevId = deviceTag = descriptor = message = deviceId = longTag = "";
            }
            public void ShowMessage(string message) { }
            public bool ShowMessageOKCancel(string message1, string caption) { return true; }
            public void ReadProcessVariables(ref ObservableCollection<CondensedStatusProcessVariables> processVariables) { }
        }

        /// <summary>
        /// The mask selects the bit inside its status byte: 0x01 is position 0, 0x04 position 2 and
        /// 0x80 position 7. The bit is used, has no parents and gets NoEffect unless a map is
        /// given.
        /// </summary>
        private static Status Bit(uint statusByte, uint mask, StatusMap map = StatusMap.NoEffect)
        {
            return new Status(statusByte, mask, map, ParentInfo.NewParentArray(), Use.Used);
        }

        private static CondensedStatusModel Model(FakeFunction function, params Status[] bits)
        {
            var model = new CondensedStatusModel { CondensedStatusFunction = function };
            foreach (var bit in bits)
            {
                model.CondensedStatusList.Add(bit);
            }
            return model;
        }

        [Fact]
        public void AReadMapByteGivesItsLowNibbleToTheEvenBitAndItsHighNibbleToTheOddBit()
        {
            var function = new FakeFunction { MappingToRead = { 0x53 } };
            Status evenBit = Bit(0, 0x01), oddBit = Bit(0, 0x02);
            var model = Model(function, evenBit, oddBit);

            // Masks 0x01 and 0x02 are positions 0 and 1 of status byte 0, so both maps come from
            // the first read byte.
            Assert.True(model.ReadCondensedStatusMappingArray(CondensedStatusMapTriggerType.Update));

            Assert.Equal(StatusMap.F, evenBit.Map);   // low nibble 3
            Assert.Equal(StatusMap.C, oddBit.Map);    // high nibble 5
        }

        [Fact]
        public void WritingPacksEachMapIntoItsStatusBytesFourRequestBytes()
        {
            var function = new FakeFunction();
            var model = Model(function, Bit(2, 0x04, StatusMap.M), Bit(0, 0x80, StatusMap.S));

            Assert.True(model.WriteCondensedStatusMapping());

            // The whole request is compared, so it must be exactly 104 bytes and every byte not
            // set below must be zero. With two maps per byte, position p of status byte s lands in
            // request byte s × 4 + p / 2: bit 2 of byte 2 gives 9, and bit 7 of byte 0 gives 3.
            var expected = new byte[26 * 4];
            expected[2 * 4 + 1] = 0x01;   // byte 2, bit 2 (even): low nibble of its 2nd byte, M = 1
            expected[0 * 4 + 3] = 0x40;   // byte 0, bit 7 (odd): high nibble of its 4th byte, S = 4
            Assert.Equal(expected, function.Applied);
        }

        [Fact]
        public void OnlyBitsMarkedForWritingAreSimulated_KeyedByAbsoluteBitNumber()
        {
            var function = new FakeFunction();
            // on is marked for writing with value true and off with value false; untouched is set
            // but not marked, so it must be left out of the request.
            Status on = Bit(3, 0x04), off = Bit(0, 0x80), untouched = Bit(1, 0x01);
            on.SimulationBit = true; on.IsWriteSimulationBit = true;
            off.SimulationBit = false; off.IsWriteSimulationBit = true;
            untouched.SimulationBit = true;
            var model = Model(function, on, off, untouched);

            Assert.True(model.SimulateStatusBit());

            // Keys are sorted before comparing because dictionary order cannot be relied on.
            Assert.Equal(new uint[] { 7, 26 }, function.Simulated.Keys.OrderBy(k => k));
            Assert.Equal(new byte[] { 1 }, function.Simulated[26]);   // 3 × 8 + 2
            Assert.Equal(new byte[] { 0 }, function.Simulated[7]);    // 0 × 8 + 7
            // Building the request clears the write marks of the bits it sent.
            Assert.False(on.IsWriteSimulationBit);
            Assert.False(off.IsWriteSimulationBit);
        }
    }
}
