using Xunit;

namespace Welbetor.Tests
{
    /// <summary>
    /// The FCW wizard on FOUNDATION fieldbus as FlowNavigator FF runs it for an EJX910 (part 121's back end over
    /// part 037's adaptor, part 064's flow transducer block table, part 110's handlers and the FCW engine). Natural
    /// gas 0.9 CH4 + 0.1 N2 (reference density 0.7167 kg/m3 at 20 degC, 101.325 kPa), flow calculation mode 2, units
    /// kPa (1133) and degC (1001): the download writes the 17 block parameters and the wizard file into the host's
    /// data set (121's SaveDataHandler through 086's InstanceDataAccess), all five integer and unit codes included; a
    /// second wizard reads them back and the device's tag; the device's block parameters stay as they were.
    /// </summary>
    public class FrameFcwFFTests
    {
        [Fact]
        public void FcwFFDownloadsTheBlockParametersToTheDataSetAndASecondWizardReadsThemBack()
        {
            Assert.Equal("operating range: 0 \n" +
                "molecular weight 17.2401 g/mol, reference density 0.7167 kg/m3\n" +
                "0.00 degC 201.325 kPa abs: 1.5283 kg/m3\n" +
                "0.00 degC 601.325 kPa abs: 4.5647 kg/m3\n" +
                "20.00 degC 201.325 kPa abs: 1.4240 kg/m3\n" +
                "20.00 degC 601.325 kPa abs: 4.2533 kg/m3\n" +
                "40.00 degC 201.325 kPa abs: 1.3331 kg/m3\n" +
                "40.00 degC 601.325 kPa abs: 3.9816 kg/m3\n" +
                "data set:\n" +
                "FTB.flow_calculation_mode = 2\n" +
                "FTB.fluid_type_code = 2\n" +
                "FTB.config_soft_rev = \n" +
                "FTB.config_date = \n" +
                "FTB.config_who = \n" +
                "FTB.static_pressure_unit = 1133\n" +
                "FTB.ext_temperature_unit = 1001\n" +
                "FTB.fixed_flow_value = -999999\n" +
                "FTB.ref_static_pressure = 101.325\n" +
                "FTB.ref_ext_temperature = 20\n" +
                "FTB.temp_k1_for_liquid = -999999\n" +
                "FTB.base_density_for_volume_flow = 0.7166895\n" +
                "FTB.primary_device_code = 0\n" +
                "FTB.primary_device_diameter = 0\n" +
                "FTB.primary_device_ref_temperature = 0\n" +
                "FTB.pipe_diameter = 0\n" +
                "FTB.pipe_ref_temperature = 0\n" +
                "fcwdata = 10554 bytes\n" +
                "second wizard (FF): Natural gas, flow calculation mode 2, fluid type code 2, units 1133/1001, reference 101.325 kPa 20 degC, base density 0.7167\n" +
                "Tag,FT-910\n" +
                "device: REF_STATIC_PRESSURE 0, REF_EXT_TEMPERATURE 0, BASE_DENSITY_FOR_VOLUME_FLOW 0\n",
                FdtFrame.Program.Run("fcwff", "QualeNor 375D", "0.9", "0.1", "100", "500", "0", "40", "2", "FT-910"));
        }
    }
}
