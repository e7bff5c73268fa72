using System;
using System.IO;
using Xunit;

namespace Welbetor.Tests
{
    /// <summary>
    /// The frame stand-in (stubs/FdtFrame) runs its jobs through the DTM's own classes: the device types of the DTM
    /// configuration (004), a new DTM instance whose instance data is saved in the dataset and opened again by a
    /// second instance (103 over 133), and the offline parameter report (103's YReporting). Paths in the parts are
    /// joined with backslashes: MONO_IOMAP=all (.ci/run exports it).
    /// </summary>
    public class FrameJobTests
    {
        [Fact]
        public void TypesListsTheDeviceTypeOfTheSupportedDevicesFile()
        {
            Assert.Equal("QualeNor 375D\tWELBETOR\tab642011-0acf-4502-9761-96b5ed44d7b5\trevision 01\t3deb902b-b824-41ac-a700-3fc391cdf5cb\n",
                FdtFrame.Program.Run("types"));
        }

        [Fact]
        public void DatasetSavedByANewInstanceIsLoadedByTheNext()
        {
            Assert.Equal("saved: Welbetor_Devce_Dataset\nloaded: Welbetor_Devce_Dataset\n", FdtFrame.Program.Run("dataset", "QualeNor 375D"));
        }

        [Fact]
        public void ReportWritesTheOfflineParameterPage()
        {
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            string text = FdtFrame.Program.Run("report", "QualeNor 375D", folder);
            Assert.StartsWith("report: OfflineParameter.xhtml\n<HTML>", text);
            Assert.Contains("<H2>Offline parameters</H2>", text);
            Assert.True(File.Exists(Path.Combine(folder, "OfflineParameter.xhtml")));
        }
    }
}
