using System;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using ModuleHost;
using Xunit;
using Xunit.Abstractions;

namespace Welbetor.Tests
{
    /// <summary>
    /// The EJX TORSADEX module (141) in the module host stand-in (stubs/ModuleHost), as in ModuleHostJobTests: the job
    /// on its own STA thread with a marshaling control of its own (Mono's WindowsFormsSynchronizationContext),
    /// collection "Module host". The host shows the module's flange temperature coefficient tuning dialog over the
    /// capsule and amplifier temperatures of its data set and types the measured flange temperature.
    /// </summary>
    [Collection("Module host")]
    public class ModuleHostTorsadexTests
    {
        private static readonly FieldInfo MarshalingControl =
            typeof(WindowsFormsSynchronizationContext).GetField("invoke_control", BindingFlags.Static | BindingFlags.NonPublic);

        private readonly ITestOutputHelper output;

        public ModuleHostTorsadexTests(ITestOutputHelper output)
        {
            this.output = output;
        }

        [Fact]
        public void TempCoefTuningGivesFlangeToCapsuleOverCapsuleToAmplifier()
        {
            var job = new TorsadexJob { Manager = ModuleHost.Program.CreateManager(), Input = "32 25 21" };
            bool ok = false;
            Exception failure = null;
            var ui = new Thread(() =>
            {
                var marshaling = new Control();
                marshaling.CreateControl();
                object saved = MarshalingControl?.GetValue(null);
                MarshalingControl?.SetValue(null, marshaling);
                try
                {
                    ok = ModuleHost.Program.Run(job);
                }
                catch (Exception e)
                {
                    failure = e;
                }
                finally
                {
                    MarshalingControl?.SetValue(null, saved);
                    marshaling.Dispose();
                }
            });
            ui.SetApartmentState(ApartmentState.STA);
            ui.Start();
            Assert.True(ui.Join(TimeSpan.FromSeconds(120)), "the job did not end");
            foreach (string line in job.Result)
                output.WriteLine(line);
            Assert.Null(failure);
            Assert.True(ok, string.Join("\n", job.Result));
            // |32 - 25| / |25 - 21| = 1.75
            Assert.Equal(new[]
            {
                "TORSADEX: capsule temperature 25, amplifier temperature 21, flange temperature typed 32",
                "TORSADEX: 'winFlgTempCoeffficientTuningDialog' OK, flange temperature coefficient 1.75",
            }, job.Result);
        }
    }
}
