using System;
using System.IO;
using Welbetor.IA.SELVATRA.AdvFunc.Datatypes.Utility;
using Xunit;

namespace Welbetor.Tests
{
    /// <summary>
    /// Part 245 (Welbetor.IA.SELVATRA.AdvFunc.Datatypes): where the verification tool keeps a
    /// device's data files. The registry licence helpers are left out: they write to HKLM.
    /// </summary>
    public class SelvatraAdvFuncDatatypesTests
    {
        [Fact]
        public void PlacesVerificationFilesPerDeviceTypeAndRevisionUnderCommonAppData()
        {
            // Documented layout: <CommonApplicationData>\Welbetor\DTMs\VerificationTool_VYSeries\<type>\Rev<rev>\<file>
            string root = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
            string expected = Path.Combine(Path.Combine(root, @"Welbetor\DTMs\VerificationTool_VYSeries"), @"0x5D\Rev3", "result.csv");

            Assert.Equal(expected, FilePathUtility.GetFilePath("0x5D", "3", "result.csv"));
            Assert.Equal(expected, FilePathUtility.GetFilePath(@"0x5D\Rev3", "result.csv"));
        }
    }
}
