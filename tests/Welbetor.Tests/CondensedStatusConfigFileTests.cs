using System;
using System.IO;
using System.Linq;
using Welbetor.Dtm.CondensedStatus.Infrastructure;
using Xunit;
using Status = Welbetor.Dtm.CondensedStatus.Infrastructure.CondensedStatus;

namespace Welbetor.Tests
{
    /// <summary>
    /// Part 113: the condensed status definition file (YKHTNE107Def.csv) read into the list of
    /// status bits. Columns: byte, bit, map, three parent byte/bit pairs, use, label, help, alarm.
    /// The "Device Status" row is byte 0 and the numbered bytes of the file follow it (file byte n
    /// is status byte n + 1); bytes and bits may be decimal or 0x-hex.
    /// </summary>
    public class CondensedStatusConfigFileTests : IDisposable
    {
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "csdef-" + Guid.NewGuid().ToString("N"));

        public CondensedStatusConfigFileTests()
        {
            Directory.CreateDirectory(_dir);
        }

        public void Dispose()
        {
            Directory.Delete(_dir, true);
        }

        private CondensedStatusConfigFile Load(params string[] statusRows)
        {
            var lines = new[]
            {
                "[PUBLIC INFORMATION],,,,,,,,,,,,",
                "Vendor,WELBETOR,,,,,,,,,,,",
                "[Condensed Status],,,,,,,,,,,,",
                "byte,bit,map,pbyte1,pbit1,pbyte2,pbit2,pbyte3,pbit3,use,label,help,alarm",
            }.Concat(statusRows);
            File.WriteAllLines(Path.Combine(_dir, CondensedStatusConfigFile.Name), lines);
            var file = new CondensedStatusConfigFile(new DirectoryInfo(_dir));
            Assert.True(file.Initialize());
            return file;
        }

        [Fact]
        public void ReadsTheStatusBitsOfTheCondensedStatusSection()
        {
            var file = Load(
                "Device Status,7,F,,,,,,,Used,Malfunction,Device malfunction,AL.01",
                "0x1F,3,M,DS,7,,,,,Used,Sensor drift,Drift detected,AL.02");

            var list = file.CondensedStatusConfigFileData.CondensedStatusList;
            Assert.Equal(2, list.Count);

            Status deviceStatus = list[0];
            Assert.Equal(0u, deviceStatus.StatusByte);
            Assert.Equal(7u, deviceStatus.StatusBit);
            Assert.Equal(StatusMap.F, deviceStatus.Map);
            Assert.Equal(Use.Used, deviceStatus.Utilization);
            Assert.Equal("Malfunction", deviceStatus.Label);
            Assert.Equal("AL.01", deviceStatus.AlarmNoString);

            // File byte 0x1F (31) is status byte 32; its parent "DS" is the device status byte 0.
            Status drift = list[1];
            Assert.Equal(32u, drift.StatusByte);
            Assert.Equal(3u, drift.StatusBit);
            Assert.Equal(StatusMap.M, drift.Map);
            var parent = Assert.Single(drift.ParentInfo);
            Assert.Equal(0u, parent.ParentByte);
            Assert.Equal(7u, parent.ParentBit);
        }

        [Theory]
        [InlineData("x1,2")]      // byte does not parse
        [InlineData("3,0xZZ")]    // bit does not parse
        [InlineData("-1,2")]      // negative byte
        [InlineData("4,")]        // bit missing
        public void RowsWhoseByteOrBitDoNotParseAreSkipped(string byteAndBit)
        {
            var file = Load(
                byteAndBit + ",S,,,,,,,Used,Bad row,,",
                "2,0x0A,C,,,,,,,NotUsed,Good row,,");

            var only = Assert.Single(file.CondensedStatusConfigFileData.CondensedStatusList);
            Assert.Equal("Good row", only.Label);
            Assert.Equal(3u, only.StatusByte);
            Assert.Equal(10u, only.StatusBit);
            Assert.Equal(Use.NotUsed, only.Utilization);
        }

        [Fact]
        public void AFileWithoutACondensedStatusSectionIsRejected()
        {
            File.WriteAllLines(Path.Combine(_dir, CondensedStatusConfigFile.Name), new[] { "[PUBLIC INFORMATION],x", "Vendor,WELBETOR" });
            Assert.False(new CondensedStatusConfigFile(new DirectoryInfo(_dir)).Initialize());
            Assert.False(new CondensedStatusConfigFile(Path.Combine(_dir, "missing.csv")).Initialize());
        }
    }
}
