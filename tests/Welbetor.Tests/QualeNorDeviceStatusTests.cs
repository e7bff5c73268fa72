/*
 * Checks how QualeNor device status definitions and error records are read. Each test gets a fresh
 * temporary folder, made in the constructor and deleted in Dispose. The file tests write fixture
 * files there, build a DeviceStatusConfigFile or QualeNorDeviceIdentResolver over it, call
 * Initialize, and compare what was parsed. The condensed status test instead writes its definition
 * beside the model's assembly and removes it as soon as the model is built. The error record tests
 * pass ErrRec values to DecoderEx.decodeRec and compare the text it returns.
 */
using System;
using System.IO;
using System.Linq;
using Welbetor.Dtm.CondensedStatus.Infrastructure;
using Welbetor.Dtm.QualeNor;
using Welbetor.Dtm.QualeNor.Service;
using Xunit;
using Model375c0c = Welbetor.Dtm.QualeNor._375c0c.CondensedStatusConfig.CondensedStatusConfigDataModel;

namespace Welbetor.Tests
{
    /// <summary>
    /// QualeNor device status: 002 reads the device's status definition file
    /// HT000037&lt;type&gt;&lt;rev&gt;&lt;file rev&gt;EN.cfg (the newest file revision wins). Its [DIAG_INFO]
    /// section holds TITLE= groups of PARAM= status symbols, each with VAL= hex bit masks and
    /// their STR/ALM/HELP texts (WARN marks a warning, category 1; others are category 2); its
    /// [HART_CMD] section tells for each status symbol the command and the two numbers that
    /// locate it in the reply. 162 is a device part's condensed status model; 140 decodes the
    /// error records of the service function.
    /// </summary>
    public class QualeNorDeviceStatusTests : IDisposable
    {
        /// <summary>
        /// A GUID names the folder, and xUnit makes a new instance for each test, so no test sees
        /// another test's files.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), "qnstatus-" + Guid.NewGuid().ToString("N"));

        public QualeNorDeviceStatusTests()
        {
            Directory.CreateDirectory(dir);
        }

        public void Dispose()
        {
            // The recursive delete also removes subfolders that tests create, such as "01".
            Directory.Delete(dir, true);
        }

        /// <summary>
        /// Writes a status file from the given [DIAG_INFO] rows plus a fixed [HART_CMD] section,
        /// and asserts that Initialize succeeds. NOT_A_STATUS has a command row but no [DIAG_INFO]
        /// entry, so it checks that such symbols are skipped.
        /// </summary>
        private DeviceStatusConfigFile Load(string fileRevision, params string[] diagRows)
        {
            var lines = new[]
            {
                "[GEN_INFO]",
                "VERSION=1",
                "[DIAG_INFO]",
            }.Concat(diagRows).Concat(new[]
            {
                "[HART_CMD]",
                "DEV_STATUS=48,,,0,1",
                "HW_FAIL=48,,,8,2",
                "NOT_A_STATUS=48,,,0,1",
            });
            // Load("02") writes HT000037371E0302EN.cfg, so the type 371E, revision 03 and file
            // revision 02 sit in the name one after another.
            File.WriteAllLines(Path.Combine(dir, "HT000037371E03" + fileRevision + "EN.cfg"), lines);
            // The type and revision passed here must match the ones in the written file name, or
            // no file is found.
            var file = new DeviceStatusConfigFile(new DirectoryInfo(dir), "371E", "03");
            Assert.True(file.Initialize());
            return file;
        }

        // ---- 002 ----

