using System;
using System.IO;
using System.Linq;
using Xunit;

namespace Welbetor.Tests
{
    /// <summary>
    /// The frame stand-in's job of the Rcct4 download functions on FF (7009, 7010 of part 188's FunctionManager: part
    /// 225's adaptors over part 221's FF functions and ConfigParameters_FF.xml): a backup file written by the FF backup
    /// function, checked against the device stand-in's FF face, downloaded in service mode and read back.
    /// </summary>
    [Collection("Field device connection")]
    public class FrameRcct4FfDownloadTests
    {
        [Fact]
        public void Rcct4FfDownloadParametersRestoresTheFileAndRefusesAFileOfAnotherSensorType()
        {
            Assert.Equal("function 7009: Welbetor.IA.Rcct4.Dtm.Functions.Adaptor.FF.DownloadUserParametersDtmFunctionAdaptor\nsave: ok\n" +
                "check: ok, sensor type mismatch False, I/O type mismatch False, units compatible True\ndownload: ok\nread back: ok\n" +
                "order 1 VK0 = 1.5\norder 2 CONC_OUT_name_of_set1 = Sugar in water 1\norder 3 DENSITY_unit = 1100\ndevice MTB.DEVICE_KEY = 00-00\n",
                Download("UserParameters", "SENSOR_TYPE=RCCS34A1B2C3D4E5", "IO_configuration=1", "VK0=1.5", "DENSITY_unit=1100", "CONC_OUT_name_of_set1=Sugar in water 1",
                    "/", "VK0=0.25", "DENSITY_unit=1001", "CONC_OUT_name_of_set1=Salt in water 22"));
            Assert.Equal("function 7010: Welbetor.IA.Rcct4.Dtm.Functions.Adaptor.FF.DownloadSensorParametersDtmFunctionAdaptor\nsave: ok\n" +
                "check: ok, sensor type mismatch False, I/O type mismatch False, units compatible False\ndownload: ok\nread back: ok\n" +
                "order 1 SK20 = 0.5\norder 2 KD = 1.25\ndevice MTB.DEVICE_KEY = 00-00\n",
                Download("SensorParameters", "SENSOR_TYPE=RCCS34A1B2C3D4E5", "KD=1.25", "SK20=0.5", "/", "KD=2", "SK20=0"));
            // the device's sensor type changed after the backup: the check finds the mismatch, nothing is written
            Assert.Equal("function 7010: Welbetor.IA.Rcct4.Dtm.Functions.Adaptor.FF.DownloadSensorParametersDtmFunctionAdaptor\nsave: ok\n" +
                "check: ok, sensor type mismatch True, I/O type mismatch False, units compatible False\ndownload: refused, sensor type mismatch\nread back: ok\n" +
                "order 1 SK20 = 0\norder 2 KD = 2\ndevice MTB.DEVICE_KEY = 00-00\n",
                Download("SensorParameters", "SENSOR_TYPE=RCCS34A1B2C3D4E5", "KD=1.25", "SK20=0.5", "/", "SENSOR_TYPE=RCCS36A1B2C3D4E5", "KD=2", "SK20=0"));
        }

        /// <summary>Runs rcct4ffdownloadparameters on a new backup file, deleted afterwards.</summary>
        private static string Download(params string[] input)
        {
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".bak");
            try
            {
                return FdtFrame.Program.Run(new[] { "rcct4ffdownloadparameters", "QualeNor 375D", file }.Concat(input).ToArray());
            }
            finally
            {
                File.Delete(file);
            }
        }
    }
}
