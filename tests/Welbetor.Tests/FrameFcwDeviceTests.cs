using Xunit;

namespace Welbetor.Tests
{
    /// <summary>
    /// The save of the flow configuration wizards on HART (SaveAndDownload: part 110's handler hands the engine's offline
    /// parameters to the DTM function, whose SaveDataHandler of part 018 or 043 writes them through the device model's
    /// instance data access, part 103's YInstanceDataAccess, into the offline data set) and their read when they start
    /// (GetModeSelectionInfo on HART). The 17 parameters are written in the types of the device type's offline parameter
    /// image (dragonX_2.xml: enumerations, text, floats) and come back in them, a text cut to the image's size (the
    /// configuring user: 32 characters); the wizard file (fcwdata), which the image does not know, is kept as bytes. A
    /// second wizard reads the set-up back: the parameters over the file's state.
    /// </summary>
    public class FrameFcwDeviceTests
    {
        [Fact]
        public void FcwSaveStoresTheTypedParametersAndASecondWizardReadsThemBack()
        {
            Assert.Equal("operating range: 0 \n" +
                "molecular weight 17.2401 g/mol, reference density 0.7167 kg/m3\n" +
                "20.00 degC 201.325 kPa abs: 1.4240 kg/m3\n" +
                "20.00 degC 601.325 kPa abs: 4.2533 kg/m3\n" +
                "50.00 degC 201.325 kPa abs: 1.2918 kg/m3\n" +
                "50.00 degC 601.325 kPa abs: 3.8584 kg/m3\n" +
                "80.00 degC 201.325 kPa abs: 1.1821 kg/m3\n" +
                "80.00 degC 601.325 kPa abs: 3.5306 kg/m3\n" +
                "save: SaveAndDownloadResponseMessage\n" +
                "flow_calculation_mode = 2 (Enum)\n" +
                "fluid_type_code = 2 (Enum)\n" +
                "config_soft_rev =  (ASCIIString)\n" +
                "config_date =  (ASCIIString)\n" +
                "config_who = flow configuration by the plant  (ASCIIString)\n" +
                "static_pressure_units = 12 (Enum)\n" +
                "et_units = 32 (Enum)\n" +
                "fixed_flow_value = -999999 (Float32)\n" +
                "ref_static_pressure = 101.325 (Float32)\n" +
                "ref_ext_temperature = 20 (Float32)\n" +
                "temp_k1_for_liquid = -999999 (Float32)\n" +
                "base_density_for_volume_flow = 0.7166895 (Float32)\n" +
                "primary_device_code = 0 (Enum)\n" +
                "primary_device_diameter = 0 (Float32)\n" +
                "primary_device_ref_temperature = 0 (Float32)\n" +
                "pipe_diameter = 0 (Float32)\n" +
                "pipe_ref_temperature = 0 (Float32)\n" +
                "fcwdata = 10596 bytes (Binary)\n" +
                "second wizard (HART): Natural gas, flow calculation mode 2, fluid type code 2, units 12/32, reference 101.325 kPa 20 degC, base density 0.7167\n",
                FdtFrame.Program.Run("fcwsave", "QualeNor 375D", "0.9", "0.1", "100", "500", "20", "80", "2", "flow configuration by the plant engineer"));
        }

        [Theory]
        [InlineData("expandfcwsave")]
        [InlineData("fcw3save")]
        public void ExpandFcwAndFcw3SaveStoreTheModeAndElementAndASecondWizardReadsThemBack(string job)
        {
            Assert.Equal("save: SaveAndDownloadResponseMessage\n" +
                "flow_calculation_mode = 2 (Enum)\n" +
                "fluid_type_code = 0 (Enum)\n" +
                "config_soft_rev =  (ASCIIString)\n" +
                "config_date =  (ASCIIString)\n" +
                "config_who =  (ASCIIString)\n" +
                "static_pressure_units = 0 (Enum)\n" +
                "et_units = 0 (Enum)\n" +
                "fixed_flow_value = -999999 (Float32)\n" +
                "ref_static_pressure = -999999 (Float32)\n" +
                "ref_ext_temperature = -999999 (Float32)\n" +
                "temp_k1_for_liquid = -999999 (Float32)\n" +
                "base_density_for_volume_flow = -999999 (Float32)\n" +
                "primary_device_code = 14 (Enum)\n" +
                "primary_device_diameter = 0 (Float32)\n" +
                "primary_device_ref_temperature = 0 (Float32)\n" +
                "pipe_diameter = 0 (Float32)\n" +
                "pipe_ref_temperature = 0 (Float32)\n" +
                "fcwdata = 9144 bytes (Binary)\n" +
                "second wizard read the instance data: flow calculation mode 2, fluid type code 3\n" +
                "element Orifice: device code 14, SUS316 in Carbon steel\n",
                FdtFrame.Program.Run(job, "QualeNor 375D", "14", "2", "3", "SUS316", "Carbon steel"));
        }
    }
}