        [Fact]
        public void TheStatusFileGivesTheStatusItemsAndWhereTheDeviceReportsThem()
        {
            var file = Load("01",
                "TITLE='Device Status'",
                "PARAM=DEV_STATUS",
                "VAL=0x80,STR='Malfunction',ALM='AL.01',HELP='Check\\nsensor'",
                "VAL=0x01,STR='More status',WARN",
                "TITLE='Hardware Failure'",
                "PARAM=HW_FAIL",
                "VAL=0x02,STR='CPU failure',ALM='AL.02'");

            var data = file.ConfigFileData;
            // Items keep the order they have in the file; HW_FAIL's values go to
            // HardwareFailureItems and not to this list.
            Assert.Equal(new uint[] { 0x80, 0x01 }, data.DeviceStatusItems.Select(i => i.Mask));
            var malfunction = data.DeviceStatusItems[0];
            Assert.Equal("DEV_STATUS", malfunction.SymName);
            Assert.Equal("Malfunction", malfunction.Label);
            Assert.Equal("AL.01", malfunction.Alarm);
            // The two characters backslash and n in the file become a real newline.
            Assert.Equal("Check\nsensor", malfunction.Help);
            // The value without WARN has category 2; the next line checks that the WARN one has
            // category 1.
            Assert.Equal(2u, malfunction.Category);
            Assert.Equal(1u, data.DeviceStatusItems[1].Category);
            Assert.Equal("CPU failure", Assert.Single(data.HardwareFailureItems).Label);
            Assert.Empty(data.TransducerStatusItems);

            // Only symbols defined in [DIAG_INFO] are read from the device.
            Assert.Equal(new[] { "DEV_STATUS", "HW_FAIL" }, data.CommunicationData.Select(c => c.SymName));
            var hw = data.CommunicationData[1];
            // From "HW_FAIL=48,,,8,2", the first number is the command and the last two are the
            // start bit and size.
            Assert.Equal(48, hw.Cmd);
            Assert.Equal(8u, hw.StartBit);
            Assert.Equal(2u, hw.Size);
        }

        [Fact]
        public void TheNewestRevisionOfTheStatusFileIsRead()
        {
            // Both revisions stay in the folder, so reading 02 proves that the newer one wins over
            // 01.
            Load("01", "TITLE='Device Status'", "PARAM=DEV_STATUS", "VAL=0x01,STR='Old'");
            var file = Load("02", "TITLE='Device Status'", "PARAM=DEV_STATUS", "VAL=0x01,STR='New'");

            Assert.Equal("New", Assert.Single(file.ConfigFileData.DeviceStatusItems).Label);
        }

        [Fact]
        public void AMaskWithHexLettersIsReadAsHex()
        {
            // 0x1C read as hex is 28; the letter C would not parse as decimal at all.
            var file = Load("01", "TITLE='Device Status'", "PARAM=DEV_STATUS", "VAL=0x1C,STR='Output status'");

            Assert.Equal(0x1Cu, Assert.Single(file.ConfigFileData.DeviceStatusItems).Mask);
        }

        [Fact]
        public void AStatusFileWithoutItsSectionsOrAbsentIsRejected()
        {
            // This file has no [DIAG_INFO], so Initialize fails; the second call asks for type
            // 3720, for which no file exists.
            File.WriteAllLines(Path.Combine(dir, "HT000037371E0301EN.cfg"), new[] { "[GEN_INFO]", "VERSION=1", "[HART_CMD]", "DEV_STATUS=48,,,0,1" });

            Assert.False(new DeviceStatusConfigFile(new DirectoryInfo(dir), "371E", "03").Initialize());
            Assert.False(new DeviceStatusConfigFile(new DirectoryInfo(dir), "3720", "01").Initialize());
        }

        [Fact]
        public void TheDevicePartsRevisionFolderHoldsItsConfigurationWhereItExistsElseItsOwnFolder()
        {
            // The part's name carries type 375d and revision 01 after the underscore; an empty
            // file is enough.
            string part = Path.Combine(dir, "Welbetor.Dtm.QualeNor._375d01.dll");
            File.WriteAllBytes(part, new byte[0]);

            var resolver = new QualeNorDeviceIdentResolver(part);
            Assert.True(resolver.Initialize());
            // There is no "01" subfolder yet, so the part's own folder is used.
            Assert.Equal(("375d", "01", dir), (resolver.StrDevTypeId, resolver.StrDevRev, resolver.DeviceConfigDirInfo.FullName));

            // Once a folder named after the revision exists, it is chosen over the part's folder.
            Directory.CreateDirectory(Path.Combine(dir, "01"));
            resolver = new QualeNorDeviceIdentResolver(part);
            Assert.True(resolver.Initialize());
            Assert.Equal(Path.Combine(dir, "01"), resolver.DeviceConfigDirInfo.FullName);

            // Neither a missing part nor a file of another name identifies a device.
            Assert.False(new QualeNorDeviceIdentResolver(Path.Combine(dir, "Welbetor.Dtm.QualeNor._375d02.dll")).Initialize());
            File.WriteAllBytes(Path.Combine(dir, "Welbetor.Dtm.QualeNor.dll"), new byte[0]);
            // This file exists but its name has no type and revision suffix.
            Assert.False(new QualeNorDeviceIdentResolver(Path.Combine(dir, "Welbetor.Dtm.QualeNor.dll")).Initialize());
        }

