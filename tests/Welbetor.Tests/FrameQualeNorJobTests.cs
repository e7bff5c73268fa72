/*
 * Each test runs one named job through FdtFrame.Program.Run on the QualeNor 375D device type and
 * checks the text it returns, either whole or by its start, end or single lines. Arguments such as
 * NAME=hex or @address=hex preset a device variable or memory cell that the job later reads back,
 * as the read memory and decoded lines show. The remaining arguments choose a model, revision,
 * value or action. The expected text records each command's request bytes and response code and
 * the values read back, so any change to framing, scaling or formatting shows up here.
 */
using Xunit;

namespace Welbetor.Tests
{
    /// <summary>
    /// The frame stand-in's jobs of the QualeNor device functions on the field device stand-in: the EJX910 FF device
    /// status (part 053's device over 112's FFDevice, its status words read as FF bit strings through CommInterface),
    /// the loop test through the communication data models the loop test view model drives (372101's LoopTest2 over
    /// commands 130/140, 002's generic model over command 40) and the write protect of the device part that 002's
    /// write protect and signal characterizer view models load by name (022), with the 8-character password rule; and the DYF service panel 1 (part 101) on the FF device.
    /// Then: TORSADEX of the EJX910 (089), its service panels 1 and 2 (105), the DYF service panel 2 (101), 371201's loop
    /// tests of the third and fourth output (158), 371a01's (147) and the DYF FF device status (035); the HART device
    /// status of the device part's status definition file (002's DeviceStatusConfigFile).
    /// The FF jobs connect the device through CommInterface's one static connection, hence the collection.
    /// </summary>
    [Collection("Field device connection")]
    public class FrameQualeNorJobTests
    {
        [Fact]
        public void Ejx910StatusShowsTheDiagnosticsWhoseBitsTheDeviceSets()
        {
            // The "1" chooses device revision 1, and the two presets set bits in status words 2
            // and 3.
            string text = FdtFrame.Program.Run("ejx910status", "QualeNor 375D", "1", "DEVICE_STATUS_2=00100000", "DEVICE_STATUS_3=00000001");

            // The first line names the device class the revision selects and its variable count,
            // then the upload result.
            Assert.StartsWith("device: EJX910Rev1Device (27 variables), upload: ok\n", text);
            // Each printed word is its argument with its 32 bits reversed: 00000001 prints as
            // 80000000, and 00100000 as 00000800.
            Assert.Contains("DEVICE_STATUS_2 = 00000800\nDEVICE_STATUS_3 = 80000000\n", text);
            // Each set bit yields one diagnostic under its category, and a category with no set
            // bit prints None.
            Assert.Contains("Hardware Failure: Error\n  Error AL-03: External Temp Sensor Failure (AL-03)\n" +
                "Transducer Status: Warn\n  Warn AL-10: Diff Pressure outside Range Limit (AL-10)\nConfiguration(Mandatory): None\n", text);
            // A revision with no device class gives a single line and nothing else.
            Assert.Equal("device EJX910 revision 3: not supported\n", FdtFrame.Program.Run("ejx910status", "QualeNor 375D", "3"));
        }

        [Fact]
        public void LoopTestOf372101SwitchesTheTestModeOnSetsTheSecondOutputAndReadsItBack()
        {
            // The third argument picks the model and the fourth is the output current in mA.
            string text = FdtFrame.Program.Run("qualenorlooptest", "QualeNor 375D", "372101", "20");

            // Both command 140 requests start 00-0A-00-02-40-80-00-00; only the next four bytes
            // change, to 41-A0-00-00, which is 20.0 as a big-endian IEEE 754 single, and the read
            // back reports 20 mA.
            Assert.Equal("check test mode: command 130 00-0A -> response code 0, reply ok, test mode off\n" +
                "test mode on: command 140 00-0A-00-02-40-80-00-00-40-80-00-00-00-00-00-00-00-00-00-00 -> response code 0\n" +
                "set output 20 mA: command 140 00-0A-00-02-40-80-00-00-41-A0-00-00-00-00-00-00-00-00-00-00 -> response code 0\n" +
                "read back: command 130 00-0A -> response code 0, reply ok, test mode on, previous test mode off\n" +
                "output: 20 mA\n", text);
        }

        [Fact]
        public void GenericLoopTestFixesTheLoopCurrentWithCommand40()
        {
            string text = FdtFrame.Program.Run("qualenorlooptest", "QualeNor 375D", "generic", "8");

            // 41-00-00-00 is 8.0 as a big-endian single; command 2 confirms the loop current
            // afterwards.
            Assert.Equal("set output 8 mA: command 40 41-00-00-00 -> response code 0\nread back (command 2): loop current 8 mA\n", text);
        }

