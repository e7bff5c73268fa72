using System;
using System.IO;
using FieldDevice;
using ModuleHost;
using Xunit;
using Xunit.Abstractions;

namespace Welbetor.Tests
{
    /// <summary>
    /// The calibration module's write protect page (136) and the process launcher (066) in the module host stand-in
    /// (stubs/ModuleHost), run as in ModuleHostJobTests (ModuleHostRun), collection "Module host". The write protect
    /// page shows the device's write protect state (command 15) from the host's data set; unprotected it sends a new
    /// password with commands 249/251, protected it writes the enable-write password through its write menu; its
    /// dialogs take exactly 8 characters, twice alike for a new password.
    /// </summary>
    [Collection("Module host")]
    public class ModuleHostCalibLauncherTests
    {
        private readonly ITestOutputHelper output;

        public ModuleHostCalibLauncherTests(ITestOutputHelper output)
        {
            this.output = output;
        }

        private T Run<T>(string input) where T : ModuleJob, new()
        {
            return ModuleHostRun.Run(new T { Manager = ModuleHost.Program.CreateManager(), Input = input }, output);
        }

        private static DDProcessing Processing(SdkManager manager)
        {
            // Read by name: the property's type is in the SDK type library, which the tests do not compile against.
            return (DDProcessing)typeof(SdkManager).GetProperty("DDProcessing").GetValue(manager);
        }

        [Fact]
        public void NewPasswordGoesToTheDeviceInUpperCaseWithCommands249And251()
        {
            var job = Run<CalibWriteProtectJob>("abcd1234");
            Assert.Equal(new[]
            {
                "write protect: No, button 'Enter new password'",
                "write protect: new password sent with commands 249, 251, 251, 249, reader finished 0, device password 'ABCD1234'",
            }, job.Result);
            Assert.Equal("ABCD1234", Device.Unpack(job.Manager.Device.LastRequest[251], 6));
        }

        [Fact]
        public void WriteProtectedDeviceGetsTheEnableWritePasswordThroughTheWriteMenu()
        {
            var job = Run<CalibWriteProtectJob>("protect:efgh5678");
            Assert.Equal(new[]
            {
                "write protect: Yes, button 'Enable write'",
                "write protect: enable write write_protect_menu: enable_write = EFGH5678, button inactive",
            }, job.Result);
            Assert.Empty(job.Manager.CommServers[0].Commands);
        }

        [Theory]
        [InlineData("abcd123", "'New Password' refused the password: 'Password requires exactly 8 characters.'")]
        [InlineData("abcd1234 abcd1235", "'New Password' refused the password: 'Password does not match. Please try again.'")]
        [InlineData("protect:abcd123", "'Enable Write' refused the password: 'Password requires exactly 8 characters.'")]
        public void PasswordDialogsRefuseOtherThanEightCharactersOrTwoDifferentEntries(string input, string refusal)
        {
            var job = Run<CalibWriteProtectJob>(input);
            Assert.Equal("write protect: " + refusal + "; cancelled", job.Result[1]);
            Assert.Equal("write protect: nothing sent", job.Result[2]);
            Assert.False(job.Manager.Device.LastRequest.ContainsKey(251));
            Assert.Empty(Processing(job.Manager).Writes);
        }

        [Fact]
        public void LauncherInBootstrapStartsFMAddRegistryKey4HARTOfTheInstallFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), "launcher-test-" + Guid.NewGuid().ToString("N"));
            try
            {
                var job = Run<LauncherJob>(folder);
                Assert.Equal(new[]
                {
                    "launcher: " + folder + "/Bootstrap\\FMCreateProcess4HART.exe exited with 0",
                    "launcher: FMAddRegistryKey4HART.exe started as " + folder + "/FMAddRegistryKey4HART.exe with 0 arguments",
                }, job.Result);
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }
    }
}
