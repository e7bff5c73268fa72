/*
 * Each test calls FdtFrame.Program.Run with a job name, a device name and arguments, then compares
 * the text the job returns, so each expected string fixes both the values and the exact output
 * format. The jobs write device parameters and read them back, save a data set and load it again,
 * and back up a parameter table into a temporary file. The class belongs to the "Field device
 * connection" collection, so xUnit never runs it in parallel with other classes in that
 * collection.
 */
using Xunit;

namespace Welbetor.Tests
{
    /// <summary>
    /// The frame stand-in's jobs of the FF advanced-function host (parts 165/166): part 225's FFFunctionAdaptor over
    /// part 188's host adaptor creates part 165's device and instance data accesses with a parameter table of part 190
    /// and part 189's AdvanceFunctionAdaptor, which reaches the device stand-in's FF face and the frame's database
    /// through CommInterface (part 075).
    /// </summary>
    [Collection("Field device connection")]
    public class FrameAdvancedFunctionFFTests
    {
        /// <summary>
        /// 20.5 is 1.28125 x 2^4, and as a big-endian float that is 41-A4-00-00. 1100 is 0x044C,
        /// which gives two bytes, 04-4C. Set 2 fits in one byte. In "00010000", bit 3 counted from
        /// the left is set, and that bit maps to 0x10.
        /// </summary>
        [Theory]
        [InlineData("CONC_CALC_STD_ref_temp_set1=20.5", "CONC_CALC_STD_ref_temp_set1 (CTB.STD_CONC_REF_TEMP, Float): write ok, device holds 41-A4-00-00, read 20.5\n")]
        [InlineData("DENSITY_unit=1100", "DENSITY_unit (MTB.DENSITY_VALUE_UNITS, Enum): write ok, device holds 04-4C, read 1100 (g/cm\u00b3)\n")]
        [InlineData("CONCENTRATION_CALC_selected_conc_set=2", "CONCENTRATION_CALC_selected_conc_set (CTB.SELECTED_CONC_SET, Enum): write ok, device holds 02, read 2 (no label)\n")]
        [InlineData("CONC_OUT_name_of_set1=Sugar in water 1", "CONC_OUT_name_of_set1 (CTB.CONC_NAME, String): write ok, device holds 53-75-67-61-72-20-69-6E-20-77-61-74-65-72-20-31, read \"Sugar in water 1\"\n")]
        [InlineData("AI1.MODE_BLK.TARGET=00010000", "AI1.MODE_BLK.TARGET (AI1.MODE_BLK.TARGET, BitArray): write ok, device holds 10, read 00010000\n")]
        public void FfDeviceDataWritesEachTypeMostSignificantFirstAndParsesItBack(string pair, string expected)
        {
            // float big-endian; enumeration index in the table's length, its label from the unit enumeration
            // where the table has one; string as ASCII; bit 0 of the bit string in the most significant bit
            Assert.Equal(expected, FdtFrame.Program.Run("ffdevicedata", "QualeNor 375D", pair));
        }

        [Fact]
        public void FfDataSetStoresTheFunctionsOwnDataAsBase64UnderItsIdAndLoadsItBack()
        {
            // AQID is the Base64 of 01-02-03 and Cgs= is the Base64 of 0A-0B. The function's own
            // rows have an empty block, and their symbol is the parameter name itself. Loads come
            // back in argument order.
            Assert.Equal("save Verifi_ResultData_1.0: ok\nsave Verifi_TrendData_1.0: ok\n" +
                "data set row: block '', parameter 'Verifi_ResultData_1.0', element '', symbol 'Verifi_ResultData_1.0': AQID\n" +
                "data set row: block '', parameter 'Verifi_TrendData_1.0', element '', symbol 'Verifi_TrendData_1.0': Cgs=\n" +
                "load Verifi_ResultData_1.0: 01-02-03\nload Verifi_TrendData_1.0: 0A-0B\n",
                FdtFrame.Program.Run("ffdataset", "QualeNor 375D", "Verifi_ResultData_1.0=01-02-03", "Verifi_TrendData_1.0=0A-0B"));
        }

