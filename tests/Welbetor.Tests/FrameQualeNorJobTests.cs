using Xunit;

namespace Welbetor.Tests
{
    /// <summary>
    /// The frame stand-in's jobs of the QualeNor device functions on the field device stand-in: the EJX910 FF device
    /// status (part 053's device over 112's FFDevice, its status words read as FF bit strings through CommInterface),
    /// the loop test through the communication data models the loop test view model drives (372101's LoopTest2 over
    /// commands 130/140, 002's generic model over command 40) and the write protect of the device part that 002's
    /// write protect and signal characterizer view models load by name (022), with the 8-character password rule; and the DYF service panel 1 (part 101) on the FF device.
    /// The FF jobs connect the device through CommInterface's one static connection, hence the collection.
    /// </summary>
    [Collection("Field device connection")]
    public class FrameQualeNorJobTests
    {
        [Fact]
        public void Ejx910StatusShowsTheDiagnosticsWhoseBitsTheDeviceSets()
        {
            string text = FdtFrame.Program.Run("ejx910status", "QualeNor 375D", "1", "DEVICE_STATUS_2=00100000", "DEVICE_STATUS_3=00000001");

            Assert.StartsWith("device: EJX910Rev1Device (27 variables), upload: ok\n", text);
            Assert.Contains("DEVICE_STATUS_2 = 00000800\nDEVICE_STATUS_3 = 80000000\n", text);
            Assert.Contains("Hardware Failure: Error\n  Error AL-03: External Temp Sensor Failure (AL-03)\n" +
                "Transducer Status: Warn\n  Warn AL-10: Diff Pressure outside Range Limit (AL-10)\nConfiguration(Mandatory): None\n", text);
            Assert.Equal("device EJX910 revision 3: not supported\n", FdtFrame.Program.Run("ejx910status", "QualeNor 375D", "3"));
        }

        [Fact]
        public void LoopTestOf372101SwitchesTheTestModeOnSetsTheSecondOutputAndReadsItBack()
        {
            string text = FdtFrame.Program.Run("qualenorlooptest", "QualeNor 375D", "372101", "20");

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

            Assert.Equal("set output 8 mA: command 40 41-00-00-00 -> response code 0\nread back (command 2): loop current 8 mA\n", text);
        }

        [Theory]
        [InlineData("on", "abcdefgh", "write protect: WriteProtected\npassword: accepted\nmethod ejx_method_write_enable_10min: engine result 0\nwrite protect: WriteProtected\n")]
        [InlineData("off", "abc", "write protect: NotWriteProtected\npassword: refused (8 characters required)\n")]
        public void WriteProtectLoadsTheDevicePartsDataModelAndReleasesOnlyWithAnEightCharacterPassword(string protect, string password, string expected)
        {
            string text = FdtFrame.Program.Run("qualenorwriteprotect", "QualeNor 375D", protect, password);

            Assert.Equal("data model: Welbetor.Dtm.QualeNor._375d01.WriteProtect.WriteProtectDataModel\n" +
                "variables: write_protect, enable_write_password, new_password\n" +
                "methods: ejx_method_change_to_new_password, ejx_method_write_enable_10min\n" + expected, text);
        }

        [Fact]
        public void SignalCharacterizerWritesThePointsOfTheDevicePartsTableAndReadsThemBackWithItsStatus()
        {
            string text = FdtFrame.Program.Run("qualenorsignalcharacterizer", "QualeNor 375D", "10:5", "60:30", "90:95", "100:100", "00");

            Assert.Equal("data model: Welbetor.Dtm.QualeNor._375d01.SCDataModel\ndownload 9 variables: response code 0\nnum_of_points = 4\n" +
                "point 1: x 10, y 5\npoint 2: x 60, y 30\npoint 3: x 90, y 95\npoint 4: x 100, y 100\npoint 5: x 0, y 0\npoint 6: x 0, y 0\n" +
                "point 7: x 0, y 0\npoint 8: x 0, y 0\npoint 9: x 0, y 0\ndevice_specific_status_14 = 00: no error\n", text);
        }

        [Fact]
        public void DyfService1EnablesServiceWritesReadsTheSignalProcessingControlAndPutsTheKeyBack()
        {
            string text = FdtFrame.Program.Run("dyfservice1", "QualeNor 375D", "TEST_3=01", "TEST_5=41200000", "TEST_9=1E");

            Assert.Equal("open: ok, TB.TEST_1 53-56\nread signal processing control: ok\n" +
                "TLA mode (TB.TEST_3) = Fix\nTP2 gain (TB.TEST_4) = 0\nRate limit (TB.TEST_5) = 10\nMaxband mode (TB.TEST_62) = \n" +
                "Transient (TB.TEST_6) = 0\nHigh vibration (TB.TEST_7) = 0\nClogging (TB.TEST_8) = 0\nFluctuating (TB.TEST_9) = 30\n" +
                "close: TB.TEST_1 12-34, TB.MODE_BLK.TARGET 10\n", text);
        }
    }
}