        // ---- 162 ----

        [Fact]
        public void TheCondensedStatusSettingsAreReadWith0x20BAndWrittenWith0x20CInSixContiguousParts()
        {
            // The part finds its condensed status definition in the folder named after its device
            // revision ("0c") beside its assembly, as it is installed.
            string revDir = Path.Combine(Path.GetDirectoryName(typeof(Model375c0c).Assembly.Location), "0c");
            // The finally block deletes the folder even if the constructor throws, so the file
            // cannot leak into later runs.
            Directory.CreateDirectory(revDir);
            File.WriteAllLines(Path.Combine(revDir, CondensedStatusConfigFile.Name), new[]
            {
                "[Condensed Status],,,,,,,,,,,,",
                "byte,bit,map,pbyte1,pbit1,pbyte2,pbit2,pbyte3,pbit3,use,label,help,alarm",
                "Device Status,7,F,,,,,,,Used,Malfunction,Device malfunction,AL.01",
            });
            Model375c0c model;
            try
            {
                // The constructor reads the definition, so the file must be written before this
                // line.
                model = new Model375c0c();
            }
            finally
            {
                Directory.Delete(revDir, true);
            }

            // One data row gives one config item, with its label taken from the label column.
            Assert.Equal("Malfunction", Assert.Single(model.ConfigData).Label);

            var commands = model.CommunicationSetting.CommandList;
            Assert.Equal(new short[] { 0x20B, 0x20C }, commands.Select(c => c.Number).ToArray());
            Assert.Equal(new[] { CondensedStatusOperation.READ, CondensedStatusOperation.WRITE }, commands.Select(c => c.Operation).ToArray());
            foreach (var command in commands)
            {
                Assert.Equal(6, command.Transactions.Length);
                // Request: start index and size; the parts follow one another over 200 bytes.
                int next = 0;
                foreach (var transaction in command.Transactions)
                {
                    Assert.Equal(next, transaction.RequestData[0]);
                    next += transaction.RequestData[1];
                }
                Assert.Equal(200, next);
            }
        }

        // ---- 140 ----

        [Fact]
        public void TheCurrentErrorIsSpelledOutBitByBit()
        {
            // Each set bit gives one line, indented by two spaces and ended by CRLF; these two
            // bits map to AL.01 and AL.92.
            var rec = new ErrRec { currentErrorA = 0x80000000, currentErrorB = 0x01000000 };
            string text = null;

            // An index of -1 picks the current error words rather than a stored record.
            new DecoderEx().decodeRec(-1, rec, ref text);

            Assert.Equal("  AL.01 C sensor frequency(fc) is outside range\r\n  AL.92 Status simulated\r\n", text);
        }

        [Fact]
        public void ARecordWithoutBitsSaysNoErrorAndRecordsAreCountedFromTheNewest()
        {
            // errRecPoint marks slot 3 as the newest, so index 0 reads slot 3 and index 1 reads
            // the slot before it, which has no bits set.
            var rec = new ErrRec { errRecPoint = 3 };
            rec.errRecB[3] = 0x00000100;   // newest record
            string newest = null, older = null;

            new DecoderEx().decodeRec(0, rec, ref newest);
            new DecoderEx().decodeRec(1, rec, ref older);

            Assert.Equal("  AL.79 Displayed value is outside range\r\n", newest);
            Assert.Equal("  No Error\r\n", older);
        }
    }
}