        /// <summary>
        /// The first case gets the password accepted and the method runs, yet the protect state
        /// still prints WriteProtected; the second case stops at the length rule before any method
        /// runs.
        /// </summary>
        [Theory]
        [InlineData("on", "abcdefgh", "write protect: WriteProtected\npassword: accepted\nmethod ejx_method_write_enable_10min: engine result 0\nwrite protect: WriteProtected\n")]
        [InlineData("off", "abc", "write protect: NotWriteProtected\npassword: refused (8 characters required)\n")]
        public void WriteProtectLoadsTheDevicePartsDataModelAndReleasesOnlyWithAnEightCharacterPassword(string protect, string password, string expected)
        {
            string text = FdtFrame.Program.Run("qualenorwriteprotect", "QualeNor 375D", protect, password);

            // Both cases first name the same data model and its variables and methods, so only the
            // tail differs.
            Assert.Equal("data model: Welbetor.Dtm.QualeNor._375d01.WriteProtect.WriteProtectDataModel\n" +
                "variables: write_protect, enable_write_password, new_password\n" +
                "methods: ejx_method_change_to_new_password, ejx_method_write_enable_10min\n" + expected, text);
        }

        [Fact]
        public void SignalCharacterizerWritesThePointsOfTheDevicePartsTableAndReadsThemBackWithItsStatus()
        {
            // Four x:y points are given and the last argument, 00, comes back as
            // device_specific_status_14.
            string text = FdtFrame.Program.Run("qualenorsignalcharacterizer", "QualeNor 375D", "10:5", "60:30", "90:95", "100:100", "00");

            // All nine point variables are downloaded, and points past num_of_points read back as
            // zero.
            Assert.Equal("data model: Welbetor.Dtm.QualeNor._375d01.SCDataModel\ndownload 9 variables: response code 0\nnum_of_points = 4\n" +
                "point 1: x 10, y 5\npoint 2: x 60, y 30\npoint 3: x 90, y 95\npoint 4: x 100, y 100\npoint 5: x 0, y 0\npoint 6: x 0, y 0\n" +
                "point 7: x 0, y 0\npoint 8: x 0, y 0\npoint 9: x 0, y 0\ndevice_specific_status_14 = 00: no error\n", text);
        }

