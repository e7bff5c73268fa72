using System;
using System.IO;
using Xunit;

namespace Welbetor.Tests
{
    /// <summary>
    /// The frame stand-in's job of the DRS point table (function 8000): the tank wizard's model (part 127) reads a CSV
    /// table, stores it with its memo in the DTM instance's dataset through the DTM function of part 183 and the device
    /// DTM's instance data access (part 103), reads it back from there and writes it to a CSV file. It rests on the
    /// dataset keeping the raw bytes of binary values (DIA_STRING = BinaryByteArray) and on the offline parameter image
    /// of the device type that sends names it lacks to the add-on function values.
    /// Online, the model writes the table to the device and reads it back (WriteToDevice, LoadTankResultsFromDevice):
    /// the symbols DRS names (tank_memo, num_of_points, x1..x30, y1..y30) through 103's device data access and the
    /// frame's DD.
    /// </summary>
    public class FrameDrsDeviceTests
    {
        private const string Head = "# TC User Table Export Data,\r\n# FileFormatVersion,\"1.01\",\r\n# ValidPoints,\"3\",\r\n"
            + "# Unit_X,\"%\",\r\n# Unit_Y,\"%\",\r\n\r\n";

        [Fact]
        public void DrsTableTakesTheCsvPointTableThroughTheDatasetAndWritesItOut()
        {
            string folder = Path.Combine(Path.GetTempPath(), "drstable_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            string input = Path.Combine(folder, "in.csv"), output = Path.Combine(folder, "out.csv");
            File.WriteAllText(input, Head + "\"10\",\"5.5\",\r\n\"50.25\",\"40\",\r\n\"90\",\"95.125\",\r\n");
            try
            {
                string text = FdtFrame.Program.Run("drstable", "QualeNor 375D", input, "north tank", output);

                Assert.Equal("function 8000: Welbetor.IA.Dtm.DRS.BL.DRSDtmFunction\nimport: ok, 3 points\nsave to dataset: ok\n"
                    + "load from dataset: ok, memo \"north tank\", 3 points\n"
                    + "pressure 10.000 %, volume 5.500 %\npressure 50.250 %, volume 40.000 %\npressure 90.000 %, volume 95.125 %\n"
                    + "export: ok\n", text);
                Assert.Equal(Head + "\"10.000\",\"5.500\",\r\n\"50.250\",\"40.000\",\r\n\"90.000\",\"95.125\",\r\n",
                    File.ReadAllText(output).Replace("\r\n", "\n").Replace("\n", "\r\n"));
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void DrsDeviceWritesTheTankTableToTheDeviceAndReadsItBack()
        {
            string text = FdtFrame.Program.Run("drsdevice", "QualeNor 375D", "north tank", "10:5.5", "50.25:40", "90:95.125");

            // All 30 points go to the device, those past the table as 0, with the memo and the number of points.
            Assert.Equal("function 8000: Welbetor.IA.Dtm.DRS.BL.DRSDtmFunction\nonline: ok\nwrite to device: ok, 62 device writes\n"
                + "read from device: ok, memo \"north tank\", 3 points\n"
                + "pressure 10.000 %, volume 5.500 %\npressure 50.250 %, volume 40.000 %\npressure 90.000 %, volume 95.125 %\n", text);
        }
    }
}