        [Fact]
        public void FfDataSetLoadsAnOpaqueValueSavedWithoutValueAsNoValueAndStillLoadsTheOthers()
        {
            // An empty value after '=' saves an entry with no value. EndsWith skips the save lines
            // and checks that the second value still loads after "(no value)".
            Assert.EndsWith("load Verifi_ResultData_1.0: (no value)\nload SENSOR_CONSTANT_sk20: 0.125\n",
                FdtFrame.Program.Run("ffdataset", "QualeNor 375D", "Verifi_ResultData_1.0=", "SENSOR_CONSTANT_sk20=0.125"));
        }

        [Fact]
        public void FfDataSetStoresFfParametersUnderTheirBlockAndSymbolAndLoadsThemBack()
        {
            // FF parameters are stored under their block and an upper-case symbol:
            // SENSOR_CONSTANT_sk20 goes to FCB/SK20 and tag goes to MTB/TAG. Strings load back
            // quoted and floats unquoted.
            Assert.Equal("save SENSOR_CONSTANT_sk20: ok\nsave tag: ok\n" +
                "data set row: block 'FCB', parameter '', element '', symbol 'SK20': 0.125\n" +
                "data set row: block 'MTB', parameter '', element '', symbol 'TAG': FT-101\n" +
                "load SENSOR_CONSTANT_sk20: 0.125\nload tag: \"FT-101\"\n",
                FdtFrame.Program.Run("ffdataset", "QualeNor 375D", "SENSOR_CONSTANT_sk20=0.125", "tag=FT-101"));
        }

        [Fact]
        public void Rcct4FfBackupReadsTheParameterTableFromTheDeviceInServiceModeIntoTheFile()
        {
            // A new GUID gives a unique name, and the finally block deletes the file even when the
            // assertion fails.
            string file = System.IO.Path.Combine(System.IO.Path.GetTempPath(), System.Guid.NewGuid().ToString("N") + ".bak");
            try
            {
                // The dump lists the user table, then the sensor table, then the device key.
                // Entries given no argument show an empty string or 0, and the SENSOR_TYPE value
                // also fills the header line.
                Assert.Equal("backup: ok\nsave: ok\nfile: sensor type \"RCCS34A1B2C3D4E5\"\nuser 50 IO_configuration (Enum) = 1\n" +
                    "user 650 SERVICE_si_option_val (Enum) = 0\nuser 905 DEV_INFO_main_firm_rev (ASCIIString) = \nuser 906 DEV_INFO_main_hard_rev (ASCIIString) = \n" +
                    "user 1122 CONFIG_AT_SHIP_ms_code_1 (ASCIIString) = \nuser 1123 CONFIG_AT_SHIP_ms_code_2 (ASCIIString) = \n" +
                    "user 1124 CONFIG_AT_SHIP_ms_code_3 (ASCIIString) = \nuser 1186 tag (ASCIIString) = \n" +
                    "user 12001 VK0 (Float32) = 1.5\nuser 9031 DENSITY_unit (Enum) = 1100\n" +
                    "user 9020 CONC_OUT_name_of_set1 (ASCIIString) = Sugar in water 1\nsensor 49 CONFIG_AT_SHIP_sensor_sn (ASCIIString) = \n" +
                    "sensor 50 SENSOR_TYPE (ASCIIString) = RCCS34A1B2C3D4E5\n" +
                    "sensor 7002013 KD (Float32) = 1.25\nsensor 7002007 SK20 (Float32) = 0\ndevice MTB.DEVICE_KEY = 00-00\n",
                    FdtFrame.Program.Run("rcct4ffbackup", "QualeNor 375D", file, "VK0=1.5", "KD=1.25", "DENSITY_unit=1100", "IO_configuration=1",
                        "CONC_OUT_name_of_set1=Sugar in water 1", "SENSOR_TYPE=RCCS34A1B2C3D4E5"));
            }
            finally
            {
                System.IO.File.Delete(file);
            }
        }
    }
}