        [Fact]
        public void DyfService1EnablesServiceWritesReadsTheSignalProcessingControlAndPutsTheKeyBack()
        {
            // Three presets feed the signal processing control: 01 prints as Fix, 41200000 as 10
            // and 1E as 30.
            string text = FdtFrame.Program.Run("dyfservice1", "QualeNor 375D", "TEST_3=01", "TEST_5=41200000", "TEST_9=1E");

            // The job writes TB.TEST_1 on open and writes it back on close together with the mode
            // target; Maxband mode has no preset and prints empty.
            Assert.Equal("open: ok, TB.TEST_1 53-56\nread signal processing control: ok\n" +
                "TLA mode (TB.TEST_3) = Fix\nTP2 gain (TB.TEST_4) = 0\nRate limit (TB.TEST_5) = 10\nMaxband mode (TB.TEST_62) = \n" +
                "Transient (TB.TEST_6) = 0\nHigh vibration (TB.TEST_7) = 0\nClogging (TB.TEST_8) = 0\nFluctuating (TB.TEST_9) = 30\n" +
                "close: TB.TEST_1 12-34, TB.MODE_BLK.TARGET 10\n", text);
        }
        [Fact]
        public void TorsadexShowsTheDiagnosisReadFromTheDeviceAndDownloadsTheChosenSensitivityBetweenStopAndDiagMode()
        {
            // The presets give the diagnosis registers, and the last argument chooses the
            // sensitivity whose limits are downloaded.
            string text = FdtFrame.Program.Run("torsadex", "QualeNor 375D", "EJX910A-EFS5G", "diag_mode=01", "diag_err=0802", "diag_applicable=3F00",
                "diag_option=2001", "alarm_sum_disabled=0080", "primary_value_range_eu_100=42C80000", "diag_lim_dpavgmin=3E800000", "sensitivity=Low");

            // The download list begins with stop_diag_mode and ends with diag_mode, so the limits
            // are written between them. diag_err 0802 sets two bits, which show as the two Warn
            // items.
            Assert.Equal("upload 65 variables: ok\n" +
                "download stop_diag_mode, diag_lim_fdpmax, diag_lim_fdpmin, diag_lim_fsplmax, diag_lim_fsplmin, diag_lim_fsphmax, diag_lim_fsphmin, diag_lim_blkfmax, diag_lim_blkfmin, diag_mode: ok\n" +
                "upload: ok\ndiag mode: CALC\ndiag option: Reflect Blockage to PV/SV/TV Status, A Blocking\ndiag alarm disabled: True\n" +
                "sensitivity: Low (diag_lim_fdpmax 3.00, diag_lim_fdpmin 0.20, diag_lim_blkfmax 0.80, diag_lim_fsphmin 0.30, diag_lim_blkfmin -0.80, diag_lim_fsplmin 0.30, diag_lim_fsphmax 5.00, diag_lim_fsplmax 5.00)\n" +
                "dpavg: min 2.500E+001, max 0.000E+000, current 0.000E+000, reference 0.000E+000\n" +
                "  Flg Temp High Alarm: Warn\n  Flg Temp Low Alarm: None\n  Outside Diagnosis Range: None\n  Invalid Ref fDP: None\n  Invalid Ref fSPl: None\n" +
                "  Invalid Ref fSPh: None\n  Invalid Ref BlkF: None\n  A Blocking: None\n  B Blocking: None\n  High Side Blocking: None\n  Low Side Blocking: None\n" +
                "  Large Fluctuation of High Side: Warn\n  Large Fluctuation of Low Side: None\n", text);
        }
        [Fact]
        public void Ejx910FfService2ReadsTheInternalDataRecordsInFactoryModeReadsMemoryAndClearsTheRecoverCount()
        {
            // The key preset holds four big-endian singles, 100, 200, 1 and 2, which print as Fc,
            // Fr, Fts and Fta; @1A20 presets the memory that memory=1A20 reads.
            string text = FdtFrame.Program.Run("ejx910ffservice2", "QualeNor 375D", "STB.TEST_KEY2=42C80000434800003F80000040000000", "@1A20=12345678", "memory=1A20", "clear");

            // The job reads the internal data, then leaves factory mode by writing the mode target
            // and TB-style test key.
            Assert.StartsWith("open: ok\nread internal data: ok, STB.TEST_KEY1 00-00 00-67\nfactory mode left: STB.MODE_BLK.TARGET 10, STB.TEST_1 00-00\n", text);
            Assert.Contains("Fc(Hz)              \t, 100.000\nFr(Hz)              \t, 200.000\nFts(Hz)             \t, 1.00000\nFta(Hz)             \t, 2.00000\n", text);
            Assert.EndsWith("read memory 1A20: ok, Data(Hex) = 12345678\nclear recover count: ok, Recover Count = 1\n", text);
        }
        [Fact]
        public void DyfService2OpensWithTheFactoryKeyWritesSerialNumberAndSimulationAndPutsTheKeyBack()
        {
            // 42C80000 and 41200000 are 100 and 10 as big-endian singles and print as 100 Hz and
            // 10; the simulation value 250 is written as 43-7A-00-00.
            string text = FdtFrame.Program.Run("dyfservice2", "QualeNor 375D", "VORTEX_FREQUENCY=42C80000", "PRIMARY_VALUE.VALUE=41200000", "serial=S5W1234", "simulation=250");

            // Open writes TB.TEST_27 and the mode target, and close writes TB.TEST_27 back.
            Assert.Equal("open: ok, TB.TEST_27 46-4D, TB.MODE_BLK.TARGET 10\nupload: ok\nwrite sensor serial number: ok, TB.SENSOR_SN S5W1234\n" +
                "write vortex frequency simulation: ok, TB.TEST_56 43-7A-00-00\nSet vortex frequency (TB.TEST_56) = 250 Hz\nSensor SN (TB.SENSOR_SN) = S5W1234\n" +
                "Flow rate (TB.PRIMARY_VALUE) = 10\nFlow velocity (TB.FLOW_VELOCITY) = 0 m/s\nVortex frequency (TB.VORTEX_FREQUENCY) = 100 Hz\nFlow span (AI1.XD_SCALE) = 0\n" +
                "Span velocity (TB.SPAN_VELOCITY) = 0 m/s\nSpan frequency (TB.SPAN_FREQUENCY) = 0 Hz\nclose: TB.TEST_27 12-34, TB.MODE_BLK.TARGET 10\n", text);
        }
        /// <summary>
        /// Within the 16-byte block, LoopTest3 puts its 4.0 and 12.0 singles at offset 8 and
        /// LoopTest4 at offset 12; all other bytes stay zero.
        /// </summary>
        [Theory]
        [InlineData("LoopTest3", "00-00-00-00-00-00-00-00-40-80-00-00-00-00-00-00", "00-00-00-00-00-00-00-00-41-40-00-00-00-00-00-00")]
        [InlineData("LoopTest4", "00-00-00-00-00-00-00-00-00-00-00-00-40-80-00-00", "00-00-00-00-00-00-00-00-00-00-00-00-41-40-00-00")]
        public void LoopTestOf371201SimulatesItsOwnOutputOfTheFourAndReadsItBack(string model, string testMode, string output)
        {
            string text = FdtFrame.Program.Run("qualenorlooptest", "QualeNor 375D", "371201:" + model, "12");

            Assert.Equal("check test mode: command 130 00-01 -> response code 0, reply ok, test mode off\n" +
                "test mode on: command 140 00-01-" + testMode + "-00-00-00-00 -> response code 0\n" +
                "set output 12 mA: command 140 00-01-" + output + "-00-00-00-00 -> response code 0\n" +
                "read back: command 130 00-01 -> response code 0, reply ok, test mode on, previous test mode off\noutput: 12 mA\n", text);
        }
        [Fact]
        public void DyfStatusShowsTheDiagnosticsOfTheDyfTableWhoseBitsTheDeviceSets()
        {
            // Status words 3 and 5 get no preset and print as zero.
            string text = FdtFrame.Program.Run("dyfstatus", "QualeNor 375D", "DEVICE_STATUS_2=80000000", "DEVICE_STATUS_4=01000000", "DEVICE_STATUS_1=00000040");

            // As in the EJX910 test, the printed words are their arguments bit-reversed: 00000040
            // becomes 02000000. One Warn item has an empty alarm code.
            Assert.Equal("device: DYFRev3Device (13 variables), upload: ok\nDEVICE_STATUS_1 = 02000000\nDEVICE_STATUS_2 = 00000001\nDEVICE_STATUS_3 = 00000000\n" +
                "DEVICE_STATUS_4 = 00000080\nDEVICE_STATUS_5 = 00000000\nHardware Failure: Error\n  Error AL-01: AMP. module failure 1 (AL-01)\n" +
                "Transducer Status: Warn\n  Warn AL-41: Flow velocity over range (AL-41)\n  Warn : Download failure\n" +
                "Configuration(Mandatory): None\nConfiguration(Optional): None\nOthers: None\n", text);
        }
        [Fact]
        public void Ejx910FfService1UploadsInFactoryModeAndShowsTheDecodedErrorRecordsCountersAndRanges()
        {
            // Hex presets and memory presets feed a long upload; only a few lines of its output
            // are checked.
            string text = FdtFrame.Program.Run("ejx910ffservice1", "QualeNor 375D", "STB.TEST_KEY3=0000008000001000", "MIB.PD_TAG=50542D313031", "@20010C4=0000C842", "@40012C=0300");

            Assert.StartsWith("open: ok\nupload: ok\n", text);
            // The MIB.PD_TAG bytes print as the text PT-101.
            Assert.Contains("PD Tag                             \t, PT-101\n", text);
            Assert.Contains("Record 1 (latest):\n  Time Interval (now->1): 0sec\n  AL.01 C sensor frequency(fc) is out of range\n  AL.50 P.SPAN trim value is out of range\n", text);
            Assert.Contains("Fc Unosc                           \t, 3\n", text);
            Assert.Contains("DP Max Range                       \t, 100.000\n", text);
        }
        [Fact]
        public void LoopTestOf371a01SetsTheTestModeBitOfItsRegisterWritesTheValueAndReadsItBack()
        {
            string text = FdtFrame.Program.Run("qualenorlooptest", "QualeNor 375D", "371a01", "16");

            // This model uses commands 136, 178 and 182 instead of 130 and 140. The set request
            // ends 41-80-00-00, which is 16.0 as a big-endian single, and command 140 then reads
            // the test value.
            Assert.Equal("check test mode: command 136 33-2F -> response code 0, reply ok, test mode off\n" +
                "test mode on: command 178 33-2F-00-08-00-00 -> response code 0\nset output 16 mA: command 182 33-97-41-80-00-00 -> response code 0\n" +
                "read back: command 136 33-2F -> response code 0, reply ok, test mode on, previous test mode off\n" +
                "read test value: command 140 33-97 -> response code 0\noutput: 16 mA\n", text);
        }

        [Fact]
        public void QualeNorStatusShowsTheItemsOfTheStatusBitsTheDeviceSets()
        {
            // 0x50 is the device status byte and 01 the hardware status byte; the expected text
            // places them at bytes 1 and 2 of command 48.
            string text = FdtFrame.Program.Run("qualenorstatus", "QualeNor 375D", "0x50", "01");

            // 0x50 sets two bits, giving two Warn items, and hardware bit 01 gives one Error item.
            Assert.Equal("status file of 375d revision 01: read\n"
                + "DEVICE_STATUS: command 48, bytes 1..1 = 50\nHARDWARE_STATUS: command 48, bytes 2..2 = 01\n"
                + "Device Status: Warn\n  Warn : Configuration Changed\n  Warn : More Status Available\n"
                + "Hardware Failure: Error\n  Error AL.10: Sensor Failure\n"
                + "Transducer Status: None\nDiag Status: None\nConfiguration: None\n", text);
        }
    }
}
