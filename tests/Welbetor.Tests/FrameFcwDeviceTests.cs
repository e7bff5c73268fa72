using Xunit;

namespace Welbetor.Tests
{
    /// <summary>
    /// The read of the flow configuration wizards when they start (GetModeSelectionInfo on HART): the DTM function
    /// reads the wizard's saved state (fcwdata) and the transmitter parameters from the DTM's instance data through
    /// the device model (part 103's YInstanceDataAccess), not from the device. A first wizard's file, stored as
    /// fcwdata in the instance data, comes back in a second wizard, which otherwise starts from its defaults (no gas,
    /// mode 0, no element).
    /// </summary>
    public class FrameFcwDeviceTests
    {
        [Fact]
        public void FcwReadsTheSavedGasFromTheInstanceData()
        {
            Assert.Equal("second wizard (HART, flow calculation mode 0) read the instance data\n" +
                "fluid: Natural gas (type 2, category 4)\n" +
                "molecular weight 17.2401 g/mol, reference density 0.7167 kg/m3\n" +
                "20.00 degC 201.325 kPa abs: 1.4240 kg/m3\n" +
                "20.00 degC 601.325 kPa abs: 4.2533 kg/m3\n" +
                "50.00 degC 201.325 kPa abs: 1.2918 kg/m3\n" +
                "50.00 degC 601.325 kPa abs: 3.8584 kg/m3\n" +
                "80.00 degC 201.325 kPa abs: 1.1821 kg/m3\n" +
                "80.00 degC 601.325 kPa abs: 3.5306 kg/m3\n",
                FdtFrame.Program.Run("fcwread", "QualeNor 375D", "0.9", "0.1", "100", "500", "20", "80"));
        }

        [Theory]
        [InlineData("expandfcwread")]
        [InlineData("fcw3read")]
        public void ExpandFcwAndFcw3ReadTheSavedModeAndElementFromTheInstanceData(string job)
        {
            Assert.Equal("second wizard read the instance data: flow calculation mode 2, fluid type code 3\n" +
                "element Orifice: device code 14, SUS316 in Carbon steel\n",
                FdtFrame.Program.Run(job, "QualeNor 375D", "14", "2", "3", "SUS316", "Carbon steel"));
        }
    }
}
