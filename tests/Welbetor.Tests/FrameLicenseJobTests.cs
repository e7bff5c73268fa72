using Xunit;

namespace Welbetor.Tests
{
    /// <summary>
    /// The frame stand-in opens the licensed advanced functions of the device type's AFP.config and meets the licence
    /// management (parts 007/083/107) as they do: the Rcct4 verification (function 7013) refuses an activation key
    /// (part 232's handler; the native serial decoder is not on this machine, so the check fails closed and the
    /// handler logs why), and the flow configuration wizard (function 20005) is held back by the resource checks its
    /// user interface makes first (files under Program Files, versions in the registry, where this machine has no
    /// FlowNavigator key).
    /// </summary>
    [Collection("FdtFrame")]
    public class FrameLicenseJobTests
    {
        private const string Verification = "function 7013: Welbetor.IA.Rcct4.Dtm.Function.Verification.VerificationDtmFunction3\n" +
            "activate: refused\nerror information: none\n";

        private const string Fcw = "function 20005: Welbetor.IA.Dtm.Fcw.Functions.FcwDtmFunction.FcwDtmFunction\n";

        [Fact]
        public void LicenseActivateRefusesAKeyThatTheLicenceManagerCannotDecode()
        {
            string text = FdtFrame.Program.Run("licenseactivate", "QualeNor 375D", "ABC123");
            Assert.StartsWith(Verification + "log: ", text);
            Assert.Contains("libEJXMVToolSerialNo.dll", text);
        }

        [Theory]
        [InlineData("ABC-123")]
        [InlineData("")]
        public void LicenseActivateRefusesAKeyOfOtherCharactersBeforeTheLicenceManager(string key)
        {
            string text = FdtFrame.Program.Run("licenseactivate", "QualeNor 375D", key);
            Assert.StartsWith(Verification + "log: ", text);
            Assert.DoesNotContain("libEJXMVToolSerialNo.dll", text);
        }

        [Fact]
        public void LicenseResourcesShowsTheMissingFilesError()
        {
            Assert.Equal(Fcw + "required files: missing\nshows: error view: Error_MissingFiles\n",
                FdtFrame.Program.Run("licenseresources", "QualeNor 375D", "MVTL_AGA.dll", "WPFToolkit.dll"));
        }

        [Fact]
        public void LicenseResourcesWithAllFilesChecksTheRegistryVersions()
        {
            Assert.Equal(Fcw + "required files: present\nregistry versions: invalid\nshows: error view: Error_MissingRegistryKey\n",
                FdtFrame.Program.Run("licenseresources", "QualeNor 375D", "MVTL_AGA.dll", "MVTL_DIPPR.dll", "MVTL_IAPWS.dll",
                    "MVTL_Math.dll", "WPFToolkit.dll", "Welbetor.IA.Fcw.Calculations.Commons.dll", "Welbetor.IA.Fcw.Calculations.dll"));
        }
    }
}
